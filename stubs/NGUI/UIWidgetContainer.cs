// Stand-in for NGUI's UIWidgetContainer: the base of scripts that handle widget events.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
