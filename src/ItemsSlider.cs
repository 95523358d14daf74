/*
 * Draws a stepped slider with one background sprite per item and turns user drags into item
 * indices. Show sizes the bar for the item count, adds sprites to the pool when needed and sets
 * the slider value while the change callback is muted. OnChange converts the value back into an
 * index and passes it to ShowItems.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个封装在物品栏UI上的滑动条
/// Items 容器
/// </summary>
public class ItemsSlider : MonoBehaviour {
	/// <summary>
	/// BG.
	/// 第一个BG的Sprite，后面所有的BG都从此sprite复制而来
	/// </summary>
	public UISprite bgSprite;
	/// <summary>
	/// BG的Widget
	/// </summary>
	public UIWidget bgWidget;
	/// <summary>
	/// UI grid
	/// </summary>
	public UIGrid grid;
	/// <summary>
	/// 进度slider
	/// </summary>
	public UISlider slider;
	
	Transform gridTrans;

	/// <summary>
	/// UI grid incluede UISprite
	/// </summary>
	public Transform cachedUIGridTransform
	{
		get {
			if (gridTrans == null) {
				gridTrans = grid.transform;
			} return gridTrans;
		}
	}
	private bool onChangeEvent = false;
	/// <summary>
	/// 点击显示下一个回调函数
	/// </summary>
	public Action<int> ShowItems;	
	/// <summary>
	/// 缓存BgUiSprite, 加载第一个默认的
	/// </summary>
	Dictionary<int, UISprite> cachedBGUISprites = new Dictionary<int, UISprite>();
	
	void Awake () {
		cachedBGUISprites.Add(0, bgSprite);
		
		EventDelegate.Set(slider.onChange, OnChange);
	}
	
	public void Show(int current, int length) {
		// With zero or one item there is nothing to slide between, so the whole bar is hidden.
		if (length <= 1) {
			bgWidget.cachedGameObject.SetActive(false);
			return;
		}
		
		bgWidget.cachedGameObject.SetActive(true);
	
		// Muted so that setting the value below does not call back into ShowItems.
		onChangeEvent = false;
		
		CreateBGUISprites(cachedBGUISprites.Count, length);
		
		// The width spans length-1 cell gaps; e.g. 5 items with a cellWidth of 100 give 400.
		bgWidget.width = Mathf.RoundToInt(grid.cellWidth * (length - 1));
		slider.foregroundWidget.width = bgWidget.width;
		
		grid.Reposition();
		
		//! 滑动条和背景的长度是相同的
		slider.ForceUpdate();
		slider.numberOfSteps = length;
		// e.g. item 2 of 5 gives 2/4 = 0.5.
		slider.value = ((float) current) / (length - 1);
		
		onChangeEvent = true;
	}	
	
	void CreateBGUISprites (int start, int end) {		
		// Clones sprites only for the new indices start to end-1, and each index becomes the
		// clone's name, e.g. "03".
		for (int i = start; i < end; i++)
		{
			UISprite bgUiSprite = Instantiate(bgSprite) as UISprite;
			Transform trans = bgUiSprite.cachedTransform;
			trans.parent = cachedUIGridTransform;
			trans.localPosition = Vector3.zero;
			bgUiSprite.name = string.Format("{0:D2}", i);
			trans.localScale = Vector3.one;
			cachedBGUISprites.Add(i, bgUiSprite);
		}
		
		// Pooled sprites at or beyond end are hidden, and those below end are shown again.
		for (int i = 0; i < start; i++)
		{
			cachedBGUISprites[i].cachedGameObject.SetActive(i < end);			
		}
	}
	
	void OnChange () {
		if (onChangeEvent) {
			// e.g. a value of 0.5 with 5 steps rounds to index 2.
			int index = (Mathf.RoundToInt(slider.value * (slider.numberOfSteps - 1)));
			
			if (ShowItems != null) {
				ShowItems(index);
			}
		}
	}
}
