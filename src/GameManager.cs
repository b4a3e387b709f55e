/*
 * Drives the match flow. At start it reads the saved game-mode preference, then waits for both
 * start buttons before running the intro that starts the music, speed and in-game UI. It can later
 * run the unlock sequence that resets scores and spawning. On GameOver it slows the players to a
 * stop, plays the end song and reloads the game scene. Each phase is a coroutine fading
 * CanvasGroups and sprites with the same t/fadeTime loop. The preference (0 locked, 1 coop, 2
 * versus) picks which messages, score display and end animations appear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject menuBackground;
    public GameObject gameBackgroundTop;
    public GameObject gameBackgroundDown;
    public CanvasGroup playerControllerCanvasGroup;
    public CanvasGroup startMenuCanvasGroup;
    public CanvasGroup gameModeUnlokedMsgCanvasGroup;
    public CanvasGroup ballanceAndScoreCanvasGroup;
    public GameObject gameModeMenu;
    public GameObject startButtonLight;
    public GameObject startButtonShadow;
    /// <summary>
    /// Both ready flags must be true before StartGameRoutine runs, and whichever start button is
    /// pressed second launches it.
    /// </summary>
    private bool isLightReady = false;
    private bool isShadowReady = false;
    public CanvasGroup victoryAfirmationCanvasGroup;
    public CanvasGroup victoryQuestionCanvasGroup;
    public CanvasGroup gameOverCoopMsgCanvasGroup;


    /// <summary>
    /// Set by GameOver and read by other scripts, such as the spawn trigger, so they ignore events
    /// once the match has ended.
    /// </summary>
    [HideInInspector]
    public bool isGameOver = false;

    private Animator cameraAnimator;
    private FadePanel fadePanel;
    private MusicManager musicManager;
    private PlayersManager playersManager;
    private PlayerSpeedManager playerSpeedManager;
    private ScoreManager scoreManager;

    //PlayerPrefs
    static string gameModesPrefKey = "GameModes";
    //PlayerPrefs's values
    //0 for Default value (unlock the game modes)
    //1 for COOP_PREF (Collaborative)
    //2 for VERSUS_PREF (Competion)

	private void Start()
	{
        // Keeps the device screen from dimming or sleeping during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        playersManager = FindObjectOfType<PlayersManager>();
        playerSpeedManager = FindObjectOfType<PlayerSpeedManager>();
        scoreManager = FindObjectOfType<ScoreManager>();
        cameraAnimator = FindObjectOfType<Camera>().GetComponent<Animator>();
        fadePanel = FindObjectOfType<FadePanel>();
        musicManager = FindObjectOfType<MusicManager>();

        //Check if already has this value set, otherwise, set it
        if (!PlayerPrefs.HasKey(gameModesPrefKey))
            PlayerPrefs.SetInt(gameModesPrefKey, 0);

        // Any non-zero value, including an unexpected one, counts as unlocked and is pushed to the
        // slider as value minus one.
        if (PlayerPrefs.GetInt(gameModesPrefKey) == 0)
        {
            gameModeMenu.SetActive(false);
            playerSpeedManager.isGameModesUnlocked = false;
        }
        else
        {
            //sets the values saved the slider choise
            //coop Pref = 1 = slider value 0; versus pref = 2 = slider value 1;
            gameModeMenu.GetComponentInChildren<Slider>().value = PlayerPrefs.GetInt(gameModesPrefKey) - 1;
            playerSpeedManager.isGameModesUnlocked = true;
        }

    }

    public void UnlockGameModes()
    {
        // Coop (1) is stored as the unlocked default. The balance image chosen later in the
        // sequence therefore shows the coop sprite unless SetUnlockedModeToCoopOrVersus changes
        // the preference first.
        PlayerPrefs.SetInt(gameModesPrefKey, 1);
        gameModeMenu.SetActive(true);
        StartCoroutine("UnlockGameModesRoutine");
    }

    public void LockGameModes()
    {
        PlayerPrefs.SetInt(gameModesPrefKey, 0);
        playerSpeedManager.isGameModesUnlocked = false;
        gameModeMenu.SetActive(false);
    }

    IEnumerator UnlockGameModesRoutine()
    {
        // The list is taken once, before the flash. The same objects are disabled both during the
        // flash and again after the slowdown, while obstacles activated after this point are not
        // in it.
        Obstacule[] obstaculesArray = FindObjectsOfType<Obstacule>();

        // White at zero alpha followed by a 0.1 s FadeOut gives a quick white flash. The spawners,
        // speed and scores are reset while the screen is covered, and then the screen fades back
        // in.
        fadePanel.ChangePanelToWhite();
        float blinkTime = 0.1f;
        fadePanel.FadeOut(blinkTime);
        yield return new WaitForSeconds(blinkTime);

        //Clean all obstacules present (outside the pool)
        foreach (var item in obstaculesArray)
            item.gameObject.SetActive(false);

        //Change Obstacule Spawner distCofig
        FindObjectOfType<ObstaculeAndPowerUpManager>().OnUnlockGameModes();
        playerSpeedManager.OnUnlockGameModes();

        playersManager.playerLight.thisPlayerScore = 0;
        playersManager.playerShadow.thisPlayerScore = 0;

        FindObjectOfType<ScreenWashOut>().washOutScreen();

        fadePanel.FadeIn(blinkTime);

        // Speed drops by 2 units per second until it reaches 4, so from 10 it takes about 3
        // seconds. If speed is already 4 or lower, the loop is skipped and speed is still set to
        // exactly 4.
        float incrementOfSpeedPerSec = 2f;
        //fade on the MSG & reduce the speed
        while (playerSpeedManager.movingSpeed > 4f)
        {
            playerSpeedManager.SetMovingSpeed(playerSpeedManager.movingSpeed - (incrementOfSpeedPerSec * Time.deltaTime));
            yield return null;
        }

        playerSpeedManager.SetMovingSpeed(4f);

        //Clean all obstacules present (outside the pool)
        foreach (var item in obstaculesArray)
            item.gameObject.SetActive(false);

        // The balance and score UI fades out while the unlock message fades in, over the same
        // second.
        float fadeTime = 1f;
        for (float t = 0.01f; t < fadeTime; t += Time.deltaTime)
        {
            ballanceAndScoreCanvasGroup.alpha = 1 - (t / fadeTime);
            gameModeUnlokedMsgCanvasGroup.alpha = t / fadeTime;
            yield return null;
        }
        ballanceAndScoreCanvasGroup.alpha = 0f;
        gameModeUnlokedMsgCanvasGroup.alpha = 1f;

        //Setting the new ballance image
        FindObjectOfType<BalanceDisplay>().SetUnballanceImage(PlayerPrefs.GetInt(gameModesPrefKey));

        yield return new WaitForSeconds(0.5f);
        // The score object is enabled while the balance group is hidden, so it appears as that
        // group fades back in.
        scoreManager.gameObject.SetActive(true);





        for (float t = 0.01f; t < fadeTime; t += Time.deltaTime)
        {
            ballanceAndScoreCanvasGroup.alpha = t / fadeTime;
            yield return null;
        }
        ballanceAndScoreCanvasGroup.alpha = 1f;








        for (float t = 0.01f; t < fadeTime; t += Time.deltaTime)
        {
            gameModeUnlokedMsgCanvasGroup.alpha = 1 - (t / fadeTime);
            yield return null;
        }
        gameModeUnlokedMsgCanvasGroup.alpha = 0f;




        // Score starts counting only after the unlock message has fully faded.
        scoreManager.scoreIncreasing = true;



    }

    public void SetUnlockedModeToCoopOrVersus()
    {
        // The cast truncates the slider value, so 0.6 counts as 0. A slider value of 0 stores coop
        // (1), and any other value stores versus (2).
        int sliderValue = (int)gameModeMenu.GetComponentInChildren<Slider>().value;
        
        if (sliderValue == 0)//Collaborative
            PlayerPrefs.SetInt(gameModesPrefKey, 1);
        else //Competitive
            PlayerPrefs.SetInt(gameModesPrefKey, 2);
    }



    /// <summary>
    /// Hides this player's start button and plays its start animation. The game routine starts only
    /// if the shadow player was already ready.
    /// </summary>
    public void SetLightToReadyButton()
	{
        isLightReady = true;
        startButtonLight.SetActive(false);
        FindObjectOfType<PlayerIdentifier>().StartButtonLightPressed();

        playersManager.lightAnimator.SetTrigger("gameStarted");

        if (isShadowReady)
            StartCoroutine("StartGameRoutine");
    }
    public void SetShadowToReadyButton()
    {
        isShadowReady = true;
        startButtonShadow.SetActive(false);
        FindObjectOfType<PlayerIdentifier>().StartButtonShadowPressed();

        playersManager.shadowAnimator.SetTrigger("gameStarted");

        if (isLightReady)
            StartCoroutine("StartGameRoutine");
    }

    IEnumerator StartGameRoutine()
    {
        startMenuCanvasGroup.blocksRaycasts = false;
        musicManager.audioSource.Stop();
        
        //Set UI balance and score
        FindObjectOfType<BalanceDisplay>().SetUnballanceImage(PlayerPrefs.GetInt(gameModesPrefKey));
        // Only coop (1) shows a running score; the locked (0) and versus (2) modes hide it.
        if (PlayerPrefs.GetInt(gameModesPrefKey) == 1)
        {
            scoreManager.gameObject.SetActive(true);
            scoreManager.scoreIncreasing = true;
        }
        else
        {
            scoreManager.gameObject.SetActive(false);
            scoreManager.scoreIncreasing = false;
        }


        //Wait the animation
        yield return new WaitForSeconds(2);

        //Let players know that it's time to move
        musicManager.audioSource.clip = musicManager.gameSong;
        musicManager.audioSource.loop = true;
        musicManager.audioSource.Play();

        playersManager.shadowAnimator.SetTrigger("allowedToMove");
        playersManager.lightAnimator.SetTrigger("allowedToMove");

        // The starting speed is set before PlayersManager is told both players are ready.
        playerSpeedManager.SetMovingSpeed(1.1f);
        playersManager.BothPlayersReady();


        //let screen ready for next animation
        float fadeTime = 3;

        // Colours are copied once because SpriteRenderer.color returns a copy. Each frame the
        // copy's alpha is changed and written back.
        Color menuBackgroundColor = menuBackground.GetComponent<SpriteRenderer>().color;
        Color gameBackgroundColorTop = gameBackgroundTop.GetComponent<SpriteRenderer>().color;
        Color gameBackgroundColorDown = gameBackgroundDown.GetComponent<SpriteRenderer>().color;

        for (float t = 0.01f; t < fadeTime; t += Time.deltaTime)
        {
            startMenuCanvasGroup.alpha = 1 - (t / fadeTime);
            menuBackgroundColor.a = 1 - (t / fadeTime);
            menuBackground.GetComponent<SpriteRenderer>().color = menuBackgroundColor;

            // Moves the menu left by 1.5 times the current speed on every frame, not per second,
            // so at speed 1.1 it moves 1.65 units per frame.
            startMenuCanvasGroup.transform.Translate(new Vector3(-playerSpeedManager.movingSpeed * 1.5f, 0, 0));
            yield return null;
        }
        // After the 3-second fade the menu and its background are deactivated, not just left
        // transparent.
        startMenuCanvasGroup.gameObject.SetActive(false);
        menuBackground.SetActive(false);

        //Moves the camera to its place
        cameraAnimator.SetTrigger("Game_trigger");
        FindObjectOfType<PlayerIdentifier>().MoveIndentifierTextsToFinalPlace();

        //let the player action buttons available for players
        float controllerFadeInTime = 1;
        for (float t = 0.01f; t < controllerFadeInTime; t += Time.deltaTime)
        {
            playerControllerCanvasGroup.alpha = t / controllerFadeInTime;
            ballanceAndScoreCanvasGroup.alpha = t / controllerFadeInTime;
            gameBackgroundColorTop.a = t / controllerFadeInTime;
            gameBackgroundColorDown.a = t / controllerFadeInTime;

            gameBackgroundTop.GetComponent<SpriteRenderer>().color = gameBackgroundColorTop;
            gameBackgroundDown.GetComponent<SpriteRenderer>().color = gameBackgroundColorDown;

            yield return null;
        }

        playerControllerCanvasGroup.alpha = 1f;
        ballanceAndScoreCanvasGroup.alpha = 1f;
        // Controls accept input only once they are fully visible.
        playerControllerCanvasGroup.blocksRaycasts = true;
    }


    public void GameOver()
    {
        // The flag is set before the routine starts, so other scripts stop reacting from this
        // frame on.
        isGameOver = true;
        StartCoroutine("GameOverRoutine");
    }
    IEnumerator GameOverRoutine()
    {
        playersManager.tiredBreathAudioSource.Play();
        scoreManager.scoreIncreasing = false;
        // Input is blocked at once, before the controls have faded out.
        playerControllerCanvasGroup.blocksRaycasts = false;

        float fadeTime = 1f;

        for (float t = 0.01f; t < fadeTime; t += Time.deltaTime)
        {
            playerControllerCanvasGroup.alpha = 1 - (t / fadeTime);
            yield return null;
        }
        playerControllerCanvasGroup.alpha = 0f;

        cameraAnimator.Play("EndGame");
        //animação victory
        if (PlayerPrefs.GetInt(gameModesPrefKey) == 1)
        {
            // Coop (1) fades in the coop message, and modes 0 and 2 fade in the victory message.
            for (float t = 0.01f; t < fadeTime; t += Time.deltaTime)
            {
                gameOverCoopMsgCanvasGroup.alpha = t / fadeTime;
                yield return null;
            }
        }
        else
        {
            for (float t = 0.01f; t < fadeTime; t += Time.deltaTime)
            {
                victoryAfirmationCanvasGroup.alpha = t / fadeTime;
                yield return null;
            }
        }


        // The slowdown has two parts: a fixed rate of a third of the starting speed per second,
        // plus a rate that grows by 0.1 per second every second. From speed 6, that is 2 per
        // second plus the growing term, until speed passes 2.75; speed is then set to 0.
        float decreaseOfSpeedPerSec = playerSpeedManager.movingSpeed / 3f;
        float increaseOfAcelerationPerSec = 0.1f;
        float currentAcelleration = increaseOfAcelerationPerSec;


        
        while (playerSpeedManager.movingSpeed > 2.75f)
        {
            playerSpeedManager.SetMovingSpeed(playerSpeedManager.movingSpeed - (decreaseOfSpeedPerSec * Time.deltaTime) - (currentAcelleration * Time.deltaTime));
            currentAcelleration += increaseOfAcelerationPerSec * Time.deltaTime;
            yield return null;
        }
        playerSpeedManager.SetMovingSpeed(0);

        //Animações de vitória
        if (PlayerPrefs.GetInt(gameModesPrefKey) == 2)
        {
            // Only versus (2) gets the versus animations; modes 0 and 1 both use the coop ones.
            playersManager.shadowAnimator.SetTrigger("GameOverVersus");
            playersManager.lightAnimator.SetTrigger("GameOverVersus");
        }//else coop
        else
        {
            playersManager.shadowAnimator.SetTrigger("GameOverCoop");
            playersManager.lightAnimator.SetTrigger("GameOverCoop");
        }

        //wait beat to play the song
        musicManager.audioSource.loop = false;
        // With looping turned off, this waits for the game song to reach the end of its clip, so
        // the end song starts right after it.
        while (musicManager.audioSource.isPlaying == true)
            yield return null;

        musicManager.audioSource.clip = musicManager.gameEndSong;
        musicManager.audioSource.Play();

        //wait the song to start and time to React
        yield return new WaitForSeconds(2f);
        playersManager.tiredBreathAudioSource.Stop();

        //make then walk to end scene
        playersManager.shadowAnimator.SetTrigger("GameOverSongStarted");
        playersManager.lightAnimator.SetTrigger("GameOverSongStarted");

        //wait then call next scene
        //animações de btn e vitória de quem
        if (PlayerPrefs.GetInt(gameModesPrefKey) == 0)
        {
            // Only mode 0 fades in the victory question: 0.7 s, then about 1 s of fade, then 0.8
            // s. The other modes wait 1.5 + 1 s, so about 2.5 s pass either way.
            yield return new WaitForSeconds(0.7f);
            for (float t = 0.01f; t < fadeTime; t += Time.deltaTime)
            {
                victoryQuestionCanvasGroup.alpha = t / fadeTime;
                yield return null;
            }
            yield return new WaitForSeconds(0.8f);

        }
        else
        {
            yield return new WaitForSeconds(1.5f + fadeTime);
        }


        // FadeOut raises the panel to opaque in its current colour. The white-to-black step runs
        // only if that colour is white. Each step gets 0.25 s beyond its fade time before the
        // scene reloads.
        fadePanel.FadeOut(0.5f);
        yield return new WaitForSeconds(0.75f);
        fadePanel.FadePanelFromWhiteToBlack(0.5f);
        yield return new WaitForSeconds(0.75f);
        SceneManager.LoadScene("GameScene");
    }

}
