/*
 * Applies labelColor to the attached GUIText's material once, in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class GUIText_Color : MonoBehaviour
{
    public Color labelColor;

	void Awake () 
    {
		guiText.material.color = labelColor;
	}
}
