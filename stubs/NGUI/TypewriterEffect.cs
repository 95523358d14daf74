// Stand-in for NGUI's TypewriterEffect: reveals its label's text a few characters at a time.
using UnityEngine;

/// <summary>
/// Any outside change to the label's text restarts the reveal from the beginning.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	UILabel mLabel;
	string mFullText;
	string mShown;
	int mOffset;
	float mNext;

	public void ResetToBeginning()
	{
		mFullText = null;
	}

	void Update()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mLabel == null) return;
		if (mFullText == null || mLabel.text != mShown)
		{
			mFullText = mLabel.text ?? "";
			mOffset = 0;
			mNext = 0f;
		}
		if (mOffset < mFullText.Length)
		{
			mNext += RealTime.deltaTime * charsPerSecond;
			while (mNext >= 1f && mOffset < mFullText.Length)
			{
				mNext -= 1f;
				mOffset++;
			}
		}
		mShown = mFullText.Substring(0, mOffset);
		mLabel.text = mShown;
	}
}
