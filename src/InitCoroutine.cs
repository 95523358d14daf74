using UnityEngine;

/// <summary>
/// Added by Initialize; asks for the network time once the game starts.
/// </summary>
public class InitCoroutine : MonoBehaviour
{
	private void Start()
	{
		NetworkTime.Run();
	}
}
