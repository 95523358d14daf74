/*
 * Opens the more-games screen of the com.belranex.egame library when clicked.
 */
using UnityEngine;
using com.belranex.egame;

public class BelranexLink : MonoBehaviour
{
	void OnClick ()
	{
		Tools.MoreGames ();
	}
}
