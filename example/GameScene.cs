/*
 * Builds the game's scene in code: each Make call registers a new object with the engine, and
 * components are added with their public fields set as the inspector would set them. Program
 * registers Build under "GameScene", and Engine.Load calls it on an emptied object list and runs
 * each Awake and Start only afterwards, so references between objects can be wired here in any
 * order. Objects that move with the run are children of "Players", whose x position is the
 * distance Program reports. The track trigger, UI and backgrounds have no moving parent. Pool
 * templates are made inactive so that only copies of them take part in the game.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds "GameScene" as the engine's scene file would: its objects, their inspector values and the
/// UI wiring. Art and sound are blank placeholders.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// An Awake or Start that reads a field set here, such as PlayersManager.Awake reading
    /// playerLight, finds it already set, because the engine starts behaviours only after this
    /// method returns.
    /// </summary>
    public static void Build()
    {
        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();

        var fadePanel = Make("FadePanel");
        fadePanel.AddComponent<Image>();
        fadePanel.AddComponent<FadePanel>();

        var music = Make("MusicManager");
        music.AddComponent<AudioSource>();
        var musicManager = music.AddComponent<MusicManager>();
        musicManager.menuSong = Clip("MenuSong");
        musicManager.startGameAudio = Clip("StartGameAudio");
        musicManager.gameSong = Clip("GameSong");
        musicManager.gameEndSong = Clip("GameEndSong");

        // Pools: their templates are inactive objects of the scene
        var obstaculePooler = Pooler("ObstaculePooler", Template("Obstacule", 1f, 2f, typeof(Obstacule)));
        var wideObstaculePooler = Pooler("WideObstaculePooler", Template("WideObstacule", 3f, 2f, typeof(Obstacule)));
        var extraJumpPooler = Pooler("ExtraJumpPooler", Template("ExtraJump", 1f, 1f, typeof(ExtraJump)));
        // A null marker gives the ground a box but no Obstacule, so Player.OnTriggerEnter2D does
        // not end the game when a player touches it.
        var groundPooler = Pooler("GroundPooler", Template("Ground", 10f, 0.5f, null));

        // The players and everything that moves with them
        var players = Make("Players");
        // The spawners and the obstacle manager below are children of this object, so each one's
        // world position is this position plus its local one, and they move with the players.
        var playersManager = players.AddComponent<PlayersManager>();
        playersManager.tiredBreathAudioSource = players.AddComponent<AudioSource>();
        playersManager.tiredBreathAudioSource.clip = Clip("TiredBreath");
        // The light player sits at y 1 and the shadow player at y -1; every light spawner below is
        // on the positive side and every shadow spawner on the negative side.
        playersManager.playerLight = MakePlayer("PlayerLight", players.transform, 1f);
        playersManager.playerShadow = MakePlayer("PlayerShadow", players.transform, -1f);
        var playerSpeedManager = players.AddComponent<PlayerSpeedManager>();
        playerSpeedManager.maxMovingSpeed = 8f;
        playerSpeedManager.incrementOverTime = 0.5f;
        playerSpeedManager.secsForNewIncremention = 2f;
        playerSpeedManager.distToUnlockModes = 30f;
        playerSpeedManager.speedMarksArray = new[]
        {
            new PlayerSpeedManager.SpeedMarksArray { distOfTheMark = 10f, speedOfTheMark = 5f },
            new PlayerSpeedManager.SpeedMarksArray { distOfTheMark = 60f, speedOfTheMark = 6f },
        };

        var manager = Make("ObstaculeAndPowerUpManager", players.transform).AddComponent<ObstaculeAndPowerUpManager>();
        // Each spawner sits at local x 50, so it stays 50 units ahead of the players wherever they
        // are; obstacle lanes are at ±1 and ±3, and pickup lanes at ±2 and ±4.
        manager.lightObsSpawnerLow = MakeSpawner("LightObsSpawnerLow", players.transform, 1f, obstaculePooler);
        manager.lightObsSpawnerHigh = MakeSpawner("LightObsSpawnerHigh", players.transform, 3f, obstaculePooler);
        manager.shadowObsSpawnerLow = MakeSpawner("ShadowObsSpawnerLow", players.transform, -1f, obstaculePooler);
        manager.shadowObsSpawnerHigh = MakeSpawner("ShadowObsSpawnerHigh", players.transform, -3f, obstaculePooler);
        manager.extraJumpLightSpawnerLow = MakeSpawner("ExtraJumpLightSpawnerLow", players.transform, 2f, extraJumpPooler);
        manager.extraJumpLightSpawnerHigh = MakeSpawner("ExtraJumpLightSpawnerHigh", players.transform, 4f, extraJumpPooler);
        manager.extraJumpShadowSpawnerLow = MakeSpawner("ExtraJumpShadowSpawnerLow", players.transform, -2f, extraJumpPooler);
        manager.extraJumpShadowSpawnerHigh = MakeSpawner("ExtraJumpShadowSpawnerHigh", players.transform, -4f, extraJumpPooler);
        MakeSpawner("GroundSpawner", players.transform, 0f, groundPooler).isAContinuousSpawn = true;
        manager.obsBalanceMinDist = 8f;
        manager.obsBalanceMaxDist = 16f;
        manager.obsHardLowMinDist = 4f;
        manager.obsHardLowMaxDist = 8f;
        manager.obsHardHighMinDist = 12f;
        manager.obsHardHighMaxDist = 20f;
        manager.powerUpLowMinDist = 30f;
        manager.powerUpLowMaxDist = 40f;
        manager.powerUpMediumMinDist = 20f;
        manager.powerUpMediumMaxDist = 30f;
        manager.powerUpHighMinDist = 10f;
        manager.powerUpHighMaxDist = 20f;
        manager.obstaculesPowerUpsMarksArray = new[]
        {
            Mark(0f, ObstaculesPowerUpsMarksArray.ObstaculesSetup.Balance, ObstaculesPowerUpsMarksArray.PowerUpSpawnRate.Low),
            Mark(25f, ObstaculesPowerUpsMarksArray.ObstaculesSetup.LightLowHard, ObstaculesPowerUpsMarksArray.PowerUpSpawnRate.Medium),
            Mark(50f, ObstaculesPowerUpsMarksArray.ObstaculesSetup.ShadowLowHard, ObstaculesPowerUpsMarksArray.PowerUpSpawnRate.High),
        };

        // A track trigger that gives the light high spawner wide obstacles and thins the shadow low pickups
        var trigger = Make("BehaviourTrigger", null, 20f, 0f);
        // With no parent, the trigger stays at x 20 while the players move. Its height of 10 spans
        // y -5 to 5, so the engine's overlap test reaches both players' 1×1 boxes at y ±1 as they
        // pass, and the trigger's behaviours and the player's both get OnTriggerEnter2D.
        trigger.AddComponent<BoxCollider2D>().size = new Vector2(1f, 10f);
        var behaviourTrigger = trigger.AddComponent<BehaviourTriggerScript>();
        behaviourTrigger.ObstaculesLightHighModifier.thisSpawner = manager.lightObsSpawnerHigh;
        behaviourTrigger.ObstaculesLightHighModifier.newSpawnerPooler = wideObstaculePooler;
        behaviourTrigger.ExtraJumpShadowLowModifier.thisSpawner = manager.extraJumpShadowSpawnerLow;
        behaviourTrigger.ExtraJumpShadowLowModifier.newMinDistance = 35;

        // The UI
        var gameManager = Make("GameManager").AddComponent<GameManager>();
        gameManager.startMenuCanvasGroup = Group("StartMenu", 1f);
        var startMenu = gameManager.startMenuCanvasGroup.transform;
        // Engine.Tap and Engine.Slide look objects up by these names and take the first active
        // match, so each button and slider name here has to be unique.
        gameManager.startButtonLight = MakeButton("StartButtonLight", startMenu).gameObject;
        gameManager.startButtonLight.GetComponent<Button>().onClick.AddListener(gameManager.SetLightToReadyButton);
        gameManager.startButtonShadow = MakeButton("StartButtonShadow", startMenu).gameObject;
        gameManager.startButtonShadow.GetComponent<Button>().onClick.AddListener(gameManager.SetShadowToReadyButton);
        gameManager.gameModeMenu = Make("GameModeMenu", startMenu);
        // The slider's new value is dropped: any change just calls SetUnlockedModeToCoopOrVersus.
        MakeSlider("GameModeSlider", gameManager.gameModeMenu.transform).onValueChanged.AddListener(value => gameManager.SetUnlockedModeToCoopOrVersus());
        MakeButton("LockGameModesButton", gameManager.gameModeMenu.transform).onClick.AddListener(gameManager.LockGameModes);
        var volumeSlider = MakeSlider("VolumeSlider", startMenu);
        volumeSlider.value = 1f;
        volumeSlider.onValueChanged.AddListener(musicManager.ChangeVolume);

        gameManager.playerControllerCanvasGroup = Group("PlayerController", 0f);
        // With blocksRaycasts false, Engine.Reachable refuses every button and slider under this
        // group. The other hidden groups keep the default true, since alpha 0 alone does not stop
        // a tap.
        gameManager.playerControllerCanvasGroup.blocksRaycasts = false;
        gameManager.ballanceAndScoreCanvasGroup = Group("BalanceAndScore", 0f);
        var balanceDisplay = gameManager.ballanceAndScoreCanvasGroup.gameObject.AddComponent<BalanceDisplay>();
        balanceDisplay.unballanceImageLight = Make("UnballanceImageLight", balanceDisplay.transform);
        balanceDisplay.unballanceImageLight.AddComponent<Image>();
        balanceDisplay.unballanceImageShadow = Make("UnballanceImageShadow", balanceDisplay.transform);
        balanceDisplay.unballanceImageShadow.AddComponent<Image>();
        // Sprites are plain objects, not GameObjects, so they never enter the engine's object
        // list.
        balanceDisplay.unballanceVersusImage = new Sprite { name = "UnballanceVersus" };
        balanceDisplay.unballanceCoopImage = new Sprite { name = "UnballanceCoop" };
        Make("Score", balanceDisplay.transform).AddComponent<ScoreManager>();
        gameManager.gameModeUnlokedMsgCanvasGroup = Group("GameModeUnlockedMsg", 0f);
        gameManager.victoryAfirmationCanvasGroup = Group("VictoryAfirmationMsg", 0f);
        gameManager.victoryQuestionCanvasGroup = Group("VictoryQuestionMsg", 0f);
        gameManager.gameOverCoopMsgCanvasGroup = Group("GameOverCoopMsg", 0f);

        var playerIdentifier = Make("PlayerIdentifier").AddComponent<PlayerIdentifier>();
        // Both texts start inactive at local (-2, ±2) under an object at the origin.
        // StartButtonLightPressed and StartButtonShadowPressed activate them, and
        // MoveIndentifierTextsToFinalPlace sets their world positions to the two values below.
        playerIdentifier.lightIdentifierText = Make("LightIdentifierText", playerIdentifier.transform, -2f, 2f, false);
        playerIdentifier.shadowIdentifierText = Make("ShadowIdentifierText", playerIdentifier.transform, -2f, -2f, false);
        playerIdentifier.lightTextFinalPlace = new Vector3(-6f, 4f, 0f);
        playerIdentifier.shadowTextFinalPlace = new Vector3(-6f, -4f, 0f);
        // washOutScreen deactivates every active ExtraJump, which leaves it free for its pool to
        // hand out again.
        Make("ScreenWashOut").AddComponent<ScreenWashOut>();

        gameManager.menuBackground = Make("MenuBackground");
        gameManager.menuBackground.AddComponent<SpriteRenderer>();
        gameManager.gameBackgroundTop = Make("GameBackgroundTop");
        gameManager.gameBackgroundTop.AddComponent<SpriteRenderer>();
        gameManager.gameBackgroundDown = Make("GameBackgroundDown");
        gameManager.gameBackgroundDown.AddComponent<SpriteRenderer>();
        var scrollingBackground = Make("ScrollingBackground");
        scrollingBackground.AddComponent<RawImage>();
        scrollingBackground.AddComponent<ScrollingRawImage>().horizontalSpeed = 0.05f;
    }

    /// <summary>
    /// Parent is set before localPosition because the parent setter keeps the world position; in
    /// the other order, x and y would act as world coordinates. For example, x 50 under Players
    /// standing at x 12 gives world x 62 here, but would give world x 50 the other way round.
    /// Activity is set last, so an inactive object is still fully built, and its behaviours are
    /// neither awoken nor started while it stays inactive.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, bool active = true)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y, 0f);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// 4 × 44100 samples at 44100 Hz makes a 4-second mono clip, so an AudioSource playing it
    /// without loop reports isPlaying false 4 seconds after Play.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 4 * 44100, 1, 44100, false);

    /// <summary>
    /// The Animator goes on a child model, where PlayersManager.Awake finds it with
    /// GetComponentInChildren; the player's own box keeps the default 1×1 size, centred at the
    /// given y.
    /// </summary>
    static Player MakePlayer(string name, Transform players, float y)
    {
        var player = Make(name, players, 0f, y);
        player.AddComponent<BoxCollider2D>();
        var model = Make(name + "Model", player.transform);
        model.AddComponent<Animator>();
        model.AddComponent<AudioSource>();
        var animHelper = model.AddComponent<AnimHelperScript>();
        animHelper.footstepLSound = Clip("FootstepL");
        animHelper.footstepRSound = Clip("FootstepR");
        animHelper.jumpFallLSound = Clip("JumpFallL");
        animHelper.jumpFallRSound = Clip("JumpFallR");
        return player.AddComponent<Player>();
    }

    /// <summary>
    /// Only the Obstacule and ExtraJump markers add anything beyond the renderer and box; any other
    /// type, null included, gives a template with just those two.
    /// </summary>
    static GameObject Template(string name, float width, float height, System.Type marker)
    {
        // Templates are inactive, so searches and the frame loop skip them; Instantiate copies
        // activeSelf, so every pooled copy also starts inactive until its user activates it.
        var template = Make(name, null, 0f, 0f, false);
        template.AddComponent<SpriteRenderer>();
        template.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        if (marker == typeof(Obstacule))
            template.AddComponent<Obstacule>();
        if (marker == typeof(ExtraJump))
        {
            template.AddComponent<Rigidbody2D>();
            template.AddComponent<ExtraJump>();
        }
        return template;
    }

    /// <summary>
    /// With a single template, ObjectPooler's Random.Range(0, 1) always picks it.
    /// </summary>
    static ObjectPooler Pooler(string name, GameObject template)
    {
        var pooler = Make(name).AddComponent<ObjectPooler>();
        pooler.pooledObjectsTemplates = new[] { template };
        return pooler;
    }

    static Spawner MakeSpawner(string name, Transform players, float y, ObjectPooler pooler)
    {
        var spawner = Make(name, players, 50f, y).AddComponent<Spawner>();
        spawner.thisSpawnerPooler = pooler;
        spawner.minDistance = 8f;
        spawner.maxDistance = 16f;
        return spawner;
    }

    static ObstaculesPowerUpsMarksArray Mark(float dist, ObstaculesPowerUpsMarksArray.ObstaculesSetup obstacules, ObstaculesPowerUpsMarksArray.PowerUpSpawnRate powerUps) =>
        new ObstaculesPowerUpsMarksArray { distOfTheMark = dist, obstaculesSetup = obstacules, powerUpSetup = powerUps };

    /// <summary>
    /// Only alpha is set; blocksRaycasts keeps its default true, so an invisible group still lets
    /// its buttons be tapped.
    /// </summary>
    static CanvasGroup Group(string name, float alpha)
    {
        var group = Make(name).AddComponent<CanvasGroup>();
        group.alpha = alpha;
        return group;
    }

    static Button MakeButton(string name, Transform parent) => Make(name, parent).AddComponent<Button>();

    static Slider MakeSlider(string name, Transform parent) => Make(name, parent).AddComponent<Slider>();
}
