// Stand-in for Unity's AndroidJavaObject/AndroidJavaProxy (the device's Java side): each call is recorded in AndroidJavaObject.Calls and logged.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static readonly List<string> Calls = new List<string>();
		// The proxies handed to the Java side, which it calls back through AndroidJavaProxy.Invoke.
		public static readonly List<AndroidJavaProxy> Proxies = new List<AndroidJavaProxy>();
		string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			foreach (object a in args) if (a is AndroidJavaProxy) Proxies.Add((AndroidJavaProxy)a);
			Record("new", args);
		}

		public void Call(string methodName, params object[] args)
		{
			Record(methodName, args);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Record(methodName, args);
		}

		void Record(string methodName, object[] args)
		{
			string call = string.Format("{0}.{1}({2})", className, methodName, string.Join(", ", args));
			Calls.Add(call);
			Debug.Log("[AndroidJava] " + call);
		}
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = javaInterface;
		}

		// What the Java side does to call back: runs the proxy's method of that name.
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			Debug.Log(string.Format("[AndroidJava] {0}.{1}({2})", javaInterface, methodName, string.Join(", ", args)));
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
			return null;
		}
	}
}
