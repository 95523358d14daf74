/*
 * Lazily created singleton that persists across scenes and owns the UI state machine. Start
 * collects every UIState child and registers each one behind an empty fallback state that has ads
 * turned off, then enters the login screen. If no controller exists yet, Instance instantiates the
 * UI/UI resource prefab, and Awake keeps only the first controller. Update drives the machine
 * every frame and exits the app when Escape is released.
 */
using UnityEngine;
using Lanbenex;

public class UIController : MonoBehaviour
{
	private MonoStateMachine<UIController> _machine;
	public UIRoot uiRoot;
	
	private static UIController instance = null; 
	public static UIController Instance
	{
		get 
		{
			lock (lockObject)
			{ 
				if (instance == null)
				{
					GameObject uiGameObj = Instantiate(Resources.Load<GameObject>("UI/UI")) as GameObject;
					instance = uiGameObj.GetComponent<UIController>();
				}
				return instance;	
			}
		}
	}
	
	private static object lockObject = new object();
	
	public MonoStateMachine<UIController> StateMachine
	{
		get{return _machine;} 
	}	
	
	void Awake()
	{
		if (instance == null)
		{
			instance = this;	
		}
		
		// Any later controller finds Instance pointing elsewhere, so it removes its own component
		// before reaching DontDestroyOnLoad and only the first controller survives scene loads.
		if (UIController.Instance != this)
		{
			Destroy(this);
			return;
		}
		
		DontDestroyOnLoad(this.gameObject);
		
		LoadingManager.shouLoadNext = true;
	}
	
	void Start()
	{
		UIState[] states = GetComponentsInChildren<UIState>();
		EmptyUIState emptyUIState = new GameObject("Empty").AddComponent<EmptyUIState>();
		emptyUIState.ShowAd = false;
		_machine = new MonoStateMachine<UIController>(this, emptyUIState);
		
		foreach(UIState state in states)
		{
			_machine.addState(state);
		}
		
		if (_machine != null)
		{
			_machine.changeState<LoginUIState>(true);
		}
		
		if (uiRoot == null)
		{
			uiRoot = GetComponentInChildren<UIRoot>();			
		}
		
		LoadingManager.shouLoadNext = true;
		
		if (GameController.RemoveAds == false)
		{
			GameObject[] ads = Resources.LoadAll<GameObject>("Ad");
			
			foreach (var obj in ads)
			{
				if (obj != null)
				{
					Instantiate(obj);					
				}			
			}
			
			CBPHAdManager.ShowAd(ADPlaceMent.game_launch);
		}	
	}
	
	void Update()
	{
		_machine.update(Time.deltaTime);
		
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			com.belranex.egame.Tools.Exit();
		}
	}

	void OnDestroy()
	{
	}
}
