/*
 * Runs one level's countdown, failure and success states, and on-screen status. Update subtracts
 * frame time from timeLeft and checks whether the car (and the trailer, if the scene has one) is
 * parked. CargoLost, Crashed and OutOfTime set flags that stop the clock and start a delay. When
 * the delay ends, Update reloads the level or advances to the next one. The static timeCounter
 * carries the elapsed seconds across scene loads, and OnGUI draws from the same flags.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class game : MonoBehaviour {
	private bool restartLevel;
	private bool nextLevel;
	private bool setTimer;
	private float timer;
	public float timerDelay;
	/// <summary>
	/// Cleared by any end state, so the countdown freezes once the level is decided.
	/// </summary>
	private bool runTimer = true;
	public float timeLeft;
	private int min;
	private int sec;
	public GUISkin skin;
	private bool outOfTime;
	public bool crashed;
	private bool cargoLost;
	private GameObject trailerObject;
	private GameObject carObject;
	[HideInInspector] public bool carParked;
	[HideInInspector] public bool trailerParked;
	private Car carScript;
	private bool isTrailer;
	[HideInInspector] public bool connected;
	[HideInInspector] public bool help;
	[HideInInspector] public bool isGamePause;
	public Controller contrl;
    [System.NonSerialized]
    public static int timeCounter = 0;
    public float totalTime;

    private bool isAdShowing;

    
    public void Awake()
    {
        carScript = GameObject.FindGameObjectWithTag ("car").GetComponent<Car>();
    }

	public void Start () {

        isAdShowing = false;

		nextLevel = false;
        // Kept as the starting budget so that totalTime minus timeLeft gives the seconds used.
        totalTime = timeLeft;

		GameObject TrailerObject = GameObject.FindGameObjectWithTag ("trailer");
		if (TrailerObject)
			isTrailer = true;
	}
	
	public void Update () {
		if (isGamePause)
			return;
		
		// The cast applies before the division: a timeLeft of 125.7 gives min 2 and sec 5. These
		// are taken before this frame's decrement.
		min = (int)timeLeft / 60;
		sec = (int)timeLeft % 60;

		if (runTimer){
			if (timeLeft > 0){
				timeLeft -= 1 * Time.deltaTime;
			}
			else {
				timeLeft = 0;
				OutOfTime();
			}
		}
		
		// Counts up to timerDelay, then acts. restartLevel is checked first, so a failure outranks
		// success if both are set.
		if (setTimer){
			if (timer < timerDelay){
				timer += 1 * Time.deltaTime;
			}
			else {
				timer = 0;
				if (restartLevel){
					RestartLevel();
				}else if (nextLevel){
					LoadNewLevel();
				}
			}
		}
		
		// With a trailer in the scene, both parked flags must hold. The parkingspot component sets
		// trailerParked.
		if(isTrailer) {
			if(carParked == true && trailerParked == true){
				NextLevel();
			}
		}
		else if(carParked == true ) {
				NextLevel();
		}
	
		if(Input.GetKeyDown(KeyCode.R)) RestartLevel();

		if(Input.GetKeyUp(KeyCode.F1)) {
			help = !help;
		}
    }
	
	public void OutOfTime () {
		outOfTime = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
		carScript.OutOfTime();
	}
	
	public void CargoLost () {
		cargoLost = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	
	public void Crashed () {
		crashed = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	
	public void NextLevel () { 
		StartCoroutine(NextLevelIE());
	}

	/// <summary>
	/// Waits half a second before clearing, so a crash in that window cancels the level clear.
	/// </summary>
	public IEnumerator NextLevelIE()  {
		yield return new WaitForSeconds (0.5f);
		
		if(crashed == true)
			yield break;
		
		nextLevel = true;
		setTimer = true;
		runTimer = false;
		carScript.Clear();
	}

	public void RestartLevel () {
		// Adds this attempt's used seconds, truncated. For example, a counter of 10 with totalTime
		// 60 and timeLeft 45.3 gives 24.
		timeCounter =  (int)(timeCounter + (totalTime - timeLeft));
        Application.LoadLevel(Application.loadedLevel);
	}
	
	public void LoadNewLevel () {

		int count = Application.levelCount;
		int currentLevelIdx = Application.loadedLevel;
		// Turns the scene count into the last valid index. With 5 scenes, index 4 finishes the
		// game instead of loading another scene.
		count--;
		if(currentLevelIdx  < count ){
			timeCounter =  (int)(timeCounter + (totalTime - timeLeft));
            Application.LoadLevel(currentLevelIdx+1);
		}
		else {
			timeCounter =  (int)(timeCounter + (totalTime - timeLeft));
			contrl.OnGameCompleted();
		}
        
    }
	
    public void OnGUI () {

		if (isGamePause)
			return;

		GUI.skin = skin;
		String formattedTime = FormatTime ();
		
		// Sizes are given for a 480×320 layout and scaled to the real screen.
		GUI.Label(new Rect(Screen.width/2-30*Screen.width/480f,3 * Screen.height / 320f,60*Screen.width/480f,45*Screen.height/320f),formattedTime,"time");

		if (carParked == false)
			GUI.Label (new Rect (Screen.width - 82f * Screen.width / 480f, Screen.height / 2 - 70f * Screen.height / 320f - 2, 80f * Screen.width / 480f, 30f * Screen.height / 320f), "", "cnpark");
		else 
			GUI.Label (new Rect (Screen.width - 82f * Screen.width / 480f, Screen.height / 2 - 70f * Screen.height / 320f - 2, 80f * Screen.width / 480f, 30f * Screen.height / 320f), "", "cpark");
		
		if (isTrailer) {
			if (connected) {
				if (trailerParked == false)
					GUI.Label (new Rect (Screen.width - 82f * Screen.width / 480f, Screen.height / 2 - 30f * Screen.height / 320f - 2, 80f * Screen.width / 480f, 30f * Screen.height / 320f), "", "tnpark");
				else 
					GUI.Label (new Rect (Screen.width - 82f * Screen.width / 480f, Screen.height / 2 - 30f * Screen.height / 320f - 2, 80f * Screen.width / 480f, 30f * Screen.height / 320f), "", "tpark");
			}
			else {
				if (trailerParked == false)
					GUI.Label (new Rect (Screen.width - 82f * Screen.width / 480f, Screen.height / 2 - 30f * Screen.height / 320f - 2, 80f * Screen.width / 480f, 30f * Screen.height / 320f), "", "tnpark");
				else 
					GUI.Label (new Rect (Screen.width - 82f * Screen.width / 480f, Screen.height / 2 - 30f * Screen.height / 320f - 2, 80f * Screen.width / 480f, 30f * Screen.height / 320f), "", "tpark");
			}
				
		}
		// Only one failure banner shows, in the order crash, time, cargo.
		if (crashed)
			GUI.Label(new Rect(Screen.width*3f/8f,Screen.height*2f/5f,Screen.width/4,Screen.height/7),"","crashed");
		else if (outOfTime)
			GUI.Label(new Rect(Screen.width / 4f,Screen.height*2f/5f,Screen.width/2,Screen.height/7),"","outoftime");
		else if (cargoLost)
			GUI.Label(new Rect(Screen.width / 4f,Screen.height*2f/5f,Screen.width/2,Screen.height/7),"","cargolost");
		
		if(nextLevel)
			GUI.Label(new Rect(Screen.width * 3f/8f,Screen.height*2f/5f,Screen.width/4,Screen.height/7),"","clear");

		if(help)
			GUI.Label(new Rect(10*Screen.width/480f,10*Screen.height/320f,470*Screen.width/480f,310*Screen.height/320f),"","help");
	}

    /// <summary>
    /// Pads both parts to two digits, so min 2 and sec 5 give "02 : 05".
    /// </summary>
    public String FormatTime()
    {
        String formattedTime = null;
        if (min < 10)
            formattedTime = "0" + min.ToString() + " : ";
        else
            formattedTime = min.ToString() + " : ";

        if (sec < 10)
            formattedTime = formattedTime + "0" + sec.ToString();
        else
            formattedTime = formattedTime + sec.ToString();
        return formattedTime;
    }

}
