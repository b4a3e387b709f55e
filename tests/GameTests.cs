/*
 * Tests that load the game scene with a saved game mode and check its components' state as it
 * runs. They drive it with fixed 1/60-second frames, taps on named buttons and slider moves. Load,
 * Run, Find and StartRun form the shared path: save the mode, build the scene, fetch a component,
 * then advance time. Every test starts with Load, so none depends on a scene left over from
 * another.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's engine state is shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the scene the start builds and drives it through frames and taps.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The mode is written before the load because the tests expect the new scene to reflect it, as
    /// SceneOpensOnTheMenuWithTheSavedMode checks. Register assigns through the dictionary indexer,
    /// so calling it on every load replaces the entry rather than failing on a duplicate. LoadScene
    /// runs outside a frame here, so the scene is built at once and Find sees it.
    /// </summary>
    static GameManager Load(int gameMode)
    {
        PlayerPrefs.SetInt("GameModes", gameMode);
        SceneManager.Register("GameScene", GameScene.Build);
        SceneManager.LoadScene("GameScene");
        return Find<GameManager>();
    }

    /// <summary>
    /// The frame count is seconds times 60, rounded so float error cannot drop a frame: 2.05 s
    /// gives 123 frames, 1.1 s gives 66, and 9/60 s gives 9.
    /// </summary>
    static void Run(float seconds)
    {
        for (int frame = 0; frame < System.Math.Round(seconds * 60f); frame++)
            Engine.Frame(1f / 60f);
    }

    /// <summary>
    /// Callers compare the result with null, as the scoreCounts check does, so a missing component
    /// is expected to come back as null.
    /// </summary>
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>Both players press start; the run is under way once this returns.</summary>
    static void StartRun()
    {
        Engine.Tap("StartButtonLight");
        Engine.Tap("StartButtonShadow");
        // 123 frames is the wait after which BothStartButtonsStartTheRun sees the speed set to 1.1
        // and the run under way.
        Run(2.05f);
    }

    /// <summary>
    /// Takes an object straight from a pooler, bypassing any spawner. The position is set before
    /// activation, so the object is already in place when it becomes active. Activating it also
    /// marks it as taken, so the pooler's next call hands out a different object.
    /// </summary>
    static GameObject PlaceFromPool(ObjectPooler pooler, Vector3 position)
    {
        var obj = pooler.GetPooledObject();
        obj.transform.position = position;
        obj.SetActive(true);
        return obj;
    }

    [Theory]
    [InlineData(0, false, 0f)]
    [InlineData(2, true, 1f)]
    public void SceneOpensOnTheMenuWithTheSavedMode(int gameMode, bool modeMenuShown, float sliderValue)
    {
        var gameManager = Load(gameMode);
        var music = Find<MusicManager>();
        var panel = Find<FadePanel>().GetComponent<Image>();
        Assert.Same(music.menuSong, music.audioSource.clip);
        Assert.True(music.audioSource.isPlaying && music.audioSource.loop);
        Assert.True(panel.color.a > 0.9f);

        // 1.1 s is 66 frames, after which the panel must be fully clear. The saved mode decides
        // both whether the mode menu shows and where its slider sits: mode 0 hides the menu with
        // the slider at 0, and mode 2 shows it at 1.
        Run(1.1f);
        Assert.Equal(0f, panel.color.a);
        Assert.Equal(modeMenuShown, gameManager.gameModeMenu.activeSelf);
        Assert.Equal(sliderValue, gameManager.gameModeMenu.GetComponentInChildren<Slider>().value);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void BothStartButtonsStartTheRun(int gameMode, bool scoreCounts)
    {
        var gameManager = Load(gameMode);
        var speed = Find<PlayerSpeedManager>();
        var identifier = Find<PlayerIdentifier>();
        // One press alone must not start anything. For 3 s the speed stays 0 and only the light
        // player's identifier text is shown.
        Assert.True(Engine.Tap("StartButtonLight"));
        Run(3f);
        Assert.Equal(0f, speed.movingSpeed);
        Assert.True(identifier.lightIdentifierText.activeSelf);
        Assert.False(identifier.shadowIdentifierText.activeSelf);

        Assert.True(Engine.Tap("StartButtonShadow"));
        Run(2.05f);
        Assert.Equal(1.1f, speed.movingSpeed);
        Assert.Same(Find<MusicManager>().gameSong, Find<MusicManager>().audioSource.clip);
        Assert.False(gameManager.playerControllerCanvasGroup.blocksRaycasts);

        // 4 more seconds let the ground spawn, the player controls take raycasts again and the
        // identifier text settle. Only mode 1 has a ScoreManager and a rising shadow score.
        Run(4f);
        Assert.Contains(Object.FindObjectsOfType<SpriteRenderer>(), renderer => renderer.gameObject.name == "Ground");
        Assert.True(gameManager.playerControllerCanvasGroup.blocksRaycasts);
        Assert.Equal(identifier.lightTextFinalPlace.x, identifier.lightIdentifierText.transform.position.x);
        Assert.Equal(scoreCounts, Find<ScoreManager>() != null);
        Assert.Equal(scoreCounts, Find<PlayersManager>().playerShadow.thisPlayerScore > 0f);
    }

    [Fact]
    public void SpeedRisesOnItsTimerUpToTheMaximum()
    {
        Load(0);
        var speed = Find<PlayerSpeedManager>();
        // The maximum is lowered to 2 and the unlock distance to 10, so the cap and the unlock are
        // both reached within the 9 s this test runs. The speed is 1.6 one second after the start,
        // to four places. By 3 s it is capped at 2 and stays there.
        speed.maxMovingSpeed = 2f;
        speed.distToUnlockModes = 10f;
        StartRun();
        Run(1f);
        Assert.Equal(1.6f, speed.movingSpeed, 4);
        Run(2f);
        Assert.Equal(2f, speed.movingSpeed);
        Run(6f);
        Assert.Equal(2f, speed.movingSpeed);
        // Marks are still checked at the maximum.
        Assert.True(speed.isGameModesUnlocked);
    }

    [Fact]
    public void SpeedMarkChangesTheSpeedSmoothly()
    {
        Load(1);
        var speed = Find<PlayerSpeedManager>();
        // The timed increment is zeroed so only the mark can change the speed, and the mark is
        // moved to distance 1 so it is reached early. After 2 s the speed is only partway, between
        // 1.55 and 1.7. 8 s later it equals the mark's speed.
        speed.incrementOverTime = 0f;
        speed.speedMarksArray[0].distOfTheMark = 1f;
        StartRun();
        Run(2f);
        Assert.InRange(speed.movingSpeed, 1.55f, 1.7f);
        Run(8f);
        Assert.Equal(speed.speedMarksArray[0].speedOfTheMark, speed.movingSpeed);
    }

    [Theory]
    [InlineData(6f, 1.2f)]
    [InlineData(4f, 1f)]
    public void AnimationBlendAndMusicPitchFollowTheSpeed(float movingSpeed, float pitch)
    {
        Load(1);
        var players = Find<PlayersManager>();
        Find<PlayerSpeedManager>().SetMovingSpeed(movingSpeed);
        Assert.Equal(pitch, Find<MusicManager>().audioSource.pitch, 4);
        // The blend maps speed linearly from 2: speed 6 gives (6 - 2) / 6 ≈ 0.667 and speed 4
        // gives 0.333, the same for both animators.
        Assert.Equal((movingSpeed - 2f) / 6f, players.lightAnimator.floats["moveAnimBlend"]);
        Assert.Equal((movingSpeed - 2f) / 6f, players.shadowAnimator.floats["moveAnimBlend"]);
    }

    [Fact]
    public void SpawnersPlaceObjectsFromTheirOwnPoolers()
    {
        Load(1);
        StartRun();
        Run(10f);
        var groundLayers = Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.gameObject.name == "Ground")
            .OrderBy(r => r.transform.position.x).Select(r => r.sortingLayerName).ToArray();
        Assert.True(groundLayers.Length > 2);
        // After 10 s the ground pieces, ordered by x, must alternate sorting layers starting with
        // Grass1. Obstacles may only sit at y ±1 or ±3, and extra jumps only at ±2 or ±4.
        Assert.Equal(groundLayers.Select((layer, i) => i % 2 == 0 ? "Grass1" : "Grass2"), groundLayers);
        Assert.NotEmpty(Object.FindObjectsOfType<Obstacule>());
        Assert.All(Object.FindObjectsOfType<Obstacule>(), o => Assert.Contains(o.transform.position.y, new[] { 1f, 3f, -1f, -3f }));
        Assert.NotEmpty(Object.FindObjectsOfType<ExtraJump>());
        Assert.All(Object.FindObjectsOfType<ExtraJump>(), e => Assert.Contains(e.transform.position.y, new[] { 2f, 4f, -2f, -4f }));
    }

    [Fact]
    public void PoolerHandsOutFreeObjectsBeforeMakingNewOnes()
    {
        Load(1);
        var pooler = Find<ObstaculeAndPowerUpManager>().lightObsSpawnerLow.thisSpawnerPooler;
        // An inactive object is handed out again and again until it is activated. Once it is
        // taken, a new object carrying an Obstacule is made. Deactivating the first makes it the
        // one returned again.
        var first = pooler.GetPooledObject();
        Assert.False(first.activeSelf);
        Assert.Same(first, pooler.GetPooledObject());
        first.SetActive(true);
        var second = pooler.GetPooledObject();
        Assert.NotSame(first, second);
        Assert.NotNull(second.GetComponent<Obstacule>());
        first.SetActive(false);
        Assert.Same(first, pooler.GetPooledObject());
    }

    static void AssertDistances(Spawner spawner, float minDistance, float maxDistance)
    {
        // Compares a spawner's current min and max distances with the expected pair.
        Assert.Equal(minDistance, spawner.minDistance);
        Assert.Equal(maxDistance, spawner.maxDistance);
    }

    [Fact]
    public void DistanceMarksApplyInOrderOneEachCheck()
    {
        Load(1);
        var m = Find<ObstaculeAndPowerUpManager>();
        // Every mark is moved to distance 0, so each check finds its mark already passed. The test
        // shows marks still apply only one per check, in array order.
        foreach (var mark in m.obstaculesPowerUpsMarksArray)
            mark.distOfTheMark = 0f;
        StartRun();
        // Right after StartRun the first mark's distances are in place. Each 5 s wait that follows
        // moves on to the next mark.
        AssertDistances(m.shadowObsSpawnerLow, m.obsBalanceMinDist, m.obsBalanceMaxDist);
        AssertDistances(m.extraJumpLightSpawnerHigh, m.powerUpLowMinDist, m.powerUpLowMaxDist);

        Run(5f);
        AssertDistances(m.lightObsSpawnerLow, m.obsHardLowMinDist, m.obsHardLowMaxDist);
        AssertDistances(m.lightObsSpawnerHigh, m.obsHardHighMinDist, m.obsHardHighMaxDist);
        AssertDistances(m.shadowObsSpawnerLow, m.obsBalanceMinDist, m.obsBalanceMaxDist);
        AssertDistances(m.extraJumpShadowSpawnerHigh, m.powerUpMediumMinDist, m.powerUpMediumMaxDist);

        Run(5f);
        AssertDistances(m.lightObsSpawnerLow, m.obsBalanceMinDist, m.obsBalanceMaxDist);
        AssertDistances(m.shadowObsSpawnerLow, m.obsHardLowMinDist, m.obsHardLowMaxDist);
        AssertDistances(m.shadowObsSpawnerHigh, m.obsHardHighMinDist, m.obsHardHighMaxDist);
        AssertDistances(m.extraJumpLightSpawnerLow, m.powerUpHighMinDist, m.powerUpHighMaxDist);

        // After OnUnlockGameModes the first mark's distances come back, so the mark sequence
        // starts over.
        m.OnUnlockGameModes();
        Run(5f);
        AssertDistances(m.shadowObsSpawnerLow, m.obsBalanceMinDist, m.obsBalanceMaxDist);
        AssertDistances(m.extraJumpLightSpawnerHigh, m.powerUpLowMinDist, m.powerUpLowMaxDist);
    }

    [Fact]
    public void TrackTriggerRetunesTheSpawnersItNamesForARunningPlayerOnly()
    {
        var gameManager = Load(1);
        var m = Find<ObstaculeAndPowerUpManager>();
        var trigger = Find<BehaviourTriggerScript>();
        var obstaculePooler = m.lightObsSpawnerHigh.thisSpawnerPooler;
        float jumpsMaxDistance = m.extraJumpShadowSpawnerLow.maxDistance;
        float obstaculesMinDistance = m.lightObsSpawnerHigh.minDistance;

        // An obstacle is placed at the trigger's own position before the trigger is moved. With
        // the game marked over, the move to the origin must leave every spawner unchanged.
        PlaceFromPool(obstaculePooler, trigger.transform.position);
        Run(0.1f);
        gameManager.isGameOver = true;
        trigger.transform.position = new Vector3(0f, 0f, 0f);
        Run(0.1f);
        Assert.Same(obstaculePooler, m.lightObsSpawnerHigh.thisSpawnerPooler);
        Assert.NotEqual(35f, m.extraJumpShadowSpawnerLow.minDistance);

        gameManager.isGameOver = false;
        // With the game running again, the trigger is moved off to x = -5 and back. This time the
        // light-high obstacle spawner takes the modifier's pooler but keeps its min distance. The
        // shadow-low jump spawner gets min 35 and keeps its old max.
        trigger.transform.position = new Vector3(-5f, 0f, 0f);
        Run(0.1f);
        trigger.transform.position = new Vector3(0f, 0f, 0f);
        Run(0.1f);
        Assert.Same(trigger.ObstaculesLightHighModifier.newSpawnerPooler, m.lightObsSpawnerHigh.thisSpawnerPooler);
        Assert.Equal(obstaculesMinDistance, m.lightObsSpawnerHigh.minDistance);
        AssertDistances(m.extraJumpShadowSpawnerLow, 35f, jumpsMaxDistance);
    }

    [Fact]
    public void ExtraJumpIsPushedOutOfAnObstacle()
    {
        Load(1);
        var m = Find<ObstaculeAndPowerUpManager>();
        // The extra jump at (30, 1.5) overlaps the obstacle at (30, 1). After a few frames it must
        // sit at x 34, pushed 4 units ahead.
        PlaceFromPool(m.lightObsSpawnerLow.thisSpawnerPooler, new Vector3(30f, 1f, 0f));
        var extraJump = PlaceFromPool(m.extraJumpLightSpawnerLow.thisSpawnerPooler, new Vector3(30f, 1.5f, 0f));
        Run(0.1f);
        Assert.Equal(34f, extraJump.transform.position.x);
    }

    /// <summary>
    /// Records each object with its x so a later check can tell whether that same object is still
    /// active at that same place.
    /// </summary>
    static (GameObject obj, float x)[] Places<T>() where T : Component =>
        Object.FindObjectsOfType<T>().Select(c => (c.gameObject, c.transform.position.x)).ToArray();

    [Fact]
    public void PassingTheUnlockDistanceUnlocksCoop()
    {
        var gameManager = Load(0);
        var players = Find<PlayersManager>();
        var speed = Find<PlayerSpeedManager>();
        StartRun();
        // Both scores are set to 5 so the later reset to 0 can be seen.
        players.playerLight.thisPlayerScore = players.playerShadow.thisPlayerScore = 5f;
        (GameObject obj, float x)[] obstacules = null, extraJumps = null;
        // This runs for at most 3600 frames (60 s), stopping once the saved mode leaves 0. Places
        // are taken before each frame, so the last record describes the frame in which the unlock
        // happened.
        for (int frame = 0; frame < 60 * 60 && PlayerPrefs.GetInt("GameModes") == 0; frame++)
        {
            obstacules = Places<Obstacule>();
            extraJumps = Places<ExtraJump>();
            Engine.Frame(1f / 60f);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("GameModes"));
        Assert.True(speed.transform.position.x > speed.distToUnlockModes);
        Assert.True(gameManager.gameModeMenu.activeSelf);

        Run(0.2f);
        // Freed objects may be spawned again, ahead
        Assert.NotEmpty(obstacules);
        Assert.NotEmpty(extraJumps);
        // None of the recorded objects may still be active at its recorded x. An object that was
        // reused somewhere else still passes.
        Assert.All(obstacules.Concat(extraJumps), p => Assert.False(p.obj.activeSelf && p.obj.transform.position.x == p.x));
        Assert.Equal(0f, players.playerLight.thisPlayerScore);
        Assert.Equal(0f, players.playerShadow.thisPlayerScore);

        bool cameDownToFour = false;
        // Within 3 s the speed must equal 4 on at least one frame. Once 2 more seconds have
        // passed, the light score must be counting again.
        for (int frame = 0; frame < 60 * 3; frame++, Engine.Frame(1f / 60f))
            cameDownToFour |= speed.movingSpeed == 4f;
        Assert.True(cameDownToFour);
        Run(2f);
        Assert.True(players.playerLight.thisPlayerScore > 0f);
    }

    [Fact]
    public void ModeSliderAndLockButtonSaveTheChoice()
    {
        Load(1);
        // The slider at 1 saves mode 2 and at 0 saves mode 1. A reload keeps the saved 2. The lock
        // button then saves 0 and hides the menu.
        Assert.True(Engine.Slide("GameModeSlider", 1f));
        Assert.Equal(2, PlayerPrefs.GetInt("GameModes"));
        Engine.Slide("GameModeSlider", 0f);
        Assert.Equal(1, PlayerPrefs.GetInt("GameModes"));

        Engine.Slide("GameModeSlider", 1f);
        SceneManager.LoadScene("GameScene");
        Assert.Equal(2, PlayerPrefs.GetInt("GameModes"));
        Assert.True(Engine.Tap("LockGameModesButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameModes"));
        Assert.False(Find<GameManager>().gameModeMenu.activeSelf);
    }

    [Theory]
    [InlineData(0, "GameOverCoop", true)]
    [InlineData(1, "GameOverCoop", false)]
    [InlineData(2, "GameOverVersus", false)]
    public void HittingAnObstacleEndsTheGameOnceAndReloads(int gameMode, string ending, bool question)
    {
        var gameManager = Load(gameMode);
        var players = Find<PlayersManager>();
        var speed = Find<PlayerSpeedManager>();
        var music = Find<MusicManager>();
        var pooler = Find<ObstaculeAndPowerUpManager>().lightObsSpawnerLow.thisSpawnerPooler;
        StartRun();
        // Both players are put on obstacles before the same frame, so the test checks that two
        // hits still end the game only once.
        PlaceFromPool(pooler, players.playerLight.transform.position);
        PlaceFromPool(pooler, players.playerShadow.transform.position);
        Engine.Frame(1f / 60f);
        Assert.True(gameManager.isGameOver);
        float score = players.playerLight.thisPlayerScore;

        float coopMsg = 0f, affirmation = 0f, questionMsg = 0f;
        bool stopped = false, endSong = false;
        // Runs up to 1800 frames (30 s), until the reload replaces the GameManager, and records
        // the peak alpha of each message group. Mode 1 shows the coop message. The other modes
        // show the affirmation, and only mode 0 also shows the question.
        for (int frame = 0; frame < 60 * 30 && Find<GameManager>() == gameManager; frame++)
        {
            Engine.Frame(1f / 60f);
            coopMsg = System.Math.Max(coopMsg, gameManager.gameOverCoopMsgCanvasGroup.alpha);
            affirmation = System.Math.Max(affirmation, gameManager.victoryAfirmationCanvasGroup.alpha);
            questionMsg = System.Math.Max(questionMsg, gameManager.victoryQuestionCanvasGroup.alpha);
            stopped |= speed.movingSpeed == 0f;
            endSong |= music.audioSource.isPlaying && music.audioSource.clip == music.gameEndSong;
        }
        Assert.True(stopped && endSong);
        Assert.Equal(score, players.playerLight.thisPlayerScore);
        Assert.Equal(gameMode == 1, coopMsg > 0f);
        Assert.Equal(gameMode != 1, affirmation > 0f);
        Assert.Equal(question, questionMsg > 0f);
        // Each animator gets exactly one GameOver trigger naming the ending, not counting
        // GameOverSongStarted.
        Assert.Equal(new[] { ending }, players.lightAnimator.triggers.Where(t => t.StartsWith("GameOver") && t != "GameOverSongStarted"));
        Assert.Equal(new[] { ending }, players.shadowAnimator.triggers.Where(t => t.StartsWith("GameOver") && t != "GameOverSongStarted"));

        Assert.NotSame(gameManager, Find<GameManager>());
        // The reloaded scene starts over: a new GameManager, the speed manager back at x 0, and
        // the start button working again.
        Assert.Equal(0f, Find<PlayerSpeedManager>().transform.position.x);
        Assert.True(Engine.Tap("StartButtonLight"));
    }

    [Fact]
    public void FadePanelTurnsFromWhiteToBlackOnlyWhenOpaque()
    {
        Load(1);
        var fadePanel = Find<FadePanel>();
        var image = fadePanel.GetComponent<Image>();
        Run(1.1f);
        // On a panel that is already clear, turning it white and fading it to black leaves it
        // white at alpha 0. After FadeOut the panel is opaque white, and the same fade then gives
        // near-black at full alpha.
        fadePanel.ChangePanelToWhite();
        fadePanel.FadePanelFromWhiteToBlack(0.5f);
        Run(0.6f);
        Assert.Equal(new Color(1f, 1f, 1f, 0f), image.color);

        fadePanel.FadeOut(0.5f);
        Run(0.6f);
        Assert.Equal(Color.white, image.color);
        fadePanel.FadePanelFromWhiteToBlack(0.5f);
        Run(0.6f);
        Assert.True(image.color.r < 0.05f && image.color.a == 1f);
    }

    [Fact]
    public void AnimationEventsTurnPlayAndSetRollFlags()
    {
        Load(1);
        var players = Find<PlayersManager>();
        var helper = players.playerLight.GetComponentInChildren<AnimHelperScript>();
        // Ten steps of 9 degrees make up 90. The first step is applied during the call, giving 9,
        // and 9 more frames reach 90. With 0 steps, turning left leaves the angle at 90.
        helper.RotateChar90Right(10);
        Assert.Equal(9f, helper.transform.eulerAngles.y);
        Run(9f / 60f);
        Assert.Equal(90f, helper.transform.eulerAngles.y);
        helper.RotateChar90Left(0);
        Run(2f / 60f);
        Assert.Equal(90f, helper.transform.eulerAngles.y);

        var audioSource = helper.GetComponent<AudioSource>();
        helper.PlayFootstepLSound();
        Assert.Same(helper.footstepLSound, audioSource.clip);
        helper.PlayFootstepRSound();
        Assert.Same(helper.footstepRSound, audioSource.clip);
        helper.PlayJumpFallLSound();
        Assert.Same(helper.jumpFallLSound, audioSource.clip);
        helper.PlayJumpFallRSound();
        Assert.Same(helper.jumpFallRSound, audioSource.clip);
        Assert.True(audioSource.isPlaying);
        // This helper has no clips or audio set up, and its four play calls must simply run
        // without throwing.
        var silentHelper = new GameObject("SilentModel").AddComponent<AnimHelperScript>();
        Run(1f / 60f);
        silentHelper.PlayFootstepLSound();
        silentHelper.PlayFootstepRSound();
        silentHelper.PlayJumpFallLSound();
        silentHelper.PlayJumpFallRSound();

        players.isSecondJumpRequested = true;
        // Requesting a roll sets both the roll and dive flags. Clearing it resets them along with
        // the second-jump request.
        helper.SetIsRollRequestedToTrue();
        Assert.True(players.isRollInAction && players.isDiveInAction);
        helper.SetIsRollRequestedToFalse();
        Assert.False(players.isRollInAction || players.isDiveInAction || players.isSecondJumpRequested);
    }

    [Fact]
    public void ScrollingBackgroundWrapsAtAFullTexture()
    {
        Load(1);
        var scrolling = Find<ScrollingRawImage>();
        var rawImage = scrolling.GetComponent<RawImage>();
        scrolling.horizontalSpeed = 36f;
        scrolling.verticalSpeed = -36f;
        Engine.Frame(1f / 60f);
        // At speed 36, one 1/60 s frame moves the offset by 0.6. The horizontal offset goes
        // negative and the vertical positive. The next frame would pass a full texture at 1.2, and
        // the test expects both offsets back at 0, not carried over.
        Assert.Equal(-0.6f, rawImage.uvRect.x, 4);
        Assert.Equal(0.6f, rawImage.uvRect.y, 4);
        Engine.Frame(1f / 60f);
        Assert.Equal(0f, rawImage.uvRect.x);
        Assert.Equal(0f, rawImage.uvRect.y);
    }

    [Fact]
    public void VolumeSliderSetsTheMusicVolume()
    {
        Load(0);
        Assert.True(Engine.Slide("VolumeSlider", 0.25f));
        // Sliding to 0.25 must set the music source's volume to exactly that value.
        Assert.Equal(0.25f, Find<MusicManager>().audioSource.volume);
    }

    [Theory]
    [InlineData(0, "UnballanceVersus")]
    [InlineData(1, "UnballanceCoop")]
    [InlineData(2, "UnballanceVersus")]
    public void BalanceImageFollowsTheMode(int gameMode, string sprite)
    {
        Load(gameMode);
        // No frame runs after the taps, so the sprites must be chosen by the taps themselves.
        // Modes 0 and 2 show the versus image and mode 1 the coop one.
        Engine.Tap("StartButtonLight");
        Engine.Tap("StartButtonShadow");
        var balanceDisplay = Find<BalanceDisplay>();
        Assert.Equal(sprite, balanceDisplay.unballanceImageLight.GetComponent<Image>().sprite.name);
        Assert.Equal(sprite, balanceDisplay.unballanceImageShadow.GetComponent<Image>().sprite.name);
    }
}
