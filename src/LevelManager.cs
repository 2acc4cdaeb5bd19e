/*
 * Runs one level session as a singleton: it picks the level, spawns the player, tracks objectives
 * and a countdown, and shows the win or lose result. Awake chooses the 1-based level number
 * Current from GM. Start then activates that entry of Levels, places the player, pauses on the
 * instruction panel and starts a one-second timer for timed levels. Other scripts report progress
 * by lowering Objectives or by setting GM.Instance.GameStatus to "Loose" and calling OnLevelCheck,
 * which starts the single result coroutine. The class also drives the player's kick, punch, sword
 * and joystick blocking through the scene references in AllRef.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SceneManagement;
using Invector.CharacterController;  
using DraraTix_Developer;



public class LevelManager : SingletonPattern<LevelManager>
{
    public bool usingBusSelection;
    public GameObject[] Players;

    [Header("Main Player", order = 1)]
    public GameObject PlayerMain;       // main player object

    [Header("Game Dialogues")]
    public Game_Dialogues Game_Elements;

    [Header("SFX Objects")]
    public SFX_Objects SFX_Elements;

    [Header("Game Levels")]
    public Level_Data[] Levels;

    [Header("Debug Values")]    

    [Range(1, 10)]
    public int StartLevel = 1;

    public int Current;                 
    private bool isTimerEnabled;        
    private GameObject player;

    public bl_MiniMap MiniMap;

    public float LevelTime;
    public int Objectives;

    public GameObject RockEffects;
    public GameObject SmashEffect;
    public GameObject ThunderClap;
    public GameObject HeavyPunch;
    public GameObject TransformEffect;

    public Text LeaderBoardScore;

    public GameObject MinimapCanvasObj;
    public GameObject []ToHideObj;
    public GameObject[] ToHideImageObj;

    public bool GameFinished;

    private AudioSource[] allAudioSource;


    void Awake()
    {
        // GM's CurrentLevel is kept only when SessionStatus is 1, which NextLevel sets before
        // reloading. Any other value resets the level to the inspector's StartLevel.
        if (GM.Instance.SessionStatus != 1)
        {
            GM.Instance.CurrentLevel = StartLevel;
        }

        Current = GM.Instance.CurrentLevel;
    }

    // Use this for initialization
    void Start () {

        // The "Loose" status is cleared here, because GameTimer and OnLevelCheck both test for it
        // and would otherwise act on it at once.
        GM.Instance.GameStatus = null;

        // Current is 1-based, so Level 3 reads Levels[2]. A Current of 0 or above Levels.Length
        // throws here.
        if (Levels[Current - 1].isTimeBased == true)
        {
            isTimerEnabled = true;
            Game_Elements.Timer.SetActive(true);
        }
        else
        {
            isTimerEnabled = false;
            Game_Elements.Timer.SetActive(false);
        }

		GM.Instance.isPlayerDead = false;

        SpawnPlayer();
        ActivateLevel();

        // ShowInstruction, called right after, sets timeScale back to 0 until the panel is hidden.
        Time.timeScale = 1;

        ShowInstruction();

        if (isTimerEnabled == true)
        {
            // GameTimer then runs every second until OnLevelStatus calls CancelInvoke.
            InvokeRepeating("GameTimer", 0, 1);
        }

        ConsoliAds.Instance.HideBanner();
        ConsoliAds.Instance.HideNativeAd();

        ConsoliAds.Instance.LogScreen("Current Level" + Current.ToString());
    }
	
	void Update () {

        if (Application.platform == RuntimePlatform.Android)
        {
            // GetKey fires every frame the key is held, so the exit dialog keeps being reactivated
            // while the key is down.
            if (Input.GetKey(KeyCode.Escape))
            {
                Game_Elements.GameExit.SetActive(true);
            }
        }

        // Health at or below zero but above -2000 means a death not yet handled. Setting it to -3000
        // makes this branch run only once.
        if (PlayerMain.GetComponent<vThirdPersonController>().currentHealth <= 0 && SingletonPattern<LevelManager>.Instance.PlayerMain.GetComponent<vThirdPersonController>().currentHealth > -2000)
        {
            print("Dead from Level manager");

            PlayerMain.GetComponent<vThirdPersonController>().currentHealth = -3000;

            GM.Instance.GameStatus = "Loose";
            OnLevelCheck();
        }
    }

    void SpawnPlayer()           // Places the player at the level's spawn point

    {
		if(usingBusSelection){
			
			MiniMap.m_Target = PlayerMain;
			// Vehicles are children of PlayerMain numbered from 1, so a vehcileNumber of 2 enables
			// child index 1.
			PlayerMain.transform.GetChild (BusSelection.vehcileNumber-1).gameObject.SetActive (true);
			PlayerMain.transform.position = Levels[Current-1].SpawnPoint.position;
			PlayerMain.transform.rotation = Levels[Current-1].SpawnPoint.rotation;
		
		}else{
			
			PlayerMain.SetActive (true);
			// Any exception from assigning the minimap target is ignored so that spawning
			// continues.
			try
			{
				MiniMap.m_Target = PlayerMain;
			}
			catch(System.Exception e)
			{
				
			}
			PlayerMain.transform.position = Levels[Current-1].SpawnPoint.position;
			PlayerMain.transform.rotation = Levels[Current-1].SpawnPoint.rotation;

		}
       
    }

	public void ObjectiveMinus()
	{
		// Reaching 0 or below starts the win flow.
		Objectives--;
		OnLevelCheck ();
		print("Objectives Left = "+Objectives);
	}

	public void ForceUp()
	{
	}

    private void ActivateLevel()
    {   // Activate the level as defined in the inspector

        GameFinished = false;

        Levels[Current - 1].LevelObject.SetActive(true);            // Activate the level structure in the scene

        // Set target and objectives Here

        Objectives = Levels[Current - 1].Objective;
        
            LevelTime = Levels[Current - 1].LevelTime;

    }

    public void ShowInstruction()               // Shows start of level instructions and pause the game
    {
        GameFinished = false;
        // Every level starts with the hand sword hidden. On level 1 the draw button and back sword
        // also stay hidden until SpotDetect reveals them.
        AllRef.PlayerSwordObj.SetActive(false);
        if (Current == 1)
        {
            AllRef.DrawSwordBtn.SetActive(false);
            AllRef.PlayerBackSwordObj.SetActive(false);
            AllRef.JumpBtn.SetActive(false);
        }

        // Pausing audio and setting timeScale to 0 freezes gameplay and any WaitForSeconds
        // coroutine until HideInstruction runs.
        AudioListener.pause = true;
        Game_Elements.InstructionText.text = Levels[Current - 1].Instruction;
        Game_Elements.Instruction_Panel.SetActive(true);
        Time.timeScale = 0;
    }

    public void HideInstruction()               // HIdes the instrcution UI panel
    {
        AudioListener.pause = false;

        Time.timeScale = 1;
        Game_Elements.Instruction_Panel.SetActive(false);
        // SpotDetect sets GameFinished when it shows its message on this panel, so closing that
        // message completes the level by zeroing Objectives.
        if (GameFinished)
        {
            Objectives = 0;
            OnLevelCheck();
        }
    }

    void GameTimer()                            // A simple timer function, decreases by second
    {
        
            // The count only goes down while the level is neither lost nor won.
            if (LevelTime >= 0 && GM.Instance.GameStatus != "Loose" && (Objectives > 0))
            {
                LevelTime--;
            }

        // Display the time left as MM:SS format on UI Timer
        int minutes = (int)LevelTime/60;
        int seconds = (int)LevelTime % 60;
        Game_Elements.Timer_txt.text = string.Format("{0:00}:{1:00}", minutes, seconds);

            // The last 15 s show in red with the countdown sound. The tick that takes LevelTime
            // from 1 to 0 falls to the else branch and loses the level if objectives remain.
            if (LevelTime <= 15 && LevelTime > 0)
            {
                Game_Elements.Timer_txt.GetComponent<Text>().color = Color.red;
                SFX_Elements.CoundDownSFX.SetActive(true);
            }

            else if (LevelTime == 0 && GM.Instance.GameStatus != "Loose" && (Objectives > 0))
            {
                GM.Instance.GameStatus = "Loose";
                SFX_Elements.CoundDownSFX.SetActive(false);
                OnLevelCheck();
        }
        

    }

    // On Level/Mission Status

    public void OnLevelCheck ()
	{
        // Once a result is on its way, later checks change nothing.
        if (isLevelResultStarted) return;
        // Win is tested first, so when the objectives are done and the status is also "Loose", the
        // level counts as won.
        if (Objectives <=0) {
            SFX_Elements.Background_SFX.SetActive(false);
            // StopAllSounds leaves only the FX source enabled, so the result sound can still be
            // played on it.
            StopAllSounds();

            SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelCompleteSFX);
            StartCoroutine(OnLevelStatus(false));
        }
		else if (GM.Instance.GameStatus == "Loose") {
            SFX_Elements.Background_SFX.SetActive(false);
            StopAllSounds();
            
            SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelFailedSFX);
            StartCoroutine(OnLevelStatus(true));
        }

		print("MY Objectives Left = "+Objectives);
    }

    public void GameLose()
    {
        GM.Instance.GameStatus = "Loose";
        OnLevelCheck();
    }

    bool isLevelResultStarted;
    IEnumerator OnLevelStatus(bool isLevelFailed)                   // Displayes the result of the level
    {
        // The flag is set before the wait, so any OnLevelCheck during the 2 s returns early and
        // only one result panel and ad appear.
        isLevelResultStarted = true;
		yield return new WaitForSeconds (2);


        // CancelInvoke stops GameTimer together with any other Invoke on this component.
        CancelInvoke();
        SFX_Elements.CoundDownSFX.SetActive(false);


        if (isLevelFailed)
        {
            Game_Elements.LevelFailed.SetActive(true);
                    ShowAds(3);
        }
        else
        {
            UpdateLevel();
            // The integer Random.Range adds 900 to 999 points.
            Preferences.Instance.Score += Random.Range(900, 1000);
            LeaderBoardScore.text = Preferences.Instance.Score.ToString();   
			OnAddScoreToLeaderBorad();
            // Only the last entry of Levels shows the final panel instead of the normal one.
            if (Current == Levels.Length)
            {
                Game_Elements.FinalComplete.SetActive(true);
            }
            else
            {
                Game_Elements.LevelComplete.SetActive(true);
            }

            ShowAds(4);

        }

        // The game is frozen behind the result panel. Start sets timeScale back to 1 once a scene
        // reloads.
        Time.timeScale = 0;
    }

    private void UpdateLevel()
    {   // Unlock next level if current is passed

        // A level is unlocked only when the player beats the highest unlocked level and it is not
        // the last. For example, with 3 of 10 unlocked, beating level 3 unlocks 4, while replaying
        // level 2 changes nothing.
        if (Current == Preferences.Instance.Level && Current < Levels.Length)
        {
            Preferences.Instance.Level++;
        }
    }

    private void ShowAds(int sequence)
    {
        // Interstitials show only when RemoveAds is 0. The sequence passed is 2 on pause, 3 on a
        // loss and 4 on a win.
        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(sequence);
        }
    }

    // Pause & Un-pause Game 

    public void PauseGame()
    {
        // The minimap's parent object is hidden while paused, and ResumeGame shows it again.
        MiniMap.transform.parent.gameObject.SetActive(false);
        ShowAds(2);
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

    public void ResumeGame()
    {
        MiniMap.transform.parent.gameObject.SetActive(true);
        Time.timeScale = 1;
        AudioListener.pause = false;
    }


    // Reload & Run the next level 

    public void RetryLevel()
    {      
        
		GM.Instance.isPlayerDead = false;
        Game_Elements.LoadingScreen.SetActive(true);
        GameFinished = false;
        // The same scene reloads, and its Awake keeps the level only if SessionStatus is still 1.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void NextLevel()
    {
        GameFinished = false;
        // Nothing happens on the last level. Otherwise SessionStatus 1 makes the reloaded scene's
        // Awake keep the incremented level.
        if (Current != Levels.Length)
        {
            GM.Instance.CurrentLevel += 1;
            GM.Instance.SessionStatus = 1;
            Game_Elements.LoadingScreen.SetActive(true);
            Application.LoadLevel(Application.loadedLevel);
            Destroy(PlayerMain);
        }
    }

    public void MainMenu()
    {
        Game_Elements.LoadingScreen.SetActive(true);
        Destroy(PlayerMain);
        // Loads the scene at build index 1.
        Application.LoadLevel(1);
    }

    void StopAllSounds()
    {
        
        allAudioSource = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        for (int i = 0; i < allAudioSource.Length; i++)
        {
            allAudioSource[i].enabled = false;
        }
        // The FX source is re-enabled after the loop because the loop disabled it along with the
        // rest.
        SFX_Elements.FXAudioSource.enabled = true;
    }

    public void OnShowLeaderBoard()
    {
        // check For Internet Connection First

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(GM.Instance.leaderBoardID);
        }
    }

    public void OnAddScoreToLeaderBorad()
    {
        // The score is reported only with a network connection and a signed-in user, and only a
        // failed report is logged.
        if (Application.internetReachability != NetworkReachability.NotReachable && Social.localUser.authenticated)
        {
            Social.ReportScore(Preferences.Instance.Score, GM.Instance.leaderBoardID, success =>
            {
                if (success)
                {
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }


  



	/// <summary>
	/// Turns the player to face the nearest "Enemy" within 50 units.
	/// </summary>
	public void GetEnemy(){
        GameObject[] enemies;
        enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		Transform bestTarget = null;
		float closestDistance = Mathf.Infinity;
		for(int i = 0; i < enemies.Length; i++)
		{
			float distanceToTarget =Vector3.Distance( AllRef.levelmanager.PlayerMain.transform.position , enemies[i].transform.position);
			// The closest enemy strictly under 50 units is chosen. With none in range, bestTarget
			// stays null and the rotation is left unchanged.
			if(distanceToTarget < closestDistance && distanceToTarget < 50)
			{
				closestDistance = distanceToTarget;
				bestTarget = enemies[i].transform;



			}
		}

		if (bestTarget) 
		{
			Vector3 moveDirection = (bestTarget.position - AllRef.levelmanager.PlayerMain.transform.position);

			// Zeroing y keeps the turn to a yaw, so the player does not tilt toward enemies above
			// or below.
			moveDirection.y = 0;
			Quaternion rotation = Quaternion.LookRotation(moveDirection);
			AllRef.levelmanager.PlayerMain.transform.rotation = rotation;
		}
	}

	public void DisableJoystick(float Fortime){
		InvectorJoystick.AllowJoyStickInput = false;
		AllRef.JoystickObj.GetComponent<Image> ().raycastTarget = false;

		// The coroutine reads this duration before its first yield, so a later call does not
		// change a wait already running. For example, with blocks of 2 s and then 1 s, the 1 s
		// block ends with the count at 1, and input returns only when the 2 s block ends.
		JoystickDisableTime = Fortime;
		JoystickBlocks++;
		StartCoroutine (IDisableJoystick ());
		}


	float JoystickDisableTime=1;
	// Blocks still running; only the last one to end gives input back.
	int JoystickBlocks;
	IEnumerator IDisableJoystick(){
		yield return new WaitForSeconds (JoystickDisableTime);
		if (--JoystickBlocks > 0) yield break;
		AllRef.JoystickObj.GetComponent<Image> ().raycastTarget = true;
		InvectorJoystick.AllowJoyStickInput = true;
	}

	public void buttonPressed(){
		
		StartCoroutine (ResetButtonPressed ());
	}

	IEnumerator ResetButtonPressed(){

		// ButtonsInner is shown for 1.5 s. A second press within that time is hidden early when
		// the first coroutine ends.
		foreach (GameObject g in AllRef.ButtonsInner) {
			g.SetActive (true);

		}
		yield return new WaitForSeconds (1.5f);

		foreach (GameObject g in AllRef.ButtonsInner) {
			g.SetActive (false);

		}
	}

	public void Kick(){
		AllRef.KickEffect.SetActive (true);
		PlayerMain.GetComponent<Animator> ().SetTrigger ("Kick");

		StartCoroutine (kickEnable ());
	}

	IEnumerator kickEnable(){
		AllRef.Player_Hit_3_KICK.Play ();
		// The foot hit boxes stay active for one second after the kick.
		foreach (GameObject g in AllRef.PlayerFootHitBox) {
			g.GetComponent<BoxCollider> ().enabled = true;

		}
		yield return new WaitForSeconds (1f);
		foreach (GameObject g in AllRef.PlayerFootHitBox) {
			g.GetComponent<BoxCollider> ().enabled = false;

		}
		AllRef.KickEffect.SetActive (false);
	}

	public void Punch(){

		PlayerMain.GetComponent<Animator> ().SetTrigger ("StoneAttack");

		StartCoroutine (punchEnable ());



	}

	IEnumerator punchEnable(){
		// The punch button stays locked for the whole 6.1 s sequence.
		AllRef.PunchBtn.GetComponent<Button> ().interactable = false;
		yield return new WaitForSeconds (1f);
		AllRef.StoneEffect.transform.position = AllRef.StoneEffectPos.transform.position;
		AllRef.StoneEffect.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		// The player's SphereCollider is on for 0.1 s. PatrolEnemyController kills any enemy whose
		// trigger the Player-tagged object enters while this collider is enabled.
		PlayerMain.GetComponent<SphereCollider>().enabled=true;
		yield return new WaitForSeconds (0.1f);
		PlayerMain.GetComponent<SphereCollider>().enabled=false;
		yield return new WaitForSeconds (4f);
		AllRef.StoneEffect.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		AllRef.PunchBtn.GetComponent<Button> ().interactable = true;
	}

	public void DrawSword() {

		AllRef.SwordComboBtn1.GetComponent<Image>().sprite =AllRef.SwordComboSprite1;
		AllRef.SwordComboBtn2.GetComponent<Image>().sprite =AllRef.SwordComboSprite2;
		// The sword moves from back to hand 0.2 s after the draw trigger.
		StartCoroutine (DrawSwordWait ());
		PlayerMain.GetComponent<Animator> ().SetTrigger ("DrawSword");
		AllRef.DrawSwordBtn.SetActive (false);
		AllRef.DrawSwordBackBtn.SetActive (true);
		AllRef.SwordComboBtn2.SetActive (true);

	}
	IEnumerator DrawSwordWait(){
		yield return new WaitForSeconds (0.2f);
		AllRef.PlayerBackSwordObj.SetActive (false);
		AllRef.PlayerSwordObj.SetActive (true);
	}

	public void SwordbackToHolster() {
		PlayerMain.GetComponent<Animator> ().SetTrigger ("DrawSwordBack");
		AllRef.DrawSwordBtn.SetActive (true);
		AllRef.DrawSwordBackBtn.SetActive (false);

		AllRef.SwordComboBtn1.GetComponent<Image>().sprite =AllRef.FightingHandSprite;
		AllRef.SwordComboBtn2.GetComponent<Image>().sprite =AllRef.StompGroundSprite;


		// The sword returns from hand to back 0.5 s after the holster trigger, reversing
		// DrawSword.
		StartCoroutine (SwordbackToHolsterWait ());
	}

	IEnumerator SwordbackToHolsterWait(){
		yield return new WaitForSeconds (0.5f);

		AllRef.PlayerBackSwordObj.SetActive (true);
		AllRef.PlayerSwordObj.SetActive (false);
	} 


	}
