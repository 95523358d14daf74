/*
 * Builds the map-selection lists. On initialization it clones a template item for every map of
 * each chapter into the normal and infinity UITables and hooks their center-on-child callbacks. A
 * nested state machine switches between the normal and infinity sub-modes; it is begun with this
 * state and updated every frame. Centering an item shows its description and planet, and clicking
 * it also sets the current map and opens the mission state.
 */
using System;
using UnityEngine;
using Prime31.StateKit;
using System.Collections.Generic;

public class MapUIState : UIState
{
	public UITable[] chapterTables;
	public UITable[] chapterInfinityTables;

	public UILabel mapDescriptionLabel;

	private MapUIItem mapItem;
    private InfinityMapUIItem ifinityMapItem;

	/// <summary>
	/// Maps each item's GameObject to its UI item, so a centered object can be resolved to its map
	/// model.
	/// </summary>
	private Dictionary<GameObject, AbstractMapUIItem> mapItemsDictionary = new Dictionary<GameObject, AbstractMapUIItem>();

	[SerializeField]
	private PlanetView planetView;

	private List<UICenterOnChild> centerList = new List<UICenterOnChild>();

    public SKStateMachine<MapUIState> SubStateMachine;

    [SerializeField]
    public UIWidget normalWidget;

    [SerializeField]
    public UIWidget infinityWidget;


	public MapUIState()
	{
	}

	public override void onInitialized()
	{
		base.onInitialized();

        // The first MapUIItem found, including inactive ones, serves as the clone template.
        mapItem = this.GetComponentsInChildren<MapUIItem>(true)[0];
		this.InstantialteForTables (mapItem, chapterTables, GameMapDataBase.Instance.chapterMaps);

        ifinityMapItem = this.GetComponentsInChildren<InfinityMapUIItem>(true)[0];
        this.InstantialteForTables(ifinityMapItem, chapterInfinityTables, GameMapDataBase.Instance.infinityChapterMaps);

        InitSubState();
	}

    private void InitSubState()
    {
        // The sub-machine starts in normal mode, and infinity mode is added as a second state.
        SubStateMachine = new SKStateMachine<MapUIState>(this, new MapUIStateNormalMode());
        SubStateMachine.addState(new MapUIStateInfinityMode());
    }

	private void InstantialteForTables(AbstractMapUIItem mapItem, UITable[] tables, Dictionary<string, List<GameMapModel>> chapterMaps)
	{
		for (int i = 0; i < tables.Length; i++) {
			Transform t = tables [i].transform;
			List<GameMapModel> list = null;
			// The chapter key is the name of the table's parent; a table with no matching chapter
			// stays empty but still gets its center hookup.
			if (chapterMaps.TryGetValue (t.parent.name, out list)) {
				this.InstantiateMapUIItems (t, list, mapItem, tables[i]);
			}
			var centerOnChild = t.GetComponent<UICenterOnChild> ();
			if (centerOnChild != null) {
				centerOnChild.onCenter += this.OnStartCenter;
				this.centerList.Add (centerOnChild);
				centerOnChild.enabled = true;
			}
		}
	}

	private void InstantiateMapUIItems(Transform parent, List<GameMapModel> list, AbstractMapUIItem toInstalate, UITable table)
	{
		int index = 0;

        // If the template already sits under this table it becomes item 0, so clones start at
        // index 1. With 4 maps it takes list[0] and clones are made for 3, 2 and 1; otherwise all
        // 4 are cloned.
        if (toInstalate.cachedTransform.parent == parent)
        {
            index = 1;
            toInstalate.SetData(list[0], this.OnCilckMap);
            mapItemsDictionary.Add(toInstalate.gameObject, toInstalate);
        }

        for (int i = list.Count - 1; i >= index; i--)
        {
            AbstractMapUIItem mapItem = UnityEngine.Object.Instantiate(toInstalate) as AbstractMapUIItem;
            mapItem.cachedTransform.parent = parent;
            // Clones copy the template's local position; table.Reposition afterwards lays them
            // out.
            mapItem.cachedTransform.localPosition = toInstalate.cachedTransform.localPosition;
            mapItem.cachedTransform.localScale = toInstalate.cachedTransform.localScale;
            mapItem.cachedTransform.localRotation = Quaternion.identity;
            mapItem.SetData(list[i], this.OnCilckMap);
            mapItem.gameObject.SetActive(true);
            mapItemsDictionary.Add(mapItem.gameObject, mapItem);
        }
		table.Reposition ();
	}

	public override void begin()
	{
		base.begin();
        RenderSettings.ambientLight = Color.white;
		SubStateMachine.currentState.begin ();
	}

	public void BeginCurrentSubState()
	{
        if (SubStateMachine != null)
        {
            // The sub-state's begin runs 0.1 s later rather than immediately.
            vp_Timer.In(0.1f, SubStateMachine.currentState.begin);
        }
	}

	public override void update(float deltaTime)
	{
        // Only the sub state machine is updated; base.update is not called.
        SubStateMachine.update(deltaTime);
	}

    public void OnBackButtonClicked()
    {
        _machine.changeState<MainMenuUIState>(true);
    }



	/**
	 * When collick on a map
	 */
	private void OnCilckMap(GameMapModel model)
	{
		this.ShowRightData (model);
		// The current map is set before the change, so the mission state reads this model when it
		// begins.
		GameController.CurrentPlayingGameMap = model;
		this._machine.changeState<MissionUIState>(false);
	}

	private void ShowRightData(GameMapModel model)
	{
		mapDescriptionLabel.text = model.Description;
		if (planetView != null) {
			planetView.Show (model.ID);
		}
	}

	/**
     * Do center on action
     * Base on which scrollview the trasnfrom belongs the to
	 */
	public void CenterOn(Transform t)
	{
		if (t == null) {
			return;
		}
		// A UICenterOnChild parent is preferred and does nothing while disabled. Otherwise, a
		// clipped parent panel springs so that t lands at its center.
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(t);
        UIPanel panel = NGUITools.FindInParents<UIPanel>(t);

        if (center != null)
        {
            if (center.enabled)
            {
                center.CenterOn(t);
            }
        }
        else if(panel != null)
        {
            if (panel.clipping != UIDrawCall.Clipping.None)
            {
                UIScrollView scroll = panel.GetComponent<UIScrollView>();
                // The panel's target position is the negation of t's position in panel space; axes
                // the scroll view cannot move keep their current value.
                Vector3 pos = -panel.cachedTransform.InverseTransformPoint(t.position);
                if (!scroll.canMoveHorizontally)
                {
                    pos.x = panel.cachedTransform.localPosition.x;
                }
                if (!scroll.canMoveVertically)
                {
                    pos.y = panel.cachedTransform.localPosition.y;
                }
                SpringPanel.Begin(panel.cachedGameObject, pos, 6f);
            }
        }
	}

    /// <summary>
    /// Called when [start center].
    /// </summary>
    /// <param name="centeredObject">The centered object.</param>
	private void OnStartCenter(GameObject centeredObject)
	{
		// Only the first list entry with an active centered object is used; the loop breaks even
		// when that object is not in the dictionary.
		for (int count = this.centerList.Count, j = 0; j < count; j++) {
			if (this.centerList [j].centeredObject != null && this.centerList [j].centeredObject.activeInHierarchy) {
				AbstractMapUIItem item = null;
				if (this.mapItemsDictionary.TryGetValue (this.centerList [j].centeredObject, out item)) {
					this.ShowRightData (item.mapModel);
				}
				break;
			}
		}
	}
}
