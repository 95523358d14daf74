/*
 * Maps payment error codes to fixed message strings. The map is built once in the static
 * constructor, and the codes fall into three groups of hundreds. Get returns the mapped text for a
 * code, or a default message for any code not in the map.
 */
using System.Collections.Generic;

using UnityEngine;
using com.belranex.egame.smspay.offline;

namespace com.belranex.egame.smspay
{
	public static class ErrMsg
	{
		private static Dictionary<int, string> dict;
		static ErrMsg()
		{
			dict = new Dictionary<int, string>();
			dict.Add(-100, "Activity对象为空");
			dict.Add(-101, "feeInfo.dat计费文件未找到或者数据读取异常");
			dict.Add(-102, "无法读取当前应用信息");
			dict.Add(-103, "应用校验失败，申报信息和当前产品不一致");
			dict.Add(-104, "非电信用户");
			dict.Add(-105, "道具别名错误");
			dict.Add(-106, "道具价格错误");
			
			dict.Add(-200, "初始化失败，无法进行计费");
			dict.Add(-201, "计费回调对象为空");
			dict.Add(-202, "计费道具别名错误");
			dict.Add(-203, "渠道ID数据异常");
			dict.Add(-204, "SERVICE_CODE数据异常");
			dict.Add(-205, "自定义参数格式异常");
			dict.Add(-206, "计费方法调用过快");
			dict.Add(-207, "计费短信发送失败");

			dict.Add(-300, "获取计费流水号网络异常");
			dict.Add(-301, "获取计费流水号数据异常");
		}
		
		public static string Get(int errorCode)
		{
			// An unknown code such as -999 gets this default, so Get never returns null.
			string msg = "未知错误";
			if (dict.ContainsKey(errorCode)) msg = dict[errorCode];	
			return msg;
		}
	}
}
