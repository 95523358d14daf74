/*
 * Keeps one chapter's furthest unlock index, loaded from the "UserDocument" store under a key
 * built from the chapter name and saved back only when it grows.
 */
using UnityEngine;

public class ChapterUnlockIndexModel
{
	string chapter;
	int currentUnlockIndex;

	public ChapterUnlockIndexModel(string chapter)
	{
		this.chapter = chapter;
		currentUnlockIndex = xDataPrefs.Get<int>("UserDocument", "ChapterUnlockIndex:"+this.chapter, 0);
	}

	// Chapter
	public string Chapter{
		get { return chapter; }
		set { chapter = value; }
	}

	// CurrentUnlockIndex
	public int CurrentUnlockIndex{
		get { return currentUnlockIndex; }
		set { 
			// Lower or equal values are ignored, so the stored index never drops; the infinity
			// check below still runs on every assignment.
			if(value > currentUnlockIndex){
				currentUnlockIndex = value;
				xDataPrefs.Set("UserDocument", "ChapterUnlockIndex:"+Chapter, currentUnlockIndex);
			}
			
			if(currentUnlockIndex > 4)
				GameController.InfinityModeUnlocked = true;
		}
	}
}
