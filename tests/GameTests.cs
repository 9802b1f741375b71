// Each test plays the game through the player, with its scenes and typed commands, from a fresh
// engine; the engine is global state, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Play turns a script of semicolon-separated commands into one command per line for Player.Run and
/// returns everything printed. Lines, Positions and Shows pick facts out of that transcript by line
/// prefix or content. Newest, GameObject.Find and Engine.objects read the live objects that the
/// engine still holds after Run returns. Reads made after a Play therefore see the objects that
/// this most recent Play left behind. Several tests call Play twice and assert on each run
/// separately.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Commands reach Player.Run one per line because each ';' becomes '\n', so "wait 1;where Ball"
    /// is two commands. The scene and seed go through as given, with seed 1 when none is named.
    /// </summary>
    static string Play(string commands, string scene = null, int seed = 1)
    {
        var output = new StringWriter();
        Player.Run(new StringReader(commands.Replace(';', '\n')), output, scene, seed);
        // Dropping '\r' lets Lines, Shows and the '\n' splits in the tests match whole lines. It
        // also lets EndsWith checks such as "quit" hold whatever line ending the writer used.
        return output.ToString().Replace("\r", "");
    }

    static string[] Lines(string output, string start)
    {
        // Keeps the lines that start with the prefix and cuts the prefix off: "texts: ballsLeft
        // ..." read with "texts: " gives "ballsLeft ...". A short prefix such as "Ball" also takes
        // in lines for "Ball(Clone)".
        return output.Split('\n').Where(l => l.StartsWith(start)).Select(l => l.Substring(start.Length)).ToArray();
    }

    // What `where` printed for the object, in order.
    static Vector3[] Positions(string output, string name)
    {
        // Takes the text between the first "at (" and the next ')' and parses its three ",
        // "-separated numbers, so a line reading "Main Camera at (0, 15, -10) ..." becomes (0, 15,
        // -10). Every line with the prefix must carry "at (", or float.Parse throws.
        return Lines(output, name).Select(l => l.Substring(l.IndexOf("at (") + 4).Split(')')[0].Split(", ").Select(float.Parse).ToArray())
            .Select(v => new Vector3(v[0], v[1], v[2])).ToArray();
    }

    /// <summary>
    /// Names such as "layout4(Clone)" still match the prefix "layout". The highest serial wins,
    /// taken as the most recently made object, and Last throws when nothing matches.
    /// </summary>
    static GameObject Newest(string name) { return Engine.objects.Where(g => g.name.StartsWith(name)).OrderBy(g => g.serial).Last(); }

    // Throws at a can and lets the ball touch the floor, until the next ball is ready.
    static string Throws(int balls) { return string.Concat(Enumerable.Repeat(";swipe can;wait 0.9;hit Ball floor;wait 2.5", balls)); }

    [Fact]
    public void SplashFadesInSpinsAndGoesToTheMenu()
    {
        // After 0.2 s the splash is still up, and the logo's alpha must lie strictly inside 0.1 to
        // 0.99, midway through its fade.
        Assert.DoesNotContain("mainMenu", Play("wait 0.2"));
        Assert.InRange(GameObject.Find("logo").renderer.material.color.a, 0.1f, 0.99f);
        // A rotation's w is the cosine of half its angle, so w < 0.9 means the ring has turned
        // more than about 52 degrees.
        Assert.True(GameObject.Find("ring").transform.rotation.w < 0.9f);
        // These are three separate runs: 1.1 s alone reaches the menu, a click ends the splash
        // early, and Escape leaves "quit" as the last output.
        Assert.Contains("loaded mainMenu", Play("wait 1.1"));
        Assert.Contains("loaded mainMenu", Play("click 10 10;wait 0.1"));
        Assert.EndsWith("quit", Play("key Escape;wait 2").Trim());
    }

    [Fact]
    public void MenuMovesBetweenPanelsAndLoadsTheChosenMode()
    {
        // Five `where Main` commands give five Main Camera lines. The `where casualMode` lines
        // begin with "casualMode at" and stay out of that list.
        var o = Play("wait 1;where Main;wait 3;where Main;click Play;wait 1;where Main;where casualMode;click l-e-v-e-l-Mode;wait 1;where Main;where casualMode;"
            + "click casualMode;wait 0.5;where Main;wait 1", "mainMenu");
        // The camera holds (0, 15, -10) at 1 s and sits at (0, 1, -10) by 4 s. It moves to x = -10
        // after Play, stays there after the l-e-v-e-l-Mode click, and goes to x = 10 once
        // casualMode is clicked.
        Assert.Equal(new[] { new Vector3(0, 15, -10), new Vector3(0, 1, -10), new Vector3(-10, 15, -10), new Vector3(-10, 15, -10), new Vector3(10, 15, -10) },
            Positions(o, "Main Camera"));
        Assert.EndsWith("loaded casualMode", o.Trim());
        // The casualMode button itself must have moved between its two reports, taken before and
        // after the l-e-v-e-l-Mode click.
        Assert.NotEqual(Lines(o, "casualMode at")[0], Lines(o, "casualMode at")[1]);
    }

    [Fact]
    public void MenuCreditsStorePagesAndEscape()
    {
        // Only one `show` runs, so Single fails if the credits panel prints no texts line or more
        // than one.
        var o = Play("wait 4;click Credits;wait 1;show;click BackToMainMenu;wait 1;click More;click Review;where Main;key Escape;wait 1;where Main;key Escape", "mainMenu");
        Assert.Contains("credits \"Made with care\"", Lines(o, "texts: ").Single());
        // More and Review each print an "open" line carrying a store page address.
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Studio", o);
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.examplestudio.strikingCan", o);
        // The first Escape from the menu takes the camera from (0, 1, -10) back to (0, 15, -10)
        // without quitting; only the second Escape ends the run with "quit".
        Assert.Equal(new[] { new Vector3(0, 1, -10), new Vector3(0, 15, -10) }, Positions(o, "Main Camera"));
        Assert.EndsWith("quit", o.Trim());
    }

    [Fact]
    public void SwipeThrowsTheBallInAnArcToThePointUnderTheRelease()
    {
        var o = Play("wait 1.4;where Ball;wait 3;where Ball;swipe can;wait 0.2;where Ball;swipe wall-left;wait 1;where Ball", "casualMode");
        // The four samples come at 1.4 s, 4.4 s, 0.2 s after the throw and 1.2 s after it. The arc
        // check compares the share of the total rise with the share of z travel over the first 0.2
        // s. For example, 60% of the rise with 25% of the z travel passes, since 0.6 > 2 × 0.25.
        var at = Positions(o, "Ball");
        // At 1.4 s the ball is still below its resting place, at y = -1.
        Assert.Equal(new Vector3(-10, -1, -10), at[0]);
        Assert.True(Newest("Ball").transform.localScale.x == 1 && at[1].Equals(new Vector3(-10, 1, -10)));
        // A second swipe in flight does not turn the ball.
        var can = Newest("can3").transform.position;
        Assert.True((at[3] - new Vector3(can.x, can.y, can.z - 0.5f)).magnitude < 0.5f);
        // The ball rises fast and moves on at an even pace: an arc.
        Assert.True((at[2].y - at[1].y) / (at[3].y - at[1].y) > 2 * (at[2].z - at[1].z) / (at[3].z - at[1].z));

        // A 10-pixel swipe, from 320 500 to 330 510, throws nothing, so the first sample still has
        // the ball at rest. After the hit on wall-right the two later samples match, so the ball
        // stays where it stopped. The hit also sets the wallHit clip on "Ball - 1".
        o = Play("wait 4;swipe 320 500 330 510;wait 1;where Ball;swipe can;wait 0.2;hit Ball wall-right;where Ball;wait 1;where Ball", "casualMode");
        at = Positions(o, "Ball");
        Assert.Equal(new Vector3(-10, 1, -10), at[0]);
        Assert.Equal(at[1], at[2]);
        Assert.Equal("wallHit", GameObject.Find("Ball - 1").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void LongerSwipeFliesFaster()
    {
        // Each call is a fresh game that swipes to 320 568 and samples z 0.78 s later. From 640 0
        // the swipe is about 652 px long (√(320² + 568²)); from 0 700 it is about 346 px (√(320² +
        // 132²)). The longer swipe must be ahead by more than 0.5.
        Func<string, float> z = start => Positions(Play("wait 4;swipe " + start + " 320 568;wait 0.78;where Ball", "casualMode"), "Ball")[0].z;
        Assert.True(z("640 0") > z("0 700") + 0.5f);
    }

    [Fact]
    public void HitCanIsPushedScoresOnceAndTheNextBallComes()
    {
        // Two `show` commands give two texts lines. The first, 2 s after can2 is hit, has no point
        // yet but carries a speed message. The second follows two gone can2 commands and can2
        // landing on the floor, yet it counts only one point.
        var o = Play("wait 4;swipe can;wait 1;hit Ball can2;wait 2;show;gone can2;gone can2;hit can2 floor;wait 0.5;show", "casualMode");
        var texts = Lines(o, "texts: ");
        Assert.StartsWith("ballsLeft \"9\" | points \"0\" | messageText \"Speed <color=red>:</color> ", texts[0]);
        Assert.StartsWith("ballsLeft \"9\" | points \"1\"", texts[1]);
        // Newest returns the can2 that the engine still holds after Play, and its velocity shows
        // it was pushed.
        Assert.True(Newest("can2").rigidbody.velocity.magnitude > 0);
        // The second colliders line lists the next ball, "Ball - 1(Clone)".
        Assert.Contains("Ball - 1(Clone)", Lines(o, "colliders: ")[1]);
    }

    [Fact]
    public void CansOnAPlatformHoldStillUntilHitAndSideObjectsKnockCansOff()
    {
        // The first run only checks that can3 starts kinematic. The second is a new game in which
        // sideBox knocks can1 onto the floor.
        Play("wait 3", "level-1");
        Assert.True(Newest("can3").rigidbody.isKinematic);
        var o = Play("wait 3;hit can1 sideBox;hit can1 floor;wait 0.1;show;gone can1;hit can3 Ball;wait 0.5;show", "level-1");
        // Both texts lines must show one point, so the later gone can1 adds nothing. ballsLeft
        // stays 3 because no ball was thrown.
        Assert.All(Lines(o, "texts: "), texts => Assert.StartsWith("ballsLeft \"3\" | points \"1\"", texts));
        // A Ball touching can3 releases it from its kinematic hold.
        Assert.False(Newest("can3").rigidbody.isKinematic);
    }

    [Fact]
    public void SpecialCansGiveBallsForceAndExplosions()
    {
        // The bonus script throws seven balls, then clears the three cans. With seed 11 the next
        // layout holds the special cans named in colliders[0]. The show lines fall after clearing,
        // after canXtra, after canForce, and then 0.1 s and 0.4 s after the last throw.
        var bonuses = "wait 3" + Throws(7) + ";gone can1;gone can2;gone can3;wait 1;show;hit Ball canXtra;wait 0.5;show;where xtraPopUp;hit Ball canForce;wait 0.5;show;wait 3.5";
        var o = Play(bonuses + ";swipe can;wait 0.1;show;wait 0.3;show", "casualMode", 11);
        var colliders = Lines(o, "colliders: ");
        Assert.Contains("canExplosive, canXtra, canForce", colliders[0]);
        var texts = Lines(o, "texts: ");
        Assert.StartsWith("ballsLeft \"5\" | points \"3\" | messageText \"Added <color=red>Xtra</color> Ball\"", texts[1]);
        Assert.Contains("messageText \"Added <color=red>Force</color> Ball\"", texts[2]);
        Assert.True(Positions(o, "xtraPopUp")[0].z > -5);
        // No PopUp object is left after the final 3.5 s wait.
        Assert.Null(Engine.objects.FirstOrDefault(g => g.name.Contains("PopUp")));
        var ball = Newest("Ball");
        Assert.Equal("forceBall", ball.renderer.sharedMaterial.name);
        Assert.True(ball.GetComponent<AudioSource>().loop && ball.GetComponent<AudioSource>().clip.name == "force");
        // colliders[3] is taken 0.1 s after the throw and colliders[4] 0.4 s after, so Rotar
        // appears only in the later list.
        Assert.DoesNotContain("Rotar", colliders[3]);
        Assert.Contains("Rotar", colliders[4]);
        // The force ball's first child has turned: w < 0.99 means more than about 16 degrees.
        Assert.True(ball.transform.GetChild(0).localRotation.w < 0.99f);

        // The same seed and bonus script bring up the same layout again. Hitting canExplosive
        // moves the camera off x = -10 within 0.3 s.
        o = Play(bonuses + ";swipe can;wait 0.9;hit Ball canExplosive;wait 0.3;where Main;wait 3", "casualMode", 11);
        Assert.NotEqual(-10, Positions(o, "Main Camera")[0].x);
        // Single requires exactly one object named "can" with its renderer off. It ends up scaled
        // to (4.4, 5, 4.5) and moved to local y = -100.
        var exploded = Engine.objects.Single(g => g.name == "can" && !g.renderer.enabled);
        Assert.Equal(new Vector3(4.4f, 5, 4.5f), exploded.transform.localScale);
        Assert.Equal(-100, exploded.transform.localPosition.y);
    }

    [Fact]
    public void CasualGameEndsOnTheFinalCardWithTheBestScoreWhichOpensLevelMode()
    {
        var o = Play("wait 3;show;gone can1;gone can2;gone can3;wait 1;show" + Throws(11) + ";wait 2;show;"
            + "click Home;wait 4;click Play;wait 1;click l-e-v-e-l-Mode;wait 1;click level-3;wait 1.5", "casualMode");
        var texts = Lines(o, "texts: ");
        // A casual game starts with 10 balls. Clearing the three cans adds an Xtra ball, giving 11
        // balls and 3 points, and Throws(11) then spends them all.
        Assert.StartsWith("ballsLeft \"10\"", texts[0]);
        Assert.StartsWith("ballsLeft \"11\" | points \"3\" | messageText \"Added <color=red>Xtra</color> Ball\"", texts[1]);
        // The end card shows this game's score as the best, and BestScore=3 is the last prefs
        // line.
        Assert.Equal("currentScore \"3\" | bestScore \"3\"", texts[2]);
        Assert.Equal("BestScore=3", Lines(o, "prefs: ").Last());
        // Loading level-3 from the level menu shows that level mode opened after the game.
        Assert.Contains("loaded level-3", o);
    }

    [Fact]
    public void CasualLayoutsStartAgainAtTheFourth()
    {
        // Four rounds of clearing three cans, 2.5 s apart, add one ball each: 10 + 4 = 14. The
        // newest layout is layout4(Clone), and no exception is printed.
        var o = Play("wait 3" + string.Concat(Enumerable.Repeat(";gone can1;gone can2;gone can3;wait 2.5", 4)) + ";show", "casualMode");
        Assert.StartsWith("ballsLeft \"14\"", Lines(o, "texts: ").Single());
        Assert.Equal("layout4(Clone)", Newest("layout").name);
        Assert.DoesNotContain("Exception", o);
    }

    [Fact]
    public void LevelClearedWithOneBallGetsThreeStarsAndNextLoadsTheNextLevel()
    {
        // One throw hits can1, then the rest are cleared. This gives rank Excellent and saves
        // level-4=3; the star line ends with scale 0.8 and active, and Next loads level-5.
        var o = Play("wait 3;swipe can1;wait 0.9;hit Ball can1;gone can1;gone can2;gone can3;wait 5;show;where star;click Next;wait 0.1", "level-4");
        Assert.Equal("rank \"Excellent\"", Lines(o, "texts: ").Single());
        Assert.Equal("level-4=3", Lines(o, "prefs: ").Single());
        Assert.EndsWith("scale (0.80, 0.80, 0.80) active", Lines(o, "star at").Single());
        Assert.Contains("loaded level-5", o);
    }

    [Fact]
    public void FailedLevelSavesMinusOneHidesNextAndTheMenuShowsItsLock()
    {
        // Three throws with no hit use up level-2's balls. Rank No Star saves -1, and the Next
        // button is reported inactive.
        var o = Play("wait 3" + Throws(3) + ";wait 4;show;where Next;key Escape;wait 0.1", "level-2");
        Assert.Equal("rank \"No Star\"", Lines(o, "texts: ").Single());
        Assert.Equal("level-2=-1", Lines(o, "prefs: ").Single());
        Assert.EndsWith("inactive", Lines(o, "Next at").Single());
        // After Escape, the menu's level-2 entry shows the "0 stars" texture on its first child
        // and keeps its second child active.
        var level = GameObject.Find("level-2").transform;
        Assert.Equal("0 stars", level.GetChild(0).renderer.material.mainTexture.name);
        Assert.True(level.GetChild(1).gameObject.activeSelf);

        // A worse replay keeps the stars earned before.
        o = Play("wait 3;gone can1;gone can2;gone can3;wait 5;click Restart;wait 3" + Throws(3) + ";wait 4;show", "level-2");
        // The replay clears the level first, saving 3, then fails after Restart. Only one prefs
        // line is printed, level-2=3, so the failed replay wrote no lower value.
        Assert.Equal("level-2=3", Lines(o, "prefs: ").Single());
    }

    [Fact]
    public void NextAfterTheLastLevelGoesToTheFirstScene()
    {
        // Next on level-9 loads splash and then mainMenu straight after. The level-9 entry shows
        // "3 stars", and its second child is inactive.
        var o = Play("wait 3;gone can1;gone can2;gone can3;wait 5;click Next;wait 1.2", "level-9");
        Assert.Contains("loaded splash\nloaded mainMenu", o);
        var level = GameObject.Find("level-9").transform;
        Assert.Equal("3 stars", level.GetChild(0).renderer.material.mainTexture.name);
        Assert.False(level.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void PauseFreezesTheGameAndTheBoardRestartsOrGoesHome()
    {
        var o = Play("wait 0.5;click Pause;wait 3;where pauseBoard;where Ball;show;key Escape;wait 1.5;where pauseBoard;where Ball;key Escape;wait 1.5;"
            + "click Restart;wait 0.1;touch 3;wait 0.1;click Pause;wait 1.5;click Home;wait 0.1", "casualMode");
        // Paused at 0.5 s, the board sits at the origin 3 s later. After Escape and 1.5 s it is at
        // (4, 0, 0).
        Assert.Equal(new[] { Vector3.zero, new Vector3(4, 0, 0) }, Positions(o, "pauseBoard"));
        // The single show, taken while paused, lists the board's three buttons last.
        Assert.EndsWith("Resume, Restart, Home", Lines(o, "colliders: ").Single());
        // Only two lines mention Ball: no Ball exists yet while the game is paused, and a
        // Ball(Clone) exists after resuming.
        Assert.Equal(new[] { "? no object Ball", "Ball(Clone)" }, o.Split('\n').Where(l => l.Contains("Ball")).Select(l => l.Split(" at ")[0]));
        // The loaded lines come in this order: casualMode three times, then mainMenu from Home.
        Assert.Equal(new[] { "casualMode", "casualMode", "casualMode", "mainMenu" }, Lines(o, "loaded "));
    }

    [Fact]
    public void TutorialShowsForANewPlayerAndALongSwipeClosesIt()
    {
        // The tutorial is absent at 1.5 s and shown at 3 s. A 100 px swipe (500 to 600) keeps it,
        // and a 400 px swipe (200 to 600) closes it.
        var o = Play("wait 1.5;show;wait 1.5;show;swipe 320 500 320 600;wait 0.1;show;swipe 320 200 320 600;wait 0.1;show", "casualMode");
        var texts = Lines(o, "texts: ");
        Assert.DoesNotContain("tutorialText", texts[0]);
        Assert.Contains("tutorialText \"Swipe up to throw\"", texts[1]);
        Assert.Contains("tutorialText", texts[2]);
        Assert.DoesNotContain("tutorialText", texts[3]);
    }

    static string Shows(string output)
    {
        // Keeps each line containing " show", in output order, leaves out "no ad ready" lines, and
        // joins the rest with ", ".
        return string.Join(", ", output.Split('\n').Where(l => l.Contains(" show") && !l.Contains("no ad ready")));
    }

    [Fact]
    public void EndOfAGameShowsAFullScreenAdChartboostFirst()
    {
        // Ten throws end the casual game. The end must print the full-ad call, then the Chartboost
        // cache and show lines, in that order. Over the whole run "started ads" appears twice and
        // "Heyzap start" once.
        var o = Play("wait 4;click Play;wait 1;click casualMode;wait 4" + Throws(10) + ";wait 1;click Home;wait 2", "mainMenu");
        Assert.Contains("Android full add called\nChartboost interstitial cached: True\nChartboost interstitial show\n", o);
        Assert.Equal(2, o.Split("started ads").Length - 1);
        Assert.Equal(1, o.Split("Heyzap start").Length - 1);
    }

    [Fact]
    public void AdsComeAtMostOnceIn20SecondsAndAdMobAtMostFiveTimes()
    {
        // Eight games are each preceded by a wait of 0, 12, 50, 75 … 175 s, then ten throws and
        // Again. The eight game ends give seven full-ad calls. The shows run Chartboost once,
        // AdMob five times, then Heyzap rewarded.
        var games = Enumerable.Range(0, 8).Select(k => ";wait " + (k == 1 ? 12 : 25 * k) + Throws(10) + ";wait 2;click Again;wait 0.1");
        var o = Play("wait 4;click Play;wait 1;click casualMode;wait 4" + string.Concat(games), "mainMenu");
        Assert.Equal(7, o.Split("Android full add called").Length - 1);
        Assert.Equal("Chartboost interstitial show, " + string.Concat(Enumerable.Repeat("AdMob interstitial show, ", 5)) + "Heyzap rewarded show", Shows(o));
    }

    [Fact]
    public void GSavesNumberedScreenshots()
    {
        // Two G presses come at once and a third after 1.2 s. The "number" pref then counts three
        // shots, named ScreenShot-640X1136-0 to -2.
        Play("key G;key G;wait 1.2;key G");
        Assert.Equal(3, PlayerPrefs.GetInt("number", 0));
        for (int n = 0; n < 3; n++)
        {
            // Each file is deleted right after it is read, before the check. Bytes 0–3 and 16–23
            // are compared with a fixed twelve-byte table.
            var png = File.ReadAllBytes("ScreenShot-640X1136-" + n + ".png");
            File.Delete("ScreenShot-640X1136-" + n + ".png");
            Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 2, 128, 0, 0, 4, 112 }, png.Take(4).Concat(png.Skip(16).Take(8)).ToArray());
        }
    }

    static Material EffectMaterial(ImageEffectBase effect)
    {
        // Reads the non-public instance property "material" by reflection. GetProperty returns
        // null when no such property exists, and the GetValue call then throws.
        return (Material)typeof(ImageEffectBase).GetProperty("material", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(effect);
    }

    [Fact]
    public void CameraEffectsPassTheirSettingsAndTurnOffWithoutAShader()
    {
        Play("wait 0.1", "casualMode");
        var cam = Camera.main.gameObject;
        // The angle is set after the scene starts, and one Engine.Step must pass before the
        // material holds 90 in _Angle.
        cam.GetComponent<TwirlEffect>().angle = 90;
        Engine.Step();
        Assert.Equal(90, EffectMaterial(cam.GetComponent<TwirlEffect>()).GetFloat("_Angle"));
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.3f, 0.3f), EffectMaterial(cam.GetComponent<TwirlEffect>()).GetVector("_CenterRadius"));
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.4f, 0.4f), EffectMaterial(cam.GetComponent<VortexEffect>()).GetVector("_CenterRadius"));
        Assert.Equal("ramp", EffectMaterial(cam.GetComponent<GrayscaleEffect>()).GetTexture("_RampTex").name);
        Assert.Equal("ramp", EffectMaterial(cam.GetComponent<ColorCorrectionEffect>()).GetTexture("_RampTex").name);
        Assert.True(cam.GetComponent<SepiaToneEffect>().enabled);
        // A TwirlEffect added at run time, beside the scene's own, is disabled after one step.
        var bare = cam.AddComponent<TwirlEffect>();
        Engine.Step();
        Assert.False(bare.enabled);
    }

    [Fact]
    public void PlatformsTexturesGlowPlanesPropsAndAnimationsMove()
    {
        // Sixty `where platfrom` samples are taken 0.1 s apart, 6 s in all. x must pass below
        // -12.9, come back above -7.1, then pass below again.
        var o = Play("wait 0.1" + string.Concat(Enumerable.Repeat(";where platfrom;wait 0.1", 60)), "level-3");
        var x = Positions(o, "platfrom").Select(p => p.x).ToList();
        int there = x.FindIndex(v => v < -12.9f), back = x.FindIndex(there, v => v > -7.1f);
        Assert.True(there > 0 && back > there && x.FindIndex(back, v => v < -12.9f) > back);
        Assert.False(Newest("waypoint").renderer.enabled);
        Assert.True(Newest("backdrop").renderer.material.GetTextureOffset("_MainTex").x > 0.5f);
        // |y| > 0.99 on a quaternion means a turn close to 180 degrees about the y axis.
        Assert.True(Math.Abs(Newest("glow").transform.rotation.y) > 0.99f);
        var turn = Newest("prop").transform.rotation;
        // 2·atan2(z, w) in degrees is taken as the turn about z; for example, z = 0.383 and w =
        // 0.924 give 45. The prop must sit at 45, 90, 135 or 180.
        var degrees = Math.Round(Math.Atan2(turn.z, turn.w) * 360 / Math.PI);
        Assert.True(degrees % 45 == 0 && degrees >= 45 && degrees <= 180);
        Assert.Equal(0.3f, Newest("windmill").GetComponent<Animation>()["spin"].speed);
    }

    [Fact]
    public void MusicSurvivesSceneLoadsOnce()
    {
        // This run goes from the splash through the menu, a casual game, pause and Home, loading
        // several scenes. Afterwards exactly one music object and one screenshot object remain.
        Play("wait 4;click Play;wait 1;click casualMode;wait 2;click Pause;wait 1.5;click Home;wait 0.5");
        Assert.Equal(1, Engine.objects.Count(g => g.name == "music"));
        Assert.Equal(1, Engine.objects.Count(g => g.name == "screenshot"));
    }
}
