/*
 * Drives the gun and item selection screen with two SKStateMachine instances that share this
 * object as context: one switches between gun, tullet and item tabs, the other between purchase,
 * equip and equipped buttons. Tab toggles call the ChangTo methods, and arrow, purchase, upgrade
 * and equip clicks go to the current tab state through ItemsStateInterface. Fade tweens are
 * created lazily and cached per GameObject. Starting a game first compares the map's recommended
 * gun with the equipped one, then spends stamina before moving to ChatUIState.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31.StateKit;
using System;
using System.Linq;
public class SelectGunsUIState : UIState
{
	public UIWidget UpgradeButton;
	public UIWidget

		EquipButton,
		EquipedButton,
		PurchaseButtons;

	public UIWidget
				LeftButton,
				RightButton;

	public FPSGunSlider
		DamageSlider,
		AmmoSlider,
		ReloadDurationSlider,
		TulletFreqquencySlider,
		ShootRangeSlider;

	public UILabel
		ItemDescription,
		ItemLevel,
		ItemName,
		ItemStock;

	/// <summary>
	/// Found among UpgradeButton's children in onInitialized and null before that.
	/// </summary>
	public UILabel UpgradeLabel{get;private set;}

	public UIWidget StartGameButton;

	public ItemModelCameraController itemModelCameraController;

	public TweenLong
		CashPriceTween,
		DiamondPriceTween;

	public ItemsSlider itemsSlider;

	public UIWidget TryButton;

	public UILabel tryRemainCount;

	public UIWidget DiscountWidget;

	public UIToggle
		sniperRiftToggle
		, secondaryToggle
		, rpgToggle 
		, tulletToggle
		, itemToggle;

	private TweenLong itemLevelTween;

	/// <summary>
	/// Created on first read as a 0.5 second count from 0 on ItemLevel's GameObject, formatted as a
	/// plain number and left disabled until it is played.
	/// </summary>
	public TweenLong ItemLevelTween{
		get{
			if(itemLevelTween == null)
			{
				itemLevelTween = TweenLong.Begin(ItemLevel.cachedGameObject,0.5f,0L);
				itemLevelTween.numberFormat = "{0}";
				itemLevelTween.from = 0L;
				itemLevelTween.enabled = false;
			}
			return itemLevelTween; 
		}
	}


	/// <summary>
	/// Holds one TweenAlpha per GameObject, so each tween property below returns the same instance
	/// on every read.
	/// </summary>
	private Dictionary<GameObject,TweenAlpha> tweenAlphaDic = new Dictionary<GameObject, TweenAlpha>();

	/// <summary>
	/// On a cache miss, starts a 0.5 second fade from 0 to 1 on obj, disables it until played and
	/// stores it; later calls for the same obj return the stored tween.
	/// </summary>
	public  TweenAlpha GetTweenAlpha(GameObject obj)
	{
		TweenAlpha tweenAlpha = null;
		if(!tweenAlphaDic.TryGetValue(obj,out tweenAlpha))
		{
			tweenAlpha = TweenAlpha.Begin(obj,0.5f,1f);
			tweenAlpha.from = 0f;
			tweenAlpha.enabled = false;
			tweenAlphaDic.Add(obj,tweenAlpha);
		}
		return tweenAlpha;
	}

	public TweenAlpha UpgradeButtonTween
	{
		get{
			return GetTweenAlpha(UpgradeButton.cachedGameObject);
		}
	}
	
	public TweenAlpha DamageSliderTween
	{
		get{
			return GetTweenAlpha(DamageSlider.m_GameObject);
		}
	}
	
	public  TweenAlpha AmmoSliderTween
	{
		get{
			return GetTweenAlpha(AmmoSlider.m_GameObject);
		}
	}
	
	public  TweenAlpha ReloadDurationSliderTween
	{
		get{
			return GetTweenAlpha(ReloadDurationSlider.m_GameObject);
		}
	}
	
	public  TweenAlpha TulletFreqquencySliderTween
	{
		get{
			return GetTweenAlpha(TulletFreqquencySlider.m_GameObject);
		}
	}
	
	public TweenAlpha ShootRangeSliderTween
	{
		get{
			return GetTweenAlpha(ShootRangeSlider.m_GameObject);
		}
	}
	
	public TweenAlpha ItemDescriptionTween
	{
		get{
			return GetTweenAlpha(ItemDescription.cachedGameObject);
		}
	}
	
	public TweenAlpha ItemLevelTweenAlpha
	{
		get{
			return GetTweenAlpha(ItemLevel.cachedGameObject);
		}
	}
	
	public TweenAlpha LeftButtonTweenAlpha
	{
		get{
			return GetTweenAlpha(LeftButton.cachedGameObject);
		}
	}
	public TweenAlpha RightButtonTweenAlpha
	{
		get{
			return GetTweenAlpha(RightButton.cachedGameObject);
		}
	}
	public TweenAlpha ItemStockTweenAlpha
	{
		get{
			return GetTweenAlpha(ItemStock.cachedGameObject);
		}
	}
	
	/// <summary>
	/// Starts as true. The setter keeps the given value only while the current map's victory type
	/// is Infinity; on any other map, or with no map, it forces true, so setting false there leaves
	/// it true.
	/// </summary>
	private bool showEquiped = true;
	public bool ShowEquiped{
		get{
			return showEquiped;
		}
		private set{ 
			if(GameController.CurrentPlayingGameMap != null
			           && GameController.CurrentPlayingGameMap.VictoryType == GameVictoryType.Infinity)
			{
				showEquiped = value;
			}else{
				showEquiped = true;
			}
		}
	}
	
	
	/// <summary>
	/// The equipped-gun shortcuts ask to show equipped items, then open or refresh the matching gun
	/// tab.
	/// </summary>
	public void OnClickEquipedSniperRifts()
	{
		ShowEquiped = true;
		BeginState<SniperRifleGunsState>();
	}
	public void OnClickEquipedSecondaryGuns(){
		ShowEquiped = true;
		BeginState<SecondaryGunsState>();
	}
	public void OnClickEquipedRPGs(){
		ShowEquiped = true;
		BeginState<RPGGunsState>();
	}

	private bool firstLaunch = true;
	/// <summary>
	/// Writes to UserDocument/FirstLaunchShowMap only when the value actually changes.
	/// </summary>
	public bool FirstLaunch{
		get{
			return firstLaunch;
		}
		set{
			if(firstLaunch != value){
				firstLaunch = value;
				xDataPrefs.Set("UserDocument","FirstLaunchShowMap",firstLaunch);
			}
		}
	}

	public override void onInitialized ()
	{
		base.onInitialized ();
		UpgradeLabel = UpgradeButton.GetComponentInChildren<UILabel>();
		UIEventListener.Get(LeftButton.cachedGameObject).onClick += OnLeftButtonClicked;
		UIEventListener.Get(RightButton.cachedGameObject).onClick += OnRightButtonClicked;


		InitButtonsStateMachine();
		InitItemsStateMachine();


		// Assigns the field and not the property, so loading the saved flag does not write it
		// straight back.
		firstLaunch = xDataPrefs.Get("UserDocument","FirstLaunchShowMap",true);
	}



	private void InitItemsStateMachine()
	{
		
		// Starts in ItemEmptyState, registers each tab state, then opens the secondary gun tab as
		// the default.
		this.StateMachine = new SKStateMachine<SelectGunsUIState>(this,new ItemEmptyState());
		this.StateMachine.addState(new SniperRifleGunsState());
		this.StateMachine.addState(new SecondaryGunsState());
		this.StateMachine.addState(new RPGGunsState());
		this.StateMachine.addState(new TulletsState());
		this.StateMachine.addState(new ItemsState());
		this.StateMachine.changeState<SecondaryGunsState>();

	}

	private void InitButtonsStateMachine()
	{
		// Button states start at ItemPurchaseState until ChangePurchaseButtons selects another
		// one.
		SKStateMachine<SelectGunsUIState> buttonMachine = new SKStateMachine<SelectGunsUIState>(this,new ItemPurchaseState());
		buttonMachine.addState(new ItemEquipState());
		buttonMachine.addState(new ItemEquipedState());
		
		this.ButtonStateMachine = buttonMachine;
	}


	public SKStateMachine<SelectGunsUIState> StateMachine{get;private set;}
	public SKStateMachine<SelectGunsUIState> ButtonStateMachine{get;private set;}
	
	
	
	public BaseItemModel CurrentShowingItem{get;set;}

	
	public override void begin ()
	{
		base.begin ();
		RenderSettings.ambientLight = Color.white;
		// Both machines' current states run begin again each time this screen begins.
		StateMachine.currentState.begin();
		ButtonStateMachine.currentState.begin();

		// The trial offer needs a visit after the first, a trial gun with uses left and a trial
		// gun not yet bought; OK shows that gun and equips it for a try.
		if(!FirstLaunch && TrialGunManager.Instance.TrialGun.RemainCount > 0 && !TrialGunManager.Instance.TrialGun.IsPurchased){
			string tipsMessage = string.Format(Localization.Get("msg-chance-to-try-weapon"),Localization.Get(TrialGunManager.Instance.TrialGun.ID));
			UIMessage.ShowWemonConform(tipsMessage, "lb-show-try", "lb-ignore-try",delegate(UIMessage.ConformEnum obj) {
				if(obj == UIMessage.ConformEnum.OK){
					Flurry.logEvent("Tips: trial",new Dictionary<string, string>{
						{"User Choose","Show"}
					});
					this.ShowGunByID(TrialGunManager.Instance.TrialGun.ID,true);
				}else{
					Flurry.logEvent("Tips: trial",new Dictionary<string, string>{
						{"User Choose","Give up"}
					});
				}
			},true);
		}
		// Cleared only after the check, so the very first visit never shows the offer.
		FirstLaunch = false;
	}

	public GameObject LoadItem (BaseItemModel model)
	{
		// The path is Items/ followed by the model ID; the as cast gives null when nothing loads
		// or the asset is not a GameObject.
		return Resources.Load(string.Format("Items/{0}",model.ID)) as GameObject;
	}
	
	/// <summary>
	/// Bar length is the item's max value within the slider range, and the fill and sub-fill are
	/// the current and next values within that max. With min 20, max 330, current 100, next 120 and
	/// item max 200: length 180/310 ≈ 0.58, value 80/180 ≈ 0.44, sub-fill 100/180 ≈ 0.56, label
	/// "100 &gt;&gt; 120".
	/// </summary>
	public void SetLengthChangeSliderValues(FPSGunSlider slider, float currentValue, float currentNextValue, float currentMaxValue,float sliderMaxValue,float sliderMinValue = 0)
	{
		float sliderLength = Mathf.Abs((currentMaxValue - sliderMinValue) / (sliderMaxValue - sliderMinValue));
		float sliderValue = Mathf.Abs((currentValue - sliderMinValue) / (currentMaxValue - sliderMinValue));
		slider.SetSliderLength(sliderLength);
		slider.SetSliderValue(sliderValue);
		
		//subSlider
		float subSliderValue = Mathf.Abs((currentNextValue - sliderMinValue) / (currentMaxValue - sliderMinValue));
		
		slider.SetSubSliderValue(subSliderValue);
		
		string text;
		// A next value of 0 marks the last level, so the label shows Max instead of an arrow to
		// the next value.
		if(currentNextValue == 0f)
		{
			text = string.Format("{0:N0} [FFD701]Max[-]",currentValue);
		}else{
			text = string.Format("{0:N0} >> [FFD701]{1:N0}[-]",currentValue,currentNextValue);
		}
		
		slider.SetLabelText(text);
	}


	public override void reason ()
	{
		base.reason ();
	}
	
	public override void update (float deltaTime)
	{
		base.update (deltaTime);

		// Both machines tick every frame, after the base update.
		StateMachine.update(deltaTime);
		ButtonStateMachine.update(deltaTime);
	}
	
	public void ChangePurchaseButtons(bool isPurchased,bool isEquiped)
	{
		if(isPurchased && isEquiped){
			ButtonStateMachine.changeState<ItemEquipedState>();
		}else if(isPurchased && !isEquiped){
			ButtonStateMachine.changeState<ItemEquipState>();
		}else if(!isPurchased){
			ButtonStateMachine.changeState<ItemPurchaseState>();
		}
	}
	
	public override void end ()
	{
		base.end();
	}




	/// <summary>
	/// Arrow clicks act on whichever tab state is current; the cast throws if that state does not
	/// implement ItemsStateInterface.
	/// </summary>
	public void OnLeftButtonClicked(GameObject o)
	{
		((ItemsStateInterface)this.StateMachine.currentState).ShowPreviousItem();
	}
	public void OnRightButtonClicked(GameObject go)
	{
		((ItemsStateInterface)this.StateMachine.currentState).ShowNextItem();
	}

	private bool sniperRifleTabInitialized;
	/// <summary>
	/// Tab handlers run when their toggle is turned on and when it is turned off. The first call
	/// only marks the tab as seen and logs nothing; later selections log a Flurry event. The state
	/// changes only when the toggle turned on.
	/// </summary>
	public void ChangToSniperRifle()
	{
		if(sniperRifleTabInitialized && UIToggle.current.value){
			Flurry.logEvent("Select Guns UI Tab",new Dictionary<string, string>(){
				{"Tab Name","Sniper Rifle"}
			});
		}else{
			sniperRifleTabInitialized = true;
		}
		// Picking a tab directly asks to hide equipped items, which the ShowEquiped setter allows
		// only on Infinity maps.
		this.ShowEquiped = false;
		if(UIToggle.current.value)
		{
			StateMachine.changeState<SniperRifleGunsState>();
		}
	}

	private bool secondaryGunTabInitialized;
	public void ChangToSecondaryGun()
	{
		if(secondaryGunTabInitialized && UIToggle.current.value){
			Flurry.logEvent("Select Guns UI Tab",new Dictionary<string, string>(){
				{"Tab Name","Secondary Gun"}
			});
		}else{
			secondaryGunTabInitialized = true;
		}
		this.ShowEquiped = false;
		// Unlike the other tabs, this one also skips the change while the item state machine does
		// not exist yet.
		if(UIToggle.current.value && StateMachine != null)
		{
			StateMachine.changeState<SecondaryGunsState>();
		}
	}

	private bool rpgTabInitialized;
	public void ChangToRPG()
	{
		if(rpgTabInitialized && UIToggle.current.value){
			Flurry.logEvent("Select Guns UI Tab",new Dictionary<string, string>(){
				{"Tab Name","RPG"}
			});
		}else{
			rpgTabInitialized = true;
		}
		this.ShowEquiped = false;
		if(UIToggle.current.value)
		{
			StateMachine.changeState<RPGGunsState>();
		}
	}

	private bool tulletTabInitialized;
	public void ChangToTullet()
	{
		if(tulletTabInitialized && UIToggle.current.value){
			Flurry.logEvent("Select Guns UI Tab",new Dictionary<string, string>(){
				{"Tab Name","Tullet"}
			});
		}else{
			tulletTabInitialized = true;
		}
		// The tullet and item tabs leave ShowEquiped as it is.
		if(UIToggle.current.value)
		{
			StateMachine.changeState<TulletsState>();
		}
	}

	private bool itemsTabInitialized;
	public void ChangToItems()
	{
		if(itemsTabInitialized && UIToggle.current.value){
			Flurry.logEvent("Select Guns UI Tab",new Dictionary<string, string>(){
				{"Tab Name","Item"}
			});
		}else{
			itemsTabInitialized = true;
		}
		if(UIToggle.current.value)
		{
			StateMachine.changeState<ItemsState>();
		}
	}



	public void OnPurchaseWithCash()
	{
		((ItemsStateInterface)this.StateMachine.currentState).PurchaseWithCash();
	}

	public void OnPurchaseWithDiamond()
	{
		((ItemsStateInterface)this.StateMachine.currentState).PurchaseWithDiamond();
	}

	public void OnPurchaseUpgrade()
	{
		// Logs the weapon name taken from the label now on screen, then passes the upgrade to the
		// current tab state.
		Flurry.logEvent("Upgrade Weapon",new Dictionary<string, string>(){
			{"Weapon Name",this.ItemName.text}
		});
		((ItemsStateInterface)this.StateMachine.currentState).PurchaseUpgrade();
	}

	public void OnClickEquip()
	{
		((ItemsStateInterface)this.StateMachine.currentState).EquipCurrent();
	}

	/// <summary>
	/// Equips the currently shown item. Before that, the gun equipped in the trial gun's type slot
	/// is stored in PreviousEquiedID, and empty slots are skipped; if that slot already holds the
	/// trial gun, nothing happens. Re-running the button state's begin then refreshes the buttons.
	/// </summary>
	public void OnClickTry()
	{
		Flurry.logEvent("Click Button",new Dictionary<string, string>(){
			{"Button Name","Try out the weapon"}
		});
		var equip = ItemsDataBase.Instance.GetEquipedGuns();
		for (int i = 0; i < equip.Length; i++) {
			if(equip[i] == null)
			{
				continue;
			}
			if(equip[i].Type == TrialGunManager.Instance.TrialGun.Type){
				if(equip[i].ID.Equals(TrialGunManager.Instance.TrialGun.ID)){
					return;
				}
				TrialGunManager.Instance.TrialGun.PreviousEquiedID = equip[i].ID;
			}
		}
		OnClickEquip();
		ButtonStateMachine.currentState.begin();
	}


	public void OnClickStartGame()
	{
		// Ignored unless isActived is set; otherwise the DPS check runs, and StartGame follows if
		// the player goes ahead.
		if(isActived){
			this.CaculateDPS(StartGame);
		}
	}
	private void CaculateDPS(Action OnSuccess)
	{
		var recommend = GetRecommandGun();
		// Equipped guns are indexed by their item type. A warning shows only when no gun of the
		// recommended type is equipped, or the equipped one has less DPS than the recommended gun
		// at level 0.
		if(recommend != null && (ItemsDataBase.Instance.GetEquipedGuns()[(int)recommend.Type] == null || ItemsDataBase.Instance.GetEquipedGuns()[(int)recommend.Type].DPS <  recommend.DPSLv0)){
			// The message shows the localized recommended gun ID. The first action keeps the
			// current loadout and starts the game, and the second opens the recommended gun's tab
			// instead.
			Messenger.Broadcast<string,Action,Action>("2ButtonMessage",Localization.Get(recommend.ID),()=>{
				OnSuccess();
				Flurry.logEvent("Tips: difficult",new Dictionary<string, string>(){
					{"User Choose","Take challenges"}
				});
			},()=>{
				ShowRecommandGun();
				Flurry.logEvent("Tips: difficult",new Dictionary<string, string>(){
					{"User Choose","Buy weapon"}
				});
			});

		}else{
			if(OnSuccess != null)
				OnSuccess();
		}
	}
    void StartGame()
    {
		// Infinity maps cost 2 stamina and all others cost 1; without enough stamina the purchase
		// prompt opens and the screen stays where it is.
		int costStamina = 1;
		if(GameController.CurrentPlayingGameMap.VictoryType == GameVictoryType.Infinity){//survival
			costStamina = 2;
		}
		if(StaminaManager.Instance.UseStamina(costStamina))
		{
			this._machine.changeState<ChatUIState>(true);
		}else{
			StaminaManager.Instance.ShowPurchaseStamina(Localization.Get("msg-stamina-not-enouth"));
		}
	}



	public void OnClickBack()
	{
		this._machine.changeState<MapUIState>(true);
	}

	/// <summary>
	/// Holds the looked-up gun only while ShowGunByID runs; it is null again once that method
	/// returns.
	/// </summary>
	public GunModel RecommandGun{get;private set;}
	
	public GunModel GetRecommandGun(){
		return GetGun(GameController.CurrentPlayingGameMap.RecommendGun);
	}

	public void ShowRecommandGun(){
		ShowGunByID(GameController.CurrentPlayingGameMap.RecommendGun);
	}

	/// <summary>
	/// Opens the tab that matches the gun's type. An unknown id changes no tab, but equipThis still
	/// calls OnClickTry.
	/// </summary>
	public void ShowGunByID(string id,bool equipThis = false){
		RecommandGun = GetGun(id);
		if(RecommandGun != null){
			switch (RecommandGun.Type) {
			case ItemTypes.SniperRifle:
				BeginState<SniperRifleGunsState>();
				break;
			case ItemTypes.SecondaryGun:
				BeginState<SecondaryGunsState>();
				break;
			case ItemTypes.RPG:
				BeginState<RPGGunsState>();
				break;
			}
		}
		if(equipThis)
			OnClickTry();
		RecommandGun = null;
	}
	
	/// <summary>
	/// Searches gun types 0, 1 and 2 in that order and returns the first gun whose ID matches
	/// exactly, or null.
	/// </summary>
	public GunModel GetGun(string id){
		for (int i = 0; i < 3; i++) {
			GunModel[] models = ItemsDataBase.Instance.GetAllGunsByType((ItemTypes)i);
			GunModel model = Array.Find(models,new Predicate<GunModel>((GunModel a) => {return string.Equals(a.ID,id);}));
			if(model != null){
				return model;
			}
		}
		return null;

	}

	/// <summary>
	/// 开始一个战斗枪械的状态
	/// </summary>
	void BeginState<T>() where T:AbstractGunsState{
		// If T is already the current state, begin runs again to refresh it instead of changing
		// state.
		if(StateMachine.currentState is T){
			StateMachine.currentState.begin();
		}else{
			StateMachine.changeState<T>();
		}
	}


}
