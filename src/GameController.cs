/*
 * Keeps the player's profile and settings as static state, loaded from the "UserDocument" section
 * of xDataPrefs on first use after an upgrade step runs. Cash, diamonds and experience are stored
 * shifted left by 8 bits plus one, and are decoded by shifting right. The level is derived from
 * experience through LevelExp. The purchase helpers show confirmation dialogs and change currency
 * only inside the OK callback, falling back to diamonds or to the purchase screen when funds are
 * short. Setters write through to xDataPrefs, and some of them also call SaveAll.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class GameController {
	public const int LEVELUP_DIAMOND_MULTIPY = 1;
	public const string GAME_VERSION = "2.0";
	private static string dataVersion;
	private static bool doubleCoins;
	private static bool removeAds;
	private static ulong playerCash;
	private static ulong playerDiamond;
	private static ulong playerExp;
	private static uint playerLevel;
	private static string playerName;
	private static float aimSensitivity=-1;

	private static GameMapModel currentPlayingGameMap;

	public static bool GameStarted;

	private static bool showToturial=true;

	private static bool enableEveryplay;

	private static int quality=-1;
	private static bool infinityModeUnlocked;

	/// <summary>
	/// Runs on the first access to any static member, so the upgrade finishes before any key is
	/// read. Defaults apply only when a key is absent: a new player gets stored cash 25601, which
	/// decodes to 100, and stored diamonds 2561, which decode to 10.
	/// </summary>
	static GameController(){
						UpgradeFrom1To2.UpgradeToVersion2();
						playerName = xDataPrefs.Get<string> ("UserDocument", "PlayerName", "Player");
						playerCash =xDataPrefs.Get<ulong>("UserDocument", "PlayerCash", 25601UL);
						playerDiamond =xDataPrefs.Get<ulong>("UserDocument", "PlayerDiamond", 2561UL);
						playerExp = xDataPrefs.Get<ulong> ("UserDocument", "PlayerExp", 1UL);
						doubleCoins=xDataPrefs.Get<bool> ("UserDocument", "DoubleCoins",false);
						removeAds=xDataPrefs.Get<bool> ("UserDocument", "RemoveAds",false);
						// The stored version is read before it is overwritten with GAME_VERSION,
						// so DataVersion reports the version the data was saved with, or
						// GAME_VERSION when there was none.
						dataVersion = xDataPrefs.Get<string> ("UserDocument", "Version",GAME_VERSION);
						xDataPrefs.Set ("UserDocument", "Version", GAME_VERSION);

						
						showToturial=xDataPrefs.Get<bool> ("UserDocument", "ShowToturial",true);
						// Assigned through the property rather than the field so that the level is
						// also applied to the device. Because the field starts at -1, any stored
						// value other than -1 passes the setter's change check.
						Quality= xDataPrefs.Get<int> ("UserDocument", "Quality",1);


						enableEveryplay=xDataPrefs.Get<bool> ("UserDocument", "EnableEveryPlay",enableEveryplay);
						aimSensitivity=xDataPrefs.Get<float> ("UserDocument", "AimSensitivity",-0.22f);

						infinityModeUnlocked= xDataPrefs.Get<bool> ("UserDocument", "InfinityModeUnlocked",infinityModeUnlocked);
	
	
	}

	public static string DataVersion{
		get{
			return dataVersion;
		}

	}

	/// <summary>
	/// Setting false is ignored, so once the flag is on it cannot be turned off through this
	/// property.
	/// </summary>
	public static bool DoubleCoins {
			get {
					return doubleCoins;
			}
			set {
				if(value){
					doubleCoins= value;
					xDataPrefs.Set("UserDocument","DoubleCoins",doubleCoins);
				}
		}
	}
	
	public static bool RemoveAds {
			get {
					return removeAds;
			}
			set {
				// Only a false-to-true change has an effect: it persists the flag, then hides and
				// destroys the ad manager's object.
				if(!removeAds&&value ){
					removeAds= value;
					xDataPrefs.Set("UserDocument","RemoveAds",removeAds);
					AdManager.instance.hide();
					GameObject.Destroy( AdManager.instance.gameObject);
				}
		}
	}
	
	public static uint PlayerCash {
			get {
					// Decodes by dropping the low 8 bits, so a stored 25601 yields 100.
					return (uint) (playerCash>>8);
			}
			private set {
			// Encodes as value times 256 plus 1, so 100 is stored as 25601. The shift happens in
			// uint before the result widens to ulong, so only values below 2^24 round-trip.
			playerCash = (value<<8)+1U;
				xDataPrefs.Set("UserDocument","PlayerCash",playerCash);
		}
	}
	
	public static uint PlayerDiamond {
			get {
					return (uint) (playerDiamond >>8);
			}
			private set {
			// Uses the same encoding as cash.
			playerDiamond = (value<<8)+1U;
				xDataPrefs.Set("UserDocument","PlayerDiamond",playerDiamond);
		}
	}


	/// <summary>
	/// If cash covers the price, this offers to pay in coins. Otherwise it converts the coin
	/// shortfall to diamonds and, if diamonds cover that, offers to spend all cash plus those
	/// diamonds. If neither covers the price, it offers to open the purchase screen. Balances
	/// change only after OK.
	/// </summary>
	public static void PurchaseActionWithCash(string localizedActionLabel,int price,Action OnPurchaseSuccess){
	int	expectedCoins=(int)PlayerCash - price;
		
		if(expectedCoins >= 0){
		
				// expectedCoins is computed before the dialog opens and is written as the new
				// balance when OK is chosen.
				UIMessage.ShowConform(string.Format( Localization.Get("msg-PurchaseActionWithCoinsConfrom"),localizedActionLabel,price),obj=>{
					if(obj==UIMessage.ConformEnum.OK){
						PlayerCash=(uint)expectedCoins;
						OnPurchaseSuccess();
					}
				},true);
		}else{
		    	// For example, with cash 80 and price 130 the shortfall is 50 coins, which becomes
		    	// RoundToInt(50*0.02)=1 diamond.
		    	int  showNeedDiamonds = ConverCashToDiamond (0 - expectedCoins);
			int	expectedDiamond=(int)PlayerDiamond-showNeedDiamonds;
			if(expectedDiamond>=0){
					UIMessage.ShowConform(string.Format( Localization.Get("msg-PurchaseActionWithCoinsAndDiamondsConfrom"),localizedActionLabel,PlayerCash,showNeedDiamonds),obj=>{
						if(obj==UIMessage.ConformEnum.OK){
						
							PlayerCash=0u;
							PlayerDiamond=(uint)expectedDiamond;
							OnPurchaseSuccess();
						
						}
					},true);
			
				}else{
	
				// -expectedDiamond is the number of extra diamonds still needed.
				UIMessage.ShowConform(string.Format( Localization.Get("msg-lackofdiamonds"),localizedActionLabel,-expectedDiamond),  con=>{
					if(con==UIMessage.ConformEnum.OK){
						UIController.Instance.StateMachine.changeState<IAPUIState>(false);
					}
				},true);
			}
		}
	}

	public static  void PurchaseActionWithDiamond(string localizedActionLabel,int price,Action OnPurchaseSuccess,int unlockLevel=0){
		int expectedDiamond=(int)PlayerDiamond - price;
		// When the player's level is below unlockLevel, a level warning is placed before whichever
		// message follows. The purchase is still offered if diamonds suffice. The default
		// unlockLevel of 0 never adds the warning.
		string levelMsg= unlockLevel<=(int)PlayerLevel ? string.Empty : string.Format(Localization.Get("msg-playerlevel-too-low"),localizedActionLabel,unlockLevel);
		if(expectedDiamond>=0){
			levelMsg+=string.Format( Localization.Get("msg-PurchaseActionWithDiamonsConfrom"),localizedActionLabel,"" + price );
			UIMessage.ShowConform(levelMsg,obj=>{
				if(obj==UIMessage.ConformEnum.OK){
					PlayerDiamond=(uint)expectedDiamond;
					OnPurchaseSuccess();
				}
				
			},true);
	
		}else{
			if(unlockLevel<=(int)PlayerLevel){
				UIMessage.ShowConform(string.Format( Localization.Get("msg-lackofdiamonds"),localizedActionLabel,-expectedDiamond), con=>{
					if(con==UIMessage.ConformEnum.OK){
										UIController.Instance.StateMachine.changeState<IAPUIState>(false);
								}
				},true);

			}else{
				levelMsg+= string.Format( Localization.Get("msg-lackofdiamonds"),localizedActionLabel,-expectedDiamond);
				UIMessage.ShowConform(levelMsg,con=>{
					if(con==UIMessage.ConformEnum.OK){
						UIController.Instance.StateMachine.changeState<IAPUIState>(false);
					}
				},true);
				
			}
		}
	}


	/// <summary>
	/// Only a deduction that would go below zero is refused, returning false with no change. A
	/// negative arg cast to uint wraps, so the addition subtracts: cash 100 with arg -30 becomes
	/// 70. Successful changes save all prefs.
	/// </summary>
	public static bool PlusOrMinusPlayerCash(int arg){
		if(arg<0 && (int)PlayerCash + arg<0)
		{//lack of cash
						return false;
				}else{
						PlayerCash+=(uint)arg;
						xDataPrefs.SaveAll();
						return true;
				}

	}

	public static bool PlusOrMinusPlayerDiamond(int arg){
		if(arg<0 && (int)PlayerDiamond + arg<0)
		{//lack of diamonds
			return false;
		}else{
			PlayerDiamond+=(uint)arg;
			xDataPrefs.SaveAll();
			return true;
		}
	}

	public static uint PlayerExp {
			get {
					return (uint) (playerExp>>8);
			}
			private set {
			// playerLevel climbs while the value reaches the next threshold and drops while it is
			// below the current one. For example, 600 exp from level 0 passes 200 and 500 but not
			// 1000, which gives level 2.
			while(value>=LevelExp(playerLevel+1u)){
						playerLevel++;
					}
					while(value<LevelExp (playerLevel)){
						playerLevel--;
					}
			playerExp = (value<<8)+1U;
				xDataPrefs.Set("UserDocument","PlayerExp",playerExp);
		}
	}

	/// <summary>
	/// Diamonds for a level-up are granted only when the alert's callback runs, and the amount is
	/// LEVELUP_DIAMOND_MULTIPY times the new level. The leaderboard report and the Flurry event
	/// happen immediately.
	/// </summary>
	public static void PlusPlayerExp(int arg){
				// Reading the level before the experience changes is what lets a rise be detected.
				uint oldLevel = PlayerLevel;
				PlayerExp += (uint)arg;
				xDataPrefs.SaveAll ();
				if (oldLevel < PlayerLevel) {
						//should give award to user for leave upgrade.
						Singleton<SocialController>.Instance.ReportLeaderBoardScores("YOUR_LEADERBOARD_ID",PlayerLevel);
			int giftDiamond =LEVELUP_DIAMOND_MULTIPY * (int)PlayerLevel;
						string lb_levelUp = string.Format (Localization.Get ("lb-leaveUp"), giftDiamond);
						UIMessage.ShowAlert (lb_levelUp, () => {
								PlusOrMinusPlayerDiamond (giftDiamond);
						}, true);

						var params_flurry = new Dictionary<string, string> ();
						params_flurry.Add ("Player Level", PlayerLevel.ToString ());
						Flurry.logEvent ("Upgrade", params_flurry);
				}
	}


	public static uint PlayerLevel {
			get {
					// The level is not persisted. While it is 0, each read recomputes it from
					// stored experience, and experience below 200 leaves it at 0.
					if(playerLevel==0u){ //initial 
						while(PlayerExp>=LevelExp(playerLevel+1u)){
								playerLevel++;
							}
							
						}
					return playerLevel;
			}

	}

	/// <summary>
	/// Gives the total experience needed to reach a level, level squared times 100 plus 100: level
	/// 1 needs 200 and level 3 needs 1000.
	/// </summary>
	public static uint LevelExp(uint level){
		if(level>0){
			return level*level*100U+100U;
		}else{
			return 0u;
		}
	}

	public static string PlayerName {
			get {
					return playerName;
			}
			set {
			// Null or empty names are ignored.
			if(!String.IsNullOrEmpty(value)){
					playerName= value;
					xDataPrefs.Set("UserDocument","PlayerName",PlayerName);
				
				}
		}
	}

	public static float AimSensitivity {
			get {
					return aimSensitivity;
			}
			set {
				// The unclamped value is compared with the stored one, and the value is then
				// clamped into [-0.4999, 0.5] before saving.
				if(!object.Equals(aimSensitivity,value)){
					aimSensitivity=Mathf.Clamp (value,-0.4999f,0.5f);
					xDataPrefs.Set("UserDocument","AimSensitivity",aimSensitivity);
				}

		}
	}






	public static GameMapModel CurrentPlayingGameMap {
		get {
			return currentPlayingGameMap;
		}
		set {
			currentPlayingGameMap = value;
		}
	}


	public static Dictionary<string,ChapterUnlockIndexModel> ChapterUnlockIndex{
		get{
			return GameMapDataBase.Instance.ChapterUnlockIndex;
		}
	}

	public static string RandomDailyMapLevelName(){
		
		return RandomGameMap().ToString();
	}

	public static GameMap  RandomGameMap(){
		Array array = Enum.GetValues(typeof(GameMap));
		return (GameMap)array.GetValue(UnityEngine.Random.Range(0,array.Length-1));
	}


	/// <summary>
	/// CurrentPlayingGameMap must be set first, because its ID selects the level to load.
	/// </summary>
	public static void StartTheGame(){
		LoadingManager.LoadLevel (currentPlayingGameMap.ID,true);
	}

	public static bool ShowToturial {
			get {
					return showToturial;
			}
			set {
				if(showToturial!=value){
					showToturial=value;
					xDataPrefs.Set("UserDocument","ShowToturial",showToturial);
				}

		}
	}

    public static bool EnableEveryplay
    {
        get
        {
            return enableEveryplay;
        }
        set
        {
            if (enableEveryplay != value)
            {
                enableEveryplay = value;
                xDataPrefs.Set("UserDocument", "EnableEveryPlay", enableEveryplay);
            }

        }
    }

	public static int Quality {
			get {
					return quality;
			}
			set {
				// Values above 2 wrap to 0. The level is saved immediately and applied through
				// DeviceQualityManage.
				if(quality!=value){
					quality=value;
					if(quality>2){
						quality=0;
					}
					xDataPrefs.Set("UserDocument","Quality",quality);
					xDataPrefs.SaveAll();
					DeviceQualityManage.SetQualityLevel(quality);
					
				}								
			
		}
	}


	public static int  ConverDiamondToCash(int diamond){
		return diamond*50;
	}

	/// <summary>
	/// The rate is 50 coins per diamond. This reverse conversion rounds to the nearest diamond, so
	/// 70 coins gives RoundToInt(1.4)=1.
	/// </summary>
	public static int ConverCashToDiamond(int cash){
		return Mathf.RoundToInt(cash*0.02f);
	}

	public static bool InfinityModeUnlocked {
		get {
			return infinityModeUnlocked;
		}
		set {
			// Only a real change is saved, and the unlock alert appears only when the value
			// becomes true.
			if(infinityModeUnlocked!=value){
				infinityModeUnlocked= value;
				xDataPrefs.Set("UserDocument","InfinityModeUnlocked",infinityModeUnlocked);
				xDataPrefs.SaveAll();
				if(infinityModeUnlocked){
				UIMessage.ShowAlert("msg-infinitymode-unlocked",null,false);
				}
			}
			
		}
	}
}

public class DeviceQualityManage{
	
	public DeviceQualityManage ()
	{
	}
	
	/// <summary>
	/// Always sets the target frame rate to 60. It then maps quality 0, 1 and 2 to Unity quality
	/// levels 0 to 2 with shader LOD caps of 100, 150 and 600, and any other value changes only the
	/// frame rate.
	/// </summary>
	public static void  SetQualityLevel(int quality){
		SetFrameRate(60);
		switch (quality) {
		case 0:
			QualitySettings.SetQualityLevel(0,true);
			Shader.globalMaximumLOD =100;
			break;
		case 1:
			QualitySettings.SetQualityLevel(1,true);
			Shader.globalMaximumLOD =150;
			break;
		case 2:
			QualitySettings.SetQualityLevel(2,true);
			Shader.globalMaximumLOD =600;
			break;
		}
	}
	
	public static void SetFrameRate(int rate){
		Application.targetFrameRate=rate;
	}
	
	
}
