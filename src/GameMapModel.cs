/*
 * Holds one map's settings: chapter, id, victory rule, reward, recommended gun and localization
 * keys. The text for each key is looked up through Localization.Get every time the matching
 * description is read. The player's saved progress on the map is a PlayerMapModel built lazily
 * from ID.
 */
using UnityEngine;

public class GameMapModel
{
	string chapter;

	string iD;

	string victoryDescKey;

	string loseDescKey;

	GameVictoryType victoryType;

	int victoryAmount;

	string descriptionKey;

	string chatKey;

	int reward;

	/// <summary>
	/// Defaults to 1; on victory this value is offered to the chapter's unlock-index model, which
	/// keeps it only if it is higher.
	/// </summary>
	int unLockIndex = 1;
	
	string recommendGun;

	PlayerMapModel playerMap;
	
	public GameMapModel()
	{
	}

	public string RecommendGun{
		get{return recommendGun;}
		// The value must not be null, since Trim is called on it; surrounding whitespace is
		// stripped.
		set{ recommendGun = value; recommendGun = recommendGun.Trim();}
	}
	
	public int Reward{
		// Infinity maps report a reward of 0 whatever was stored.
		get{ return VictoryType == GameVictoryType.Infinity ? 0 : reward; }
		set { reward = value; }
	}

	// Chapter
	public string Chapter{
		get { return chapter; }
		set { chapter = value; }
	}
	
	// ID
	public string ID{
		get { return iD; }
		set { iD = value; }
	}

	public int UnLockIndex{
		get { return unLockIndex; }
		set { unLockIndex = value; }
	}

	// VictoryDescKey
	public string VictoryDescKey{
		set { victoryDescKey = value; }
	}

	public string VictoryDescription{
		get { return Localization.Get(victoryDescKey); }
	}

	// LoseDescKey
	public string LoseDescKey{
		set { loseDescKey = value; }
	}

	public string LoseDescription{
		get { return Localization.Get(loseDescKey); }
	}

	// VictoryType
	public GameVictoryType VictoryType{
		get { return victoryType; }
		set { victoryType = value; }
	}

	// VictoryAmount
	public int VictoryAmount{
		get { return victoryAmount; }
		set { victoryAmount = value; }
	}

	// DescriptionKey
	public string DescriptionKey{
		set { descriptionKey = value; }
	}

	public string Description{
		get { return Localization.Get(descriptionKey); }
	}

	// ChatKey
	public string ChatKey{
		set { chatKey = value; }
	}

	public string Chat{
		get { return Localization.Get(chatKey); }
	}

	public PlayerMapModel PlayerMap{
		get{ 
			// Built once from the ID at first access; a later change of ID does not rebuild it.
			if(playerMap == null){
				playerMap = new PlayerMapModel(ID);
			}
			return playerMap; 
		}
	}

}
