// The build's scenes, made in code where Unity would load them from scene files: the objects that
// the scripts look up or reference, with their names, tags, children and inspector values. The art
// is missing, so every renderer, texture, sound and shader here is a blank placeholder.
using System.Linq;
using UnityEngine;

static class Scenes
{
    /// <summary>
    /// Index 0 is splash, 1 is mainMenu, 2 is casualMode, and 3 to 11 are level-1 to level-9. All
    /// nine levels run Game(true), so they build the same objects.
    /// </summary>
    public static readonly (string name, System.Action build)[] All = new (string, System.Action)[] { ("splash", Splash), ("mainMenu", Menu), ("casualMode", () => Game(false)) }
        .Concat(Enumerable.Range(1, 9).Select(n => ("level-" + n, (System.Action)(() => Game(true))))).ToArray();

    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        // The object is parented before localPosition is set, so a given position is relative to
        // the parent.
        go.transform.SetParent(parent);
        go.transform.localPosition = position;
        return go;
    }

    // A visible object, solid (with a collider) unless said otherwise.
    static GameObject Shape(string name, Vector3 position, Vector3 scale, Transform parent = null, bool solid = true)
    {
        // The scale set here is also the click area, since Physics.Raycast treats each collider as
        // a box of its object's world scale.
        var go = Make(name, position, parent);
        go.transform.localScale = scale;
        go.AddComponent<Renderer>();
        if (solid) go.AddComponent<Collider>();
        return go;
    }

    static GameObject Button(string name, Vector3 position, Transform parent = null)
    {
        // Every button is a solid 1.6 by 0.8 box, so raycasts can hit it.
        return Shape(name, position, new Vector3(1.6f, 0.8f, 0.1f), parent);
    }

    static TextMesh Text(string name, Vector3 position, Transform parent, string text = "")
    {
        // A text mesh gets no renderer or collider. It shows in the "show" text list but can never
        // be clicked.
        var mesh = Make(name, position, parent).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    static Camera Cam(string name, Vector3 position, bool main)
    {
        var go = Make(name, position);
        // Only a main camera gets the tag that Camera.main looks for. The game's UI camera stays
        // untagged, so Camera.main returns the game camera.
        if (main) go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    /// <summary>
    /// The material takes its name from this shader name.
    /// </summary>
    static Material Mat(string name) { return new Material(new Shader { name = name }); }

    static void Splash()
    {
        // The splash script sits on the camera. Logo and ring have no collider, so raycasts pass
        // through them.
        var splash = Cam("Main Camera", new Vector3(0, 0, -10), true).gameObject.AddComponent<SpalshScreen>();
        splash.logo = Shape("logo", new Vector3(0, 1, 0), new Vector3(4, 2, 0.1f), null, false);
        // Reading material gives the logo's renderer its own copy. The logo starts fully
        // transparent, with alpha 0.
        splash.logo.renderer.material.color = new Color(1, 1, 1, 0);
        splash.ring = Shape("ring", new Vector3(0, -2, 0), Vector3.one, null, false).transform;
        Make("screenshot", Vector3.zero).AddComponent<takeScreenShot>();
    }

    // The camera moves between panels: logo (0,15), play (0,1), mode (-10,15), credits (-10,1),
    // levels (10,1) and loading (10,15), each 10 in front of it.
    static void Menu()
    {
        var menu = Cam("Main Camera", new Vector3(0, 15, -10), true).gameObject.AddComponent<MainMenu>();
        // Four textures in index order, named "0 stars" to "3 stars".
        menu.starGroup = Enumerable.Range(0, 4).Select(n => new Texture { name = n + " stars" }).ToArray();
        menu.effect = Shape("clickEffect", Vector3.zero, Vector3.one * 0.5f, null, false).MakePrefab();
        Shape("logo", new Vector3(0, 15, 0), new Vector3(4, 2, 0.1f), null, false);
        // Play, Credits, More and Review lie below and round the play panel at (0,1).
        Button("Play", new Vector3(0, 2.5f, 0));
        Button("Credits", new Vector3(0, 1, 0));
        Button("More", new Vector3(-1, -0.5f, 0));
        Button("Review", new Vector3(1, -0.5f, 0));
        var modes = Make("modes", new Vector3(-10, 15, 0)).AddComponent<ModeTween>();
        // The negative x and y still give a 2.5 by 2.5 click box, because the raycast takes the
        // absolute value of each scale.
        var pulse = new Vector3(-2.5f, -2.5f, 0.01f);
        modes.casualObj = Shape("casualMode", new Vector3(-10, 16.5f, 0), pulse);
        modes.levelObj = Shape("l-e-v-e-l-Mode", new Vector3(-10, 13.5f, 0), pulse);
        // The lock shares the level-mode button's x and y but sits nearer the camera, at z -1, and
        // is larger (3 against 2.5). Since the nearest collider wins, a click there hits the lock
        // first.
        Shape("modeLock", new Vector3(-10, 13.5f, -1), new Vector3(3, 3, 0.1f)).AddComponent<levelModeLock>();
        Text("credits", new Vector3(-10, 2, 0), null, "Made with care");
        Button("BackToMainMenu", new Vector3(-10, -1, 0));
        for (int n = 1; n <= 9; n++)
        {
            // Three columns by three rows round the levels panel: n = 1 is at (8,3), n = 3 at
            // (12,3), n = 4 at (8,1) and n = 9 at (12,-1).
            var level = Shape("level-" + n, new Vector3(8 + (n - 1) % 3 * 2, 3 - (n - 1) / 3 * 2, 0), Vector3.one * 1.5f);
            level.tag = "LevelButtonParent";
            // The stars and lock children are not solid, so a click on a level lands on the level
            // shape itself.
            Shape("stars", new Vector3(0, -0.4f, -0.1f), new Vector3(0.6f, 0.2f, 0.1f), level.transform, false);
            Shape("lock", new Vector3(0, 0, -0.1f), new Vector3(0.4f, 0.4f, 0.1f), level.transform, false);
        }
        Text("loading", new Vector3(10, 15, 0), null, "Loading...");
        Make("music", Vector3.zero).AddComponent<DontDestroy>().gameObject.AddComponent<AudioSource>();
        Make("admanagers", Vector3.zero).AddComponent<admanagers>();
    }

    static GameObject Can(string name, Vector3 position, Transform parent)
    {
        // A can is a solid box of 1 by 1.2 by 1 with a Rigidbody and the "Can" tag.
        var can = Shape(name, position, new Vector3(1, 1.2f, 1), parent);
        can.tag = "Can";
        can.AddComponent<Rigidbody>();
        can.AddComponent<canPointsAdder>().canFallDown = new AudioClip { name = "canFall" };
        return can;
    }

    static GameObject Prefab(string name, bool popUp = false)
    {
        // Effects and pop-ups are small and have no collider, so they never block clicks.
        var go = Shape(name, Vector3.zero, Vector3.one * 0.3f, null, false);
        if (popUp) go.AddComponent<xtraPopUp>();
        return go.MakePrefab();
    }

    // The game world is seen by the main camera round x = -10; the boards and buttons by the UI
    // camera round the origin.
    static void Game(bool levels)
    {
        // Unity fixes no Start order between objects: here a level's cans start before the controller.
        if (levels)
        {
            var stack = Make("stack", new Vector3(-10, 0, 5)).transform;
            // Each can is parented to the stack, so can1 ends up at world (-11.5, 3, 5).
            Can("can1", new Vector3(-1.5f, 3, 0), stack);
            Can("can2", new Vector3(1.5f, 3, 0), stack);
            // The name "platfrom" is kept as it stands; anything that looks objects up by name
            // must use that spelling.
            var platform = Shape("platfrom", new Vector3(-10, 0, 8), Vector3.one);
            var line = platform.AddComponent<lineMover>();
            line.speed = 2;
            // The platform moves between two waypoints at x -13 and -7 at speed 2. The waypoints
            // are not solid.
            line.targets = new[] { -13, -7 }.Select(x => Shape("waypoint", new Vector3(x, 0, 8), Vector3.one, null, false).transform).ToArray();
            // can3 is a child of the platform, so it rides along with it. It starts at world (-10,
            // 3, 8).
            Can("can3", new Vector3(0, 3, 0), platform.transform);
            Shape("sideBox", new Vector3(-14, 3, 5), new Vector3(1, 2, 1)).tag = "SideObj";
        }
        var game = Make("GameController", Vector3.zero).AddComponent<GameController>();
        game.gameObject.AddComponent<AudioSource>();
        // Game gravity is -20, about twice the -9.81 the Physics stub starts with.
        game.gameGravity = new Vector3(0, -20, 0);
        game.exPlosiveMaterial = Mat("explosive");
        game.XtraMaterial = Mat("xtra");
        game.forceMaterial = Mat("force");

        var cam = Cam("Main Camera", new Vector3(-10, 3, -16), true).gameObject;
        cam.AddComponent<shakeCamera>();
        var ramp = new Texture { name = "ramp" };
        cam.AddComponent<ColorCorrectionEffect>().textureRamp = ramp;
        cam.AddComponent<GrayscaleEffect>().textureRamp = ramp;
        cam.AddComponent<SepiaToneEffect>();
        cam.AddComponent<TwirlEffect>();
        cam.AddComponent<VortexEffect>();
        // This has to run after all five AddComponent calls so that GetComponents finds every
        // ImageEffectBase. Each shader is named after its effect's class, such as "TwirlEffect".
        foreach (var effect in cam.GetComponents<ImageEffectBase>()) effect.shader = new Shader { name = effect.GetType().Name };

        // The ball is fully built, with its Rotar child and all its scripts, before it becomes a
        // prefab at the end. Clones therefore carry everything.
        var ball = Shape("Ball", new Vector3(-10, 1, -10), Vector3.one);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<AudioSource>();
        var control = ball.AddComponent<BallControl>();
        var mover = ball.AddComponent<ballMover>();
        var grow = ball.AddComponent<ballScale>();
        // Rotar sits at the ball's centre and spins at speed 720.
        mover.Rotar = Shape("Rotar", Vector3.zero, new Vector3(1.6f, 0.2f, 1.6f), ball.transform);
        mover.Rotar.AddComponent<simpleRotate>().speed = 720;
        mover.speed = 1;
        mover.normalBallMaterial = Mat("ball");
        mover.forceBallMaterial = Mat("forceBall");
        mover.forceSound = new AudioClip { name = "force" };
        mover.ballThrowSound = new AudioClip { name = "throw" };
        mover.wallHit = new AudioClip { name = "wallHit" };
        control.ballMoveScript = mover;
        control.normalCanTexture = new Texture { name = "can" };
        control.xtraPopUp = Prefab("xtraPopUp", true);
        control.forcePopUp = Prefab("forcePopUp", true);
        control.effect = new[] { Prefab("hitEffect1"), Prefab("hitEffect2") };
        control.exPlosionParticle = new[] { Prefab("explosion1"), Prefab("explosion2") };
        grow.ballOriginalScale = 1;
        // The start position is 2 lower than the ball's position in the prefab.
        grow.ballStartPosition = new Vector3(-10, -1, -10);
        game.ballObject = ball.MakePrefab();

        // The floor's top is at y 0 and it spans x -17 to -3. The walls at x -15 and -5 close the
        // play area in between. The table's top is at y 2.
        Shape("floor", new Vector3(-10, -0.5f, 0), new Vector3(14, 1, 40));
        Shape("wall-left", new Vector3(-15, 4, 2), new Vector3(1, 8, 8));
        Shape("wall-right", new Vector3(-5, 4, 2), new Vector3(1, 8, 8));
        Shape("wall-back", new Vector3(-10, 6, 12), new Vector3(14, 14, 1));
        Shape("table", new Vector3(-10, 1.5f, 5), new Vector3(8, 1, 3));
        if (!levels)
        {
            // Casual mode gets four can layouts instead of the level stack. Each layout is turned
            // into a prefab.
            game.canContainers = Enumerable.Range(0, 4).Select(k =>
            {
                var layout = Make("layout" + (k + 1), new Vector3(-10, 0, 5));
                // Can spacing grows with k: layout 1 (k = 0) puts cans at x -1, 0 and 1, while
                // layout 4 (k = 3) puts them at -1.9, 0 and 1.9. The middle can is raised to 4.2
                // in layouts 2 and 4 (odd k).
                for (int i = 0; i < 3; i++) Can("can" + (i + 1), new Vector3((i - 1) * (1 + k * 0.3f), i == 1 ? 3 + k % 2 * 1.2f : 3, 0), layout.transform);
                return layout.MakePrefab();
            }).ToArray();
        }
        Shape("backdrop", new Vector3(-10, 8, 25), new Vector3(30, 12, 0.1f), null, false).AddComponent<ScrollingUVs>().uvAnimationRate = new Vector2(0.1f, 0);
        var glow = Make("glow", new Vector3(-14, 7, 10));
        glow.AddComponent<GlowPlaneOrient>();
        Shape("glowLight", Vector3.zero, Vector3.one, glow.transform, false);
        Shape("prop", new Vector3(-6, 8, 15), Vector3.one, null, false).AddComponent<RandomRotation>();
        var windmill = Shape("windmill", new Vector3(-16, 6, 15), Vector3.one, null, false);
        // The clip is null. Only the name "spin" matters, because slowAnimationSpeed looks the
        // state up by animName.
        windmill.AddComponent<Animation>().AddClip(null, "spin");
        var slow = windmill.AddComponent<slowAnimationSpeed>();
        slow.animName = "spin";
        slow.speed = 0.3f;

        var score = Make("scoreCard", new Vector3(-1.5f, 7, 0));
        score.tag = "inGameScore";
        var display = score.AddComponent<ScoreDisplayer>();
        // The card slides between y 4.5 (shown) and y 9 (hidden). The ballsLeft text sits left of
        // the points text.
        display.showAtPosition = new Vector3(-1.5f, 4.5f, 0);
        display.hideAtPosition = new Vector3(-1.5f, 9, 0);
        display.ballCountTextMesh = Text("ballsLeft", new Vector3(-0.6f, 0, -0.1f), score.transform);
        display.pointsCountTextMesh = Text("points", new Vector3(0.6f, 0, -0.1f), score.transform);
        game.scoreCard = score;

        var message = Make("message", Vector3.zero).AddComponent<messageDisplayer>();
        message.tweenStartPosition = new Vector3(-8, 2.5f, 0);
        message.tweenShowPosition = new Vector3(0, 2.5f, 0);
        message.tweenEndPosition = new Vector3(8, 2.5f, 0);
        // The message object is at the origin, so the slider starts at world (-8, 2.5, 0). The
        // tween targets are 8 apart on each side of centre.
        message.sliderParent = Make("slider", message.tweenStartPosition, message.transform).transform;
        message.messageDisplayerTextMesh = Text("messageText", new Vector3(0, 0, -0.2f), message.sliderParent);
        // The shadow sits 0.05 right of, 0.05 below and behind the main text.
        message.messageDisplayerShadowTextMesh = Text("messageShadow", new Vector3(0.05f, -0.05f, -0.1f), message.sliderParent);
        game.messageDisplayerObject = message.gameObject;

        var ui = Make("UI", Vector3.zero);
        ui.tag = "uiControl";
        var uic = ui.AddComponent<UIControl>();
        // The UI camera is at (0,0,-10) with the default 60° field of view. At that distance it
        // sees up to tan 30° × 10 ≈ 5.77 above and below centre.
        uic.uiCam = Cam("UICamera", new Vector3(0, 0, -10), false);
        Button("Pause", new Vector3(2.4f, 5, 0));
        uic.pauseBoard = Make("pauseBoard", new Vector3(4, 0, 0));
        // Resume, Restart and Home are stacked at y 1, 0 and -1, just in front of the board.
        foreach (var (name, y) in new[] { ("Resume", 1f), ("Restart", 0f), ("Home", -1f) }) Button(name, new Vector3(0, y, -0.1f), uic.pauseBoard.transform);
        uic.fullBlackTransBackGround = Shape("darkBackground", new Vector3(0, 0, 0.5f), new Vector3(8, 12, 0.1f), null, false);
        uic.fullBlackTransBackGround.SetActive(false);
        // The final card (y 12) and the level card (y -12) start beyond the 5.77 half-height the
        // UI camera sees.
        uic.finalScoreCard = Make("finalCard", new Vector3(0, 12, 0));
        Button("Again", new Vector3(-1, -1.5f, -0.1f), uic.finalScoreCard.transform);
        Button("Home", new Vector3(1, -1.5f, -0.1f), uic.finalScoreCard.transform);
        uic.currentScoreTextMesh = Text("currentScore", new Vector3(0, 1, -0.1f), uic.finalScoreCard.transform);
        uic.bestScoreTextMesh = Text("bestScore", new Vector3(0, 0, -0.1f), uic.finalScoreCard.transform);

        uic.leveScoreCard = Make("levelCard", new Vector3(0, -12, 0));
        var stars = Make("starGroup", new Vector3(0, 2, 0), uic.leveScoreCard.transform).AddComponent<starDisplayController>();
        stars.starObjs = new[] { -1, 0, 1 }.Select(x => Shape("star", new Vector3(x, x == 0 ? 0.3f : 0, -0.1f), Vector3.one * 0.8f, stars.transform, false)).ToArray();
        // These are three zero vectors at this point.
        stars.originalScale = new Vector3[3];
        uic.displaystars = stars;
        uic.LevelRankStatus = Text("rank", new Vector3(0, 0.8f, -0.1f), uic.leveScoreCard.transform);
        uic.LevelRankStatus.gameObject.SetActive(false);
        var buttons = Make("levelButtons", new Vector3(0, -20, 0), uic.leveScoreCard.transform);
        // The same levelButtons object is given to both UIControl and the star display.
        uic.ButtonGroup_levelMode = stars.ButtonGroup = buttons;
        uic.nextButton = Button("Next", new Vector3(1.2f, -1.5f, -0.1f), buttons.transform);
        var restart = Button("Restart", new Vector3(0, -1.5f, -0.1f), buttons.transform);
        Button("Home", new Vector3(-1.2f, -1.5f, -0.1f), buttons.transform);

        var tutorial = Make("tutorial", new Vector3(0, -2, -1));
        tutorial.AddComponent<TutorialDestroy>();
        Text("tutorialText", Vector3.zero, tutorial.transform, "Swipe up to throw");
        uic.tutorialObject = tutorial.MakePrefab();

        var ads = Make("enableAd", Vector3.zero).AddComponent<enableAd>();
        // In casual mode restartTex is left unset.
        if (levels) ads.restartTex = restart.AddComponent<GUITexture>();
    }
}
