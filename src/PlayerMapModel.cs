/*
 * Per-map player progress value, loaded from the "UserDocument" store under "PlayerMap:" plus the
 * id. It only ever rises, and each rise is saved and announced through OnMapValueChanged.
 */
using UnityEngine;

public class PlayerMapModel
{
	string iD;

	int mapValue;

	private System.Action<PlayerMapModel> onMapValueChanged;

	public event System.Action<PlayerMapModel> OnMapValueChanged {
		add { onMapValueChanged += value; }
		remove { onMapValueChanged -= value; }
	}

	public PlayerMapModel(string iD)
	{
		this.iD = iD;
		mapValue = xDataPrefs.Get<int>("UserDocument", "PlayerMap:"+iD, 0);
	}

	// ID
	public string ID{
		get { return iD; }
		set { iD = value; }
	}

	// MapValue
	public int MapValue{
		get { return mapValue; }
		set { 
			
			// Equal or lower values are ignored, with no save and no event.
			if(mapValue < value){
				mapValue = value; 
				xDataPrefs.Set("UserDocument", "PlayerMap:"+iD, mapValue);
				
				if(onMapValueChanged != null){
					onMapValueChanged(this);
				}
			}

		}
	}
}
