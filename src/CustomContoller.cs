/*
 * Runs one gameplay or tutorial round. Awake and Start set up the UI, then each Update refills the
 * breath bar, moves the tutorial on or refreshes the mission counter, counts the clock down and
 * checks the goals. The mission goals come from LevelManager.Instance.currentLevel, and shared
 * flags such as tutorialStep, Bullets, isHeadShot, isSlow and isGamePaused live on the GameManager
 * singleton. Escapes and score changes arrive through static events that Start subscribes to and
 * OnDestroy removes. Win and Lose both end in the pauseGame coroutine, which shows a dialog, shows
 * an interstitial and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections;
using SWS;

public class CustomContoller : MonoBehaviour
{
    /// <summary>
    /// Set by Timer when the clock runs out. From then on Update stops decrementing timer, but
    /// Timer still re-enters its end branch every frame, and the Win and Lose guards absorb those
    /// repeat calls.
    /// </summary>
    public bool isFinishedLevel;
    public Text timeText;
    /// <summary>
    /// These are scratch values that Timer rebuilds every frame to format the clock text.
    /// </summary>
    private int min;
    private int sec;
    private string minsString;
    private string secString;

    public Text missionText;
    public Image mScoreImage;
    public Image mKillImage;
    public Image mEscapedImage;

    [Space(20f)]
    public Image winDialog;
    public Image loseDialog;
    public Image pauseDialog;


    [Space(20f)]
    public Text Bullets;

    public Text AcheivementText;

    bool isAcheivement;

    [Space(20f)]
    public GameObject dummyTargetParent;
    public GameObject SpawnerParent;

    
    [Space(20f)]
    public GameObject progressbarFront;

    [Space(20f)]
    public GameObject[] tutorialImage;

    public GameObject cameraMain;
    public GameObject transparent;
    public GameObject shootButton;
    public GameObject bulletText;
    public GameObject tutorialPlay;
    public GameObject tutorialSkip;
    public GameObject dialog;
    public GameObject pauseButton;
    public GameObject timerText;
    /// <summary>
    /// Only the y components are used, and they hold the quaternion y of the camera rotation, not
    /// an Euler angle.
    /// </summary>
    Vector3 cameraMainInitialRotation;
    Vector3 cameraMainFinalRotation;
    public AudioSource announcement;
    public AudioSource holdBreath;
    public AudioSource siran;

    /// <summary>
    /// This is the bullet count taken when tutorial step 1 completes. A lower
    /// GameManager.Instance.Bullets later on means the player has fired.
    /// </summary>
    int tutorialBullets;
    /// <summary>
    /// These flags limit the one-time setup of tutorial steps 3, 4 and 5 to the first frame of each
    /// step.
    /// </summary>
    bool isMission3;
    bool isMission4;
    bool isMission5;
    /// <summary>
    /// isStartFill means the bar is refilling in Update. filled means the bar is full and the
    /// breath hold can be used again, and Start sets it true so the first tap works.
    /// </summary>
    bool isStartFill;
    bool filled;


    // For Logic
    private float timer = 900;
    /// <summary>
    /// The Inspector value seeds the clock, for example 70 seconds in tutorials. After that, Update
    /// writes the remaining whole seconds back each frame, truncated from timer.
    /// </summary>
    public int TotalSeconds = 70;

    [HideInInspector]
    public int escape;
    [HideInInspector]
    public int died;
    private AS_ActionCamera actioncam;

    // for TO BALLANCE DIALOG PAUSS
    bool winCheck;
    bool loseCheck;

    /// <summary>
    /// This is added to the fill amount once per frame, not per second. At 0.002 the bar needs 450
    /// frames to go from 0 to 0.9, which is about 7.5 seconds at 60 fps.
    /// </summary>
    public float progresFillAmount = 0.002f;

    void Awake()
    {
        // Ensures the round starts at normal speed, whatever time scale the previous scene left.
        Time.timeScale = 1;
        AcheivementText.gameObject.SetActive(false);

        if (GameObject.Find("MainMusic"))
        {
            Destroy(GameObject.Find("MainMusic"));
        }

        for (int i = 0; i < tutorialImage.Length; i++)
        {
            tutorialImage[i].SetActive(false);
        }

        // TUTORIAL DEACTIVATE
        if (GameManager.Instance.isToturial)
        {
            Destroy(GameObject.Find("Sounds"));
            // The tutorial hides the HUD and the spawners, and Update brings them back step by
            // step. Only the skip button stays visible, and the step counter restarts at 0.
            GameManager.Instance.tutorialStep = 0;
            bulletText.SetActive(false);
            dialog.SetActive(false);
            pauseButton.SetActive(false);
            timerText.SetActive(false);
            tutorialPlay.SetActive(false);
            shootButton.SetActive(false);
            SpawnerParent.SetActive(false);
            tutorialSkip.SetActive(true);
            
        }
        else
        {
            // A normal round hides the dummy targets and the tutorial buttons, plays the
            // announcement and starts the siren 5 seconds later.
            tutorialPlay.SetActive(false);
            dummyTargetParent.SetActive(false);
            tutorialSkip.SetActive(false);
            
            announcement.Play();
            StartCoroutine(playSiran());
        }

    }

    IEnumerator playSiran()
    {
        // WaitForSeconds counts scaled time, so a pause or slow motion stretches this delay.
        yield return new WaitForSeconds(5);
        siran.Play();
    }

    // Use this for initialization
    void Start()
    {
        GameManager.Instance.RequestInterstitial();

        if (GameManager.Instance.isToturial)
        {

            StartCoroutine(showTutorial());


        }

        winDialog.gameObject.SetActive(false);
        loseDialog.gameObject.SetActive(false);
        pauseDialog.gameObject.SetActive(false);

        GameManager.Instance.isSlow = false;
        GameManager.Instance.isGamePaused = false;

        mKillImage.enabled = false;
        mScoreImage.enabled = false;
        mEscapedImage.enabled = false;

        // KillMen is static, so it must be zeroed here or the kills from the previous round would
        // carry over.
        DamageManager.KillMen = 0;

        filled = true;

        timer = TotalSeconds;

		// Each enabled goal shows its own mission icon, so several icons can be visible at once.
		if (!GameManager.Instance.isToturial) {
			
			if (LevelManager.Instance.currentLevel.isEnableTime) {

				if (GameManager.Instance.isLog) {
					Debug.Log ("Time is: " + LevelManager.Instance.currentLevel.Time);
				}

				timer = LevelManager.Instance.currentLevel.Time;
			}

			if (LevelManager.Instance.currentLevel.isEnableKilled) {
				if (GameManager.Instance.isLog) {
					Debug.Log ("Killed is: " + LevelManager.Instance.currentLevel.Killed);
				}
				mKillImage.enabled = true;
			}

			if (LevelManager.Instance.currentLevel.isEnableScore) {
				if (GameManager.Instance.isLog) {
					Debug.Log ("Score is: " + LevelManager.Instance.currentLevel.Score);
				}
				mScoreImage.enabled = true;
			}

			if (LevelManager.Instance.currentLevel.isEnableEscaped) {
				if (GameManager.Instance.isLog) {
					Debug.Log ("Escaped is: " + LevelManager.Instance.currentLevel.Escaped);
				}
				mEscapedImage.enabled = true;
			}
		}

        // GetInt returns 0 when nothing has been saved, so the first play stores level 1 and
        // unlocks it.
        int currenLevel = PlayerPrefs.GetInt("currentLevel");
        if (currenLevel == 0)
        {
            currenLevel++;
            PlayerPrefsX.SetBool("unlockLevel_" + currenLevel, true);
            PlayerPrefs.SetInt("currentLevel", currenLevel);
            if (GameManager.Instance.isLog)
            {
                Debug.Log("currentLevl3: " + currenLevel);                
            }
        }
        // Both events are static. OnDestroy removes these handlers so that a reloaded scene does
        // not leave the destroyed controller subscribed and still being called.
        splineMove.onEndDelegate += onEscaped;
        ScoreManager.onScoreUpdate += onScoreUpdate;
    }

    void OnDestroy()
    {
        splineMove.onEndDelegate -= onEscaped;
        ScoreManager.onScoreUpdate -= onScoreUpdate;
    }

    /// <summary>
    /// After 1 second this queues image 0, which appears 3 seconds later. It then records the
    /// camera y baseline and sets the step to 1, so Update starts watching for the turn.
    /// </summary>
    IEnumerator showTutorial()
    {
        yield return new WaitForSeconds(1);
        StartCoroutine(showTutorailAction(GameManager.Instance.tutorialStep));
        cameraMainInitialRotation.y = cameraMain.transform.rotation.y;
        GameManager.Instance.tutorialStep = GameManager.Instance.tutorialStep + 1;
    }

    /// <summary>
    /// Every tutorial image appears 3 seconds, in scaled time, after it is requested.
    /// </summary>
    IEnumerator showTutorailAction(int tutorialNo)
    {
        yield return new WaitForSeconds(3);
        tutorialImage[tutorialNo].SetActive(true);
    }

    /// <summary>
    /// The breath-hold button works only when the bar is full. It empties the bar, starts the
    /// refill in Update and drops time to a quarter speed until slowGame restores it.
    /// </summary>
    public void onClickProgressBar()
    {

        if (filled == true)
        {
            holdBreath.Play();
            filled = false;
            progressbarFront.GetComponent<Image>().fillAmount = 0;
            isStartFill = true;
            StartCoroutine(slowGame());


            GameManager.Instance.isSlow = true;
            Time.timeScale = 0.25f;
        }
    }

    IEnumerator slowGame()
    {
        // At a timeScale of 0.25 this scaled 1.5 second wait lasts about 6 real seconds.
        yield return new WaitForSeconds(1.5f);

        Time.timeScale = 1;
        GameManager.Instance.isSlow = false;

        holdBreath.Stop();

    }
    void Update()
    {
        
        if (isStartFill)
        {
            // The last increment lands just below or at 0.9. On the next frame the bar snaps to
            // full and the button becomes usable again.
            if (progressbarFront.GetComponent<Image>().fillAmount < 0.9)
            {
                progressbarFront.GetComponent<Image>().fillAmount = progressbarFront.GetComponent<Image>().fillAmount + progresFillAmount;
            } else {
                progressbarFront.GetComponent<Image>().fillAmount = 1;
                isStartFill = false;
                filled = true;
            }

        }

        if (!GameManager.Instance.isToturial)
        {
            // Update polls the kill goal every frame, because this class receives no event for
            // kills.
            onDied();
			// When several goals are enabled, each assignment overwrites the one before. The
			// escaped text therefore beats the killed text, which beats the score text.
			if (LevelManager.Instance.currentLevel.isEnableScore) {
				missionText.text = string.Empty + ScoreManager.Score + "/" + LevelManager.Instance.currentLevel.Score;
			}
			if (LevelManager.Instance.currentLevel.isEnableKilled) {
				missionText.text = string.Empty + DamageManager.KillMen + "/" + LevelManager.Instance.currentLevel.Killed;
			}

			if (LevelManager.Instance.currentLevel.isEnableEscaped) {
				missionText.text = string.Empty + escape + "/" + LevelManager.Instance.currentLevel.Escaped;
			}

        } else {

			// Step 1 ends once image 0 is up and the absolute quaternion y of the camera exceeds
			// the baseline by more than 0.25. The current bullet count is kept so the first shot
			// can be detected at step 4.
			if (GameManager.Instance.isToturial && GameManager.Instance.tutorialStep == 1)
			{
				cameraMainFinalRotation.y = cameraMain.transform.rotation.y; 
				if (cameraMain.transform.rotation.y < 0)
				{
					cameraMainFinalRotation.y = cameraMain.transform.rotation.y * -1;
				}
				 
				if (cameraMainInitialRotation.y+0.25f < cameraMainFinalRotation.y && tutorialImage[GameManager.Instance.tutorialStep - 1].activeSelf)
				{
					tutorialImage[GameManager.Instance.tutorialStep - 1].SetActive(false);
					StartCoroutine(showTutorailAction(GameManager.Instance.tutorialStep));
					GameManager.Instance.tutorialStep = 2;

					tutorialBullets = GameManager.Instance.Bullets;
				}

			} else if (GameManager.Instance.isToturial && GameManager.Instance.tutorialStep == 3) {

				// Step 3 hides image 1 and queues image 2.
				if (!isMission3)
				{
					isMission3 = true;
					tutorialImage[GameManager.Instance.tutorialStep - 2].SetActive(false);
					StartCoroutine(showTutorailAction(GameManager.Instance.tutorialStep-1));
					
				}
				

			} else if (GameManager.Instance.isToturial && GameManager.Instance.tutorialStep == 4) {
			
				// Step 4 reveals the shoot button and the bullet count and swaps image 2 for image
				// 3. The bullet comparison below then runs every frame.
				if (!isMission4)
				{
					isMission4 = true;
					shootButton.SetActive(true);
					bulletText.SetActive(true);
					tutorialImage[2].SetActive(false);
					StartCoroutine(showTutorailAction(GameManager.Instance.tutorialStep-1));
				}

				// A count below the one recorded at step 1 means a shot was fired. This brings
				// back the normal HUD and the play button, queues image 4 and moves to step 5.
				if (tutorialBullets > GameManager.Instance.Bullets)
				{
					tutorialImage[GameManager.Instance.tutorialStep - 1].SetActive(false);
					StartCoroutine(showTutorailAction(GameManager.Instance.tutorialStep));
					tutorialImage[2].SetActive(false);
					dialog.SetActive(true);
					pauseButton.SetActive(true);
					timerText.SetActive(true);
					tutorialSkip.SetActive(false);
					tutorialPlay.SetActive(true);
					GameManager.Instance.tutorialStep = 5;
				}

			} else if (GameManager.Instance.isToturial && GameManager.Instance.tutorialStep == 5)
			{
				// Step 5 queues image 4 again. hideMissionState then raises the step to 6, so this
				// branch does not repeat.
				if (!isMission5)
				{
					tutorialImage[2].SetActive(false);
					StartCoroutine(showTutorailAction(4));
					isMission5 = true;
					StartCoroutine(hideMissionState());
				}

			}

		}

		// The bullet text refreshes every frame in both modes.
		checkBullets ();

        if (!isFinishedLevel)
        {

            timer -= Time.deltaTime;
            TotalSeconds = (int)timer;
        }
        Timer();


        // GetKey is true on every frame while the key is held, so gamePause repeats, but each call
        // leaves the same paused state.
        if (Input.GetKey(KeyCode.Escape))
        {
            gamePause();
        }

        checkHeadShot();
    }
    void checkHeadShot()
    {
        // This consumes the GameManager headshot flag. While the text is shown, isAcheivement
        // blocks a second trigger, and hideHeadShot clears the flag again, so headshots during
        // that 0.5 seconds are dropped.
        if (GameManager.Instance.isHeadShot && !isAcheivement)
        {
            GameManager.Instance.isHeadShot = false;
            isAcheivement = true;
            AcheivementText.gameObject.SetActive(true);
            StartCoroutine(hideHeadShot());
        }
    }
    IEnumerator hideHeadShot()
    {
        yield return new WaitForSeconds(0.5f);
        AcheivementText.gameObject.SetActive(false);
        isAcheivement = false;
        GameManager.Instance.isHeadShot = false;
    }

    IEnumerator hideMissionState()
    {
        // The step is raised before the wait. After 7 seconds, index tutorialStep - 2 points to
        // image 4 as long as the step is still 6.
        GameManager.Instance.tutorialStep++;
        yield return new WaitForSeconds(7);
        tutorialImage[GameManager.Instance.tutorialStep - 2].SetActive(false);

    }
    void checkBullets()
    {
        Bullets.text = string.Empty + GameManager.Instance.Bullets;

    }
    /// <summary>
    /// Runs on splineMove.onEndDelegate each time a path ends. Every call counts, but a loss
    /// happens only when the escaped goal is enabled and the count reaches it; for example, with
    /// Escaped 3 the third call loses.
    /// </summary>
    void onEscaped()
    {
        escape++;
        if (LevelManager.Instance.currentLevel.isEnableEscaped)
        {

            if (escape >= LevelManager.Instance.currentLevel.Escaped)
            {
                Lose();
            }
        }
    }

    /// <summary>
    /// This wins as soon as kills reach Killed. Because Update calls it every frame, the guard in
    /// Win absorbs the repeats.
    /// </summary>
    void onDied()
    {
        if (LevelManager.Instance.currentLevel.isEnableKilled)
        {
            if (DamageManager.KillMen >= LevelManager.Instance.currentLevel.Killed)
            {
                Win();
            }
        }
    }

    /// <summary>
    /// Driven by ScoreManager.onScoreUpdate. In the tutorial it only logs.
    /// </summary>
    public void onScoreUpdate()
    {
        if (GameManager.Instance.isLog)
        {
            Debug.Log("Score: " + ScoreManager.Score);                
        }
			if (!GameManager.Instance.isToturial && LevelManager.Instance.currentLevel.isEnableScore) { // WE ONLY WANT TO EXECUTE THIS WHEN IS NOT A TUTORIAL

            if (ScoreManager.Score >= LevelManager.Instance.currentLevel.Score)
            {
                Win();
            }

        }
    }


    /// <summary>
    /// The clock text uses whole seconds. For example, a timer of 75.6 gives min 1 and sec 15,
    /// which is shown as "01 : 15".
    /// </summary>
    void Timer()
    {


        if (timer > 0f)
        {
            min = (int)timer / 60;
            sec = (int)timer % 60;
            minsString = string.Empty + min;
            secString = string.Empty + sec;
            if (sec < 10)
            {
                secString = "0" + secString;
            }
            if (min < 10)
            {
                minsString = "0" + minsString;
            }
            timeText.text = minsString + " : " + secString;
        }
        else
        {
            isFinishedLevel = true;

            // When time runs out on a timed level, an escaped goal counts as survived and wins. A
            // score goal wins only if the score is reached, and any other case loses. Without a
            // time limit, nothing is decided here.
            if (LevelManager.Instance.currentLevel.isEnableTime)
            {
                if (!LevelManager.Instance.currentLevel.isEnableEscaped)
                {

                    if (LevelManager.Instance.currentLevel.isEnableScore)
                    {
                        if (ScoreManager.Score >= LevelManager.Instance.currentLevel.Score)
                        {
                            Win();
                        }
                        else {
                            Lose();
                        }
                    }
                    else {
                        Lose();
                    }
                } else {
                    Win();
                }
            }

        }
    }


    void Win()
    {
        // Win can be reached every frame from onDied and Timer. The guard makes the unlock and the
        // dialog happen once, and not after a loss.
        if (!winCheck && !loseCheck)
        {
            winCheck = true;
            

            // Advances the stored level by one and unlocks it, so a stored 3 becomes 4 and sets
            // unlockLevel_4. It uses the stored value, not the level that was played.
            int currenLevel = PlayerPrefs.GetInt("currentLevel");
            currenLevel++;
            PlayerPrefsX.SetBool("unlockLevel_" + currenLevel, true);
            PlayerPrefs.SetInt("currentLevel", currenLevel);

            if (GameManager.Instance.isLog)
            {
                Debug.Log("currentLevl3: " + currenLevel);
            }
            StartCoroutine(pauseGame(1));
        }
    }

    void Lose()
    {
        // Guarded for the same reason as Win: the loss checks can fire repeatedly, even after a win.
        if (!loseCheck && !winCheck)
        {
            loseCheck = true;
            StartCoroutine(pauseGame(0));

        }
    }

    void pausedGame(int isWin) {
        if (isWin == 1)
        {
            winDialog.gameObject.SetActive(true);
        } else if (isWin == 0)
        {
            loseDialog.gameObject.SetActive(true);
        }
        Time.timeScale = 0;
    }
    IEnumerator pauseGame(int isWin)
    {
        // The audio stops at once. The dialog appears 0.5 seconds later, the interstitial 0.2
        // seconds after that, and then time freezes. isWin is 1 for a win and 0 for a loss, and
        // both delays count scaled time.
        announcement.Stop();
        holdBreath.Stop();
        siran.Stop();

        yield return new WaitForSeconds(0.5f);
        if (isWin == 1)
        {
            winDialog.gameObject.SetActive(true);
        } else if (isWin == 0)
        {
            loseDialog.gameObject.SetActive(true);
        }
        GameManager.Instance.isGamePaused = true;
        yield return new WaitForSeconds(0.2f);
        GameManager.Instance.ShowInterstitial();
        Time.timeScale = 0;
    }

    public void gamePause()
    {
        // Stops only the sounds that are playing, then shows the pause dialog and freezes time.
        if (announcement.isPlaying) {
            announcement.Stop();
        }

        if (holdBreath.isPlaying) {
            holdBreath.Stop();
        }

        if (siran.isPlaying) {
            siran.Stop();
        }
            
        pauseDialog.gameObject.SetActive(true);
        GameManager.Instance.isGamePaused = true;
        Time.timeScale = 0;
    }

    public void gameResume()
    {
        // Resume restarts only the siren, so the announcement and the breath sound stay stopped.
        Time.timeScale = 1;
        siran.Play();
        GameManager.Instance.isGamePaused = false;
        pauseDialog.gameObject.SetActive(false);
    }

    public void moveToSelection()
    {
        // Every scene change resets timeScale first, because the pause and end dialogs leave it at
        // 0.
        Time.timeScale = 1;
        SceneManager.LoadScene("SelectionScene");
    }

    public void moveToHome()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }

    public void moveToNextLevel()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("SelectionScene");
    }

    public void moveToSelectionTutorial()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("SelectionScene");
    }

    void angleYPlayer(float y)
    {
        GameObject player = GameObject.FindWithTag("Player");
        player.transform.rotation = Quaternion.Euler(player.transform.rotation.x, y, player.transform.rotation.z);

    }

}
