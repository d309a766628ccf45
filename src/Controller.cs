/*
 * Connects the on-screen UI to the car, camera and game objects. Start scales the panels to the
 * screen, spawns the environment and restores the saved volume. It then shows the start menu or,
 * after a restart, goes straight into play. Button handlers write inputs into Car (moveSpeed,
 * turnDirection, hookClick) and the camera. OnPauseClick toggles the restart panel and the
 * controls, and OnGameCompleted formats the run time, keeps a best time and publishes it. The
 * static isRestart survives the level reload done by YesClick and is read once by the next Start.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Controller : MonoBehaviour {
	
	private Car carScript;
	private MouseOrbit camScript;
	private game gameScript;

	public virtual void ShowAd()
	{
		MasterCenter_IOS.Instance.ShowAd();
	}

	public virtual void ShowMoreApps()
	{
		ShowAd();
	}
	
	public GameObject panelMove;
	
	public GameObject panelTurn;
	
	public GameObject panelCameraRotation;
	
	public GameObject panelStartMenu;
	
	public GameObject panelHelp;
	
	public GameObject PanelFinalLabel;
	
	public GameObject SoundButton;

	public GameObject Environment;
	
	public GameObject EnvironmentPos;
	
	
	public GameObject PanelRestart;
	
	public GameObject RestartButton;
	
	
	public GameObject AnchorVision;
	
	public GameObject LevelLabel;
	
	public GameObject CompletedTimeLabel;
	
	public GameObject BestTimeLabel;
	
	public GameObject TotalTimeLabel;
	
	[HideInInspector]
	public Texture soundOnTexture;
	
	[HideInInspector]
	public Texture soundOffTexture;
	
	[HideInInspector]
	public Texture pauseTexture;
	
	[HideInInspector]
	public Texture continueTexture;
	
	private bool isSoundOn;
	
	[HideInInspector]
	public bool isGamePause;
	
	[System.NonSerialized]
	[HideInInspector]
	public static bool isRestart;
	
	public bool isFinalScene;
	
	// Use this for initialization
	public virtual void Start () {
		ShowAd();
		
		SetControlsScale();
		
		// A fresh copy of the environment prefab is placed at EnvironmentPos on each scene start.
		Instantiate(Environment, EnvironmentPos.transform.position, Quaternion.identity);
		
		soundOnTexture = Resources.Load("Textures/soundToggle", typeof(Texture)) as Texture;
		soundOffTexture = Resources.Load("Textures/soundToggleOnMute", typeof(Texture)) as Texture;
		pauseTexture = Resources.Load("Textures/pause", typeof(Texture)) as Texture;
		continueTexture = Resources.Load("Textures/Continue", typeof(Texture)) as Texture;
		
		LevelLabel.GetComponent<UILabel>().text = Application.loadedLevelName;		
		
		// timeCounter is split as seconds: 3725 gives 1 hour, 2 minutes and 5 seconds, shown
		// unpadded as 1:2:5.
		int minutes = game.timeCounter / 60; 
		int hours = minutes / 60; 
		minutes = minutes % 60; 
		int seconds = game.timeCounter % 60; 
		TotalTimeLabel.GetComponent<UILabel>().text = "Total Time " + hours + ":" + minutes + ":" + seconds;
		
		if(SoundButton != null){
			float volValue;
			// A missing or unparsable saved volume falls back to 1. Any saved value other than
			// exactly 1 shows the muted texture.
			if(!float.TryParse(PlayerPrefs.GetString("ShantyAudio"), out volValue))
				volValue = 1;
			AudioListener.volume = volValue;
			isSoundOn = (volValue == 1);
			Texture tex;
			if(volValue != 1)
				tex = soundOffTexture;
			else			
				tex = soundOnTexture;		
			SoundButton.GetComponent<UITexture>().mainTexture = tex;
		}
		
		
		// These lookups must come before OnEnableControls and OnPlayClick below, which use
		// gameScript.
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		camScript = GameObject.Find("MainCamera").GetComponent<MouseOrbit>();
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
		
		// On a fresh load the controls stay hidden and the game paused behind the start menu.
		// After YesClick the flag is consumed here and play starts at once.
		if(!isRestart)
		{
			OnEnableControls(false);
			
			RestartButton.SetActive(false);
		}
		else
		{
			isRestart = false;
			OnPlayClick();
		}
		PanelRestart.SetActive(false);
	}
	
	public virtual void SetControlsScale()
	{
		// Scales against a 480×320 reference. The geometric mean keeps both axes equal: 1024×768
		// gives 2.133 and 2.4, so both become about 2.263.
		var XScale = Screen.width / 480.0f;
 		var YScale = Screen.height / 320.0f;
		XScale = YScale = Mathf.Sqrt(XScale * YScale);
		
		var vec = panelMove.transform.localScale;
		panelMove.transform.localScale = new Vector3(vec.x * XScale, vec.y * YScale, vec.z);
		
		vec = panelTurn.transform.localScale;
		panelTurn.transform.localScale = new Vector3(vec.x * XScale, vec.y * YScale, vec.z);
		
		vec = panelStartMenu.transform.localScale;
		panelStartMenu.transform.localScale = new Vector3(vec.x * XScale, vec.y * YScale, vec.z);
		
		vec = panelStartMenu.transform.localPosition;
		panelStartMenu.transform.localPosition = new Vector3(vec.x * XScale, vec.y * YScale, vec.z);
		
		vec = panelHelp.transform.localScale;
		panelHelp.transform.localScale = new Vector3(vec.x * XScale, vec.y * YScale, vec.z);
		
		vec = PanelRestart.transform.localScale;
		PanelRestart.transform.localScale = new Vector3(vec.x * XScale, vec.y * YScale, vec.z);
		
		vec = AnchorVision.transform.localScale;
		AnchorVision.transform.localScale = new Vector3(vec.x * XScale, vec.y * YScale, vec.z);
					
		if(isFinalScene)
		{
			vec = PanelFinalLabel.transform.localScale;
			PanelFinalLabel.transform.localScale = new Vector3(vec.x * XScale, vec.y * YScale, vec.z);
			
			PanelFinalLabel.SetActive(false);
		}
	}
	
	public virtual void OnEnableControls (bool isEnable)
	{
		panelMove.SetActive(isEnable);
		panelTurn.SetActive(isEnable);
		panelCameraRotation.SetActive(isEnable);
		
		// The game object's pause follows control visibility: hiding the controls pauses it.
		gameScript.isGamePause = !isEnable;
	}
	
	// Update is called once per frame
	public virtual void Update () {}
	
	//UI BUTTONS
	
	public virtual void OnMoveForwardClick () {
		carScript.moveSpeed = 1;
		
		camScript.SetRotation = 1;
	}
	
	public virtual void OnMoveForwardRelease () {
		carScript.moveSpeed = 0;
	}
	
	public virtual void OnMoveBackwardClick () {
		camScript.SetRotation = 1;
		
		carScript.moveSpeed = -1;
	}
	
	public virtual void OnMoveBackwardRelease () {
		carScript.moveSpeed = 0;
	}
	
	public virtual void OnTurnRightClick () {
		carScript.turnDirection = 0.5f;
	}
	
	public virtual void OnTurnRightRelease () {
		carScript.turnDirection = 0;
	}
	
	public virtual void OnTurnLeftClick () {
		carScript.turnDirection = -0.5f;
	}
	
	public virtual void OnTurnLeftRelease () {
		carScript.turnDirection = 0;
	}
	
	public virtual void OnHookClick()
	{
		carScript.hookClick = true;
	}
	
	public virtual void OnSwitchVisionClick()
	{
		camScript.switchVision = 1;
	}	
	
	public virtual void OnHelpClick()
	{	
	   gameScript.help = !gameScript.help;
	}
	
	//PANEL START GAME
	public virtual void OnPlayClick()
	{
		panelStartMenu.SetActive(false);
		
		OnEnableControls(true);
		
		RestartButton.SetActive(true);
	}
	
	public virtual void OnSoundMuteClick()
	{	
		isSoundOn = !isSoundOn;
		if(!isSoundOn)
			AudioListener.volume = 0;		
		else		
			AudioListener.volume = 1;
						
		Texture tex;
		if(!isSoundOn)
			tex = soundOffTexture;
		else			
			tex = soundOnTexture;		
		SoundButton.GetComponent<UITexture>().mainTexture = tex;
		// The volume is saved as text, which Start parses back on the next load.
		PlayerPrefs.SetString("ShantyAudio", AudioListener.volume.ToString());
	}
	
	public virtual void OnPauseClick()
	{
		// OnEnableControls below sets the game object's pause flag to this same value.
		isGamePause = !isGamePause;
		
		PanelRestart.SetActive(isGamePause);
				
		OnEnableControls(!isGamePause);
		
		if(isGamePause)
			ShowAd();
	}
	
	public virtual void OnGameCompleted()
	{		
		MasterCenter_IOS.Instance.Leaderboard_Publish(game.timeCounter);
		
		TotalTimeLabel.SetActive(false);
		int minutes = game.timeCounter / 60; 
		int hours = minutes / 60;
		
		minutes = minutes % 60; 
		int seconds = game.timeCounter % 60; 
		CompletedTimeLabel.GetComponent<UILabel>().text = "Total Time " + hours + ":" + minutes + ":" + seconds;
		
		// A stored best of 0 means none yet, because GetInt returns 0 for a missing key. So the
		// first completion becomes the best, and after that only a smaller timeCounter replaces
		// it.
		int bestTime = PlayerPrefs.GetInt("ShantyParkingBestTime");
		if(bestTime == 0 || bestTime > game.timeCounter)
		{
			bestTime = game.timeCounter;
			PlayerPrefs.SetInt("ShantyParkingBestTime", bestTime);			
		}
		
		minutes = bestTime / 60; 
		hours = minutes / 60;
		minutes = minutes % 60; 
		seconds = bestTime % 60; 
		BestTimeLabel.GetComponent<UILabel>().text = "Best Time " + hours + ":" + minutes + ":" + seconds;
		
		// The pause toggle shows the restart panel, hides the controls and shows an ad before the
		// final label appears.
		OnPauseClick();
		
		PanelFinalLabel.SetActive(true);
	}
	
	public virtual void OnMoreGameClick () {
		ShowMoreApps();
	}
	
	public virtual void GameCenterClick () {
		MasterCenter_IOS.Instance.Leaderboard_ShowLeaderboard();
	}
	
	//PANEL RESTART
	public virtual void YesClick()
	{
		TotalTimeLabel.SetActive(true);
		
		// Resetting the counter and setting the static flag before reloading scene 0 makes the
		// next Start skip the start menu.
		game.timeCounter = 0;
		isRestart = true;
		Application.LoadLevel(0);		
	}
	
	public virtual void NoClick()
	{
		// Declining toggles the pause back off, hiding the panel and restoring the controls.
		OnPauseClick();
	}
}
