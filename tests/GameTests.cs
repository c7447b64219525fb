/*
 * Plays the game end to end through its text front end: each test builds a fresh Game under a
 * seeded random generator and a temporary preferences file, sends commands such as "click Name",
 * "tap right", "wait 0.5", "ad" and "offline" through Do, and checks the returned screen text with
 * substring, regex and parsed-number assertions. The constructor wipes stored data and restores
 * network reachability before the first launch. Parallel runs are off for the assembly because
 * PlayerPrefs, Random, Application, Advertisement and ShareSheet are static and would leak between
 * tests. Value, Platforms and CameraX pull single readings out of a screen by its line labels.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scene of the start as a player would, with its own stored data and a fixed
/// seed, under which the hops right, left, right, left, left all land.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Replaced by every Launch, so Do always acts on the game launched last.
    /// </summary>
    Game game;

    /// <summary>
    /// Setting Path drops the cached dictionary, so DeleteAll empties and writes the file at this
    /// path and no gold, best score or hero from an earlier test survives; reachability is static
    /// and is put back for the same reason.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "jump-game-tests.json");
        PlayerPrefs.DeleteAll();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Launch();
    }

    /// <summary>
    /// Seeds before constructing the Game so the layout it draws repeats; under seed 2 the second
    /// hop, to the left, misses. Calling it again mid-test keeps the preferences file, which is how
    /// a restart of the program is imitated.
    /// </summary>
    string Launch(int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        game = new Game();
        return game.Screen();
    }

    /// <summary>
    /// Runs the commands in order and returns only the last screen; with no commands it returns
    /// null.
    /// </summary>
    string Do(params string[] commands)
    {
        string screen = null;
        foreach (var command in commands) screen = game.Do(command);
        return screen;
    }

    /// <summary>
    /// Half a second lets a hop land before the screen is read; a missed hop needs a further wait
    /// 1.5 to reach the End screen.
    /// </summary>
    string Hop(string side) => Do("tap " + side, "wait 0.5");

    /// <summary>Stands still until the camera leaves the platform behind and the player falls.</summary>
    string Die() => Do("wait 6");

    /// <summary>
    /// Each entry is an x position with an optional tag, as in "12.20(press)", parsed in invariant
    /// culture from the text before the bracket; an empty platforms line gives an empty array.
    /// </summary>
    static float[] Platforms(string screen) =>
        Value(screen, "platforms").Split(' ', System.StringSplitOptions.RemoveEmptyEntries)
            .Select(p => float.Parse(p.Split('(')[0], CultureInfo.InvariantCulture)).ToArray();

    /// <summary>
    /// Anchors at the start of a line, so "camera" turns "camera: x 0.00, speed 3.50" into "x 0.00,
    /// speed 3.50"; a missing line gives an empty string.
    /// </summary>
    static string Value(string screen, string line) => Regex.Match(screen, "^" + line + ":(.*)$", RegexOptions.Multiline).Groups[1].Value.Trim();

    /// <summary>
    /// Reads "camera: x -3.20, speed 3.50" as -3.2.
    /// </summary>
    static float CameraX(string screen) => float.Parse(Regex.Match(screen, @"camera: x ([-\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

    /// <summary>
    /// Values are stored before Launch so the new Game reads them from the file; the Start screen
    /// plays no music.
    /// </summary>
    [Fact]
    public void LaunchShowsStoredGoldAndBestScoreAndABackground()
    {
        PlayerPrefs.SetInt("gold", 1234);
        PlayerPrefs.SetInt("maxScoreRecord", 56);
        string screen = Launch();
        Assert.StartsWith("screen: Start[", screen);
        Assert.Contains("GoldNum=\"1234\" Highscore=\"56\"", screen);
        Assert.Contains(" logo ", screen);
        Assert.Matches(@"background: BG[123] ", screen);
        Assert.Equal("off", Value(screen, "music"));
    }

    [Fact]
    public void StartShowsThePlayScreenTheHeroTwentyPlatformsAndMusic()
    {
        string screen = Do("click StartGameBtn");
        Assert.StartsWith("screen: Play[", screen);
        Assert.DoesNotContain("Start[", screen);
        Assert.DoesNotContain(" logo", screen);
        Assert.Equal("Hero0 at (0.00, 0.00, 0.00)", Value(screen, "player"));
        Assert.Equal(20, Platforms(screen).Length);
        Assert.Equal("FinalBg (loop)", Value(screen, "music"));
    }

    /// <summary>
    /// Under seed 1 the first tap plays BigJump and starts the camera at speed 3.50 while it still
    /// sits at x 0; the first landing takes the score from 0 to 2 at x 4, and later hops add one
    /// each.
    /// </summary>
    [Fact]
    public void HopsScoreOneAndTwoAndTheFirstStartsTheScrolling()
    {
        Do("click StartGameBtn");
        string screen = Do("tap right");
        Assert.Equal("BigJump", Value(screen, "sounds"));
        Assert.Contains("camera: x 0.00, speed 3.50", screen);
        screen = Do("wait 0.5");
        Assert.Contains("Score=\"2\"", screen);
        Assert.StartsWith("Hero0 at (4.00, 0.00", Value(screen, "player"));
        Assert.Matches(@"background: BG\d offset 1\.00", screen);
        screen = Do("tap left");
        Assert.Equal("SmallJump", Value(screen, "sounds"));
        Assert.Contains("(smallDuang)", screen);
        screen = Do("wait 0.5");
        Assert.Contains("Score=\"3\"", screen);
        Assert.Contains("(press)", screen);
        Assert.Contains("Score=\"4\"", Hop("left"));
    }

    /// <summary>
    /// Empty stored data starts gold at 500000 (see the ad tests), so 500010 means the full bar at
    /// score 5 paid and saved 10; the camera gains 0.10 speed, and the tip and gold animation are
    /// gone within 1.5 s.
    /// </summary>
    [Fact]
    public void AFullBarPaysSavedGoldSpeedsTheCameraAndTakesANewColour()
    {
        Do("click StartGameBtn");
        Hop("right");
        Hop("left");
        string screen = Hop("right");
        Assert.Contains("Score=\"5\" AchievementProgress(fill 0, color", screen);
        Assert.DoesNotContain("color 1 1 1", screen);
        Assert.Contains("AchievementText=\"+20\" SpeedChangeTip", screen);
        Assert.Contains("speed 3.60", screen);
        Assert.Equal("AddGold", Value(screen, "sounds"));
        Assert.Equal(500010, PlayerPrefs.GetInt("gold"));
        Assert.Contains("GoldAnimation", screen);
        screen = Do("wait 1.5");
        Assert.DoesNotContain("SpeedChangeTip", screen);
        Assert.DoesNotContain("GoldAnimation", screen);
    }

    /// <summary>
    /// After seed 1's five landing hops and 2 s of scrolling the count is still 20, none lies more
    /// than 10.1 behind the camera, and the farthest is beyond the first layout's farthest.
    /// </summary>
    [Fact]
    public void PlatformsBehindTheCameraAreRecycledAheadAndTheSceneryLoops()
    {
        float[] first = Platforms(Do("click StartGameBtn"));
        foreach (var side in new[] { "right", "left", "right", "left", "left" }) Hop(side);
        string screen = Do("wait 2");
        float[] now = Platforms(screen);
        Assert.Equal(20, now.Length);
        Assert.True(now.Min() >= CameraX(screen) - 10.1f);
        Assert.True(now.Max() > first.Max());
        Assert.Contains("grass 40 20", screen);
        float mid = float.Parse(Regex.Match(screen, @"mid ([-\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
        Assert.InRange(mid, 0.01f, 1.5f);
    }

    /// <summary>
    /// Under seed 1 the seven right hops land and the left one misses, ending at score 14; camera
    /// and background readings a second later must match, so scrolling stops on the End screen.
    /// </summary>
    [Fact]
    public void AMissedHopEndsTheGameAndKeepsTheBestScore()
    {
        Do("click StartGameBtn");
        for (int hop = 0; hop < 7; hop++) Hop("right");
        Hop("left");
        string screen = Do("wait 1.5");
        Assert.StartsWith("screen: End[ GameOverImg(fill 1, color 1 1 1, alpha 1) Score(End)=\"14\" ResurgenceGoldText=\"-100\"", screen);
        Assert.Equal("GameOver (once)", Value(screen, "music"));
        Assert.Equal("Hero0 at (0.00, 0.00, 0.00)", Value(screen, "player"));
        Assert.Contains("speed 0.00", screen);
        Assert.Equal(14, PlayerPrefs.GetInt("maxScoreRecord"));
        string later = Do("wait 1");
        Assert.Equal(Value(screen, "camera"), Value(later, "camera"));
        Assert.Equal(Value(screen, "background"), Value(later, "background"));
    }

    /// <summary>
    /// From 500000 gold, 499900 shows the first revive cost 100, and the second death asks 200. The
    /// hero comes back 1.75 above the ground and drops to y 0 within a second without scoring. The
    /// greedy regex takes the last press-marked x after score 4, and the second revive must appear
    /// 10.70 beyond it: a press at 16.00 gives 26.70.
    /// </summary>
    [Fact]
    public void AReviveWithEnoughGoldPaysResumesAboveThePlatformAndScoresNothing()
    {
        Launch(2);
        Do("click StartGameBtn");
        Hop("right");
        Hop("left");
        Assert.StartsWith("screen: End[", Do("wait 1.5"));
        string screen = Do("click ResurgenceBtn");
        Assert.StartsWith("screen: Play[ Score=\"2\"", screen);
        Assert.Equal(499900, PlayerPrefs.GetInt("gold"));
        Assert.Equal("Hero0 at (12.20, 1.75, 0.00)", Value(screen, "player"));
        screen = Do("wait 1");
        Assert.Equal("Hero0 at (12.20, 0.00, 0.00)", Value(screen, "player"));
        Assert.Contains("Score=\"2\"", screen);
        float landed = float.Parse(Regex.Match(Hop("right"), @"Score=""4""[\s\S]* ([\d.]+)\(press\)").Groups[1].Value, CultureInfo.InvariantCulture);
        Assert.Contains("ResurgenceGoldText=\"-200\"", Die());
        Assert.StartsWith($"Hero0 at ({landed + 10.7f:0.00}, 1.75", Value(Do("click ResurgenceBtn"), "player"));
    }

    /// <summary>
    /// Restart zeroes score, camera position and speed, lays out 20 platforms again with one within
    /// x 3, and the next tap starts the camera at 3.50 once more.
    /// </summary>
    [Fact]
    public void RestartBeginsANewRunFromZero()
    {
        Do("click StartGameBtn");
        Hop("right");
        Hop("left");
        Hop("right");
        Die();
        string screen = Do("click RestartBtn");
        Assert.StartsWith("screen: Play[ Score=\"0\" AchievementProgress(fill 0,", screen);
        Assert.Equal("Hero0 at (0.00, 0.00, 0.00)", Value(screen, "player"));
        Assert.Equal("x 0.00, speed 0.00", Value(screen, "camera"));
        Assert.Equal(20, Platforms(screen).Length);
        Assert.True(Platforms(screen).Min() <= 3);
        Assert.Equal("FinalBg (loop)", Value(screen, "music"));
        Assert.Contains("speed 3.50", Do("tap right"));
    }

    /// <summary>
    /// The best score of 2 comes from the single landing hop; the empty platforms line shows every
    /// platform put away while the music keeps looping.
    /// </summary>
    [Fact]
    public void BackGoesToTheStartScreenAndPutsThePlatformsAway()
    {
        Do("click StartGameBtn");
        Hop("right");
        Die();
        string screen = Do("click BackBtn");
        Assert.StartsWith("screen: Start[", screen);
        Assert.Contains("Highscore=\"2\"", screen);
        Assert.Contains(" logo ", screen);
        Assert.Equal("", Value(screen, "platforms"));
        Assert.Equal("FinalBg (loop)", Value(screen, "music"));
    }

    /// <summary>
    /// A best of 50 reads 50% with level 2 and two stars; the mask closes the panel before going
    /// offline, and offline the button shows NoWebPanel for under 1.5 s instead.
    /// </summary>
    [Fact]
    public void RankShowsPercentageLevelAndStarsOnlineAndATipOffline()
    {
        PlayerPrefs.SetInt("maxScoreRecord", 50);
        Launch();
        Assert.Contains("RankPanel[ RankPanelMask RankText=\"50%\" Level2 Star1 Star2 ]", Do("click RankBtn"));
        Do("click RankPanelMask", "offline");
        string screen = Do("click RankBtn");
        Assert.DoesNotContain("RankPanel", screen);
        Assert.Contains("NoWebPanel", screen);
        Assert.DoesNotContain("NoWebPanel", Do("wait 1.5"));
    }

    /// <summary>
    /// "click Price" hits the first button of that name, so it buys Hero1 first and, once Hero1
    /// shows Use, aims at Hero2, whose 500000 is above the 499000 left, giving Tip without a
    /// BuyPanel; "click Use" picks Hero1 because Hero0 then shows Using.
    /// </summary>
    [Fact]
    public void TheShopSellsAndSwitchesHeroes()
    {
        string screen = Do("click UnlockHeroBtn");
        Assert.Contains("Hero0[ Using ] Hero1[ Price=\"1000\" ] Hero2[ Price=\"500000\" ]", screen);
        Assert.Contains("BuyPanel[ BuyPrice=\"1000\" ConfirmBtn CancelBtn ]", Do("click Price"));
        screen = Do("click ConfirmBtn");
        Assert.Contains("Hero1[ Use ] Hero2[ Price=\"500000\" ] ]", screen);
        Assert.Contains("GoldNum=\"499000\"", screen);
        Assert.Equal(499000, PlayerPrefs.GetInt("gold"));
        screen = Do("click Price");
        Assert.Contains("] Tip ]", screen);
        Assert.DoesNotContain("BuyPanel", screen);
        Assert.Contains("Hero0[ Use ] Hero1[ Using ]", Do("click Use"));
        Assert.Equal(1, PlayerPrefs.GetInt("currentHeroId"));
        Assert.StartsWith("Hero1 at", Value(Do("click UnlockPanelMask", "click StartGameBtn"), "player"));
    }

    /// <summary>
    /// The music line follows the BGM switch at once; with effects off, closing the panel plays
    /// nothing, and once they are on again it plays Press.
    /// </summary>
    [Fact]
    public void TheSwitchesTurnMusicAndSoundsOffAndOn()
    {
        Do("click StartGameBtn");
        Hop("right");
        Die();
        Do("click BackBtn", "click SettingBtn");
        string screen = Do("click BGMSwitch");
        Assert.Contains("BGMSwitch[ Off ]", screen);
        Assert.Equal("off", Value(screen, "music"));
        screen = Do("click BGMSwitch");
        Assert.Contains("BGMSwitch[ On ]", screen);
        Assert.Equal("FinalBg (loop)", Value(screen, "music"));
        screen = Do("click EffectSwich");
        Assert.Contains("EffectSwich[ Off ]", screen);
        Assert.Equal("", Value(Do("click SettingPanelMask"), "sounds"));
        Assert.Equal("", Value(Do("click SettingBtn", "click EffectSwich"), "sounds"));
        Assert.Equal("Press", Value(Do("click SettingPanelMask"), "sounds"));
    }

    [Fact]
    public void AFinishedAdGivesTenSavedGold()
    {
        Assert.Contains("GoldNum=\"500010\"", Do("ad"));
        Assert.Equal(500010, PlayerPrefs.GetInt("gold"));
    }

    /// <summary>
    /// The run scores only 2, so the shared text carries the stored best of 37.
    /// </summary>
    [Fact]
    public void ShareHandsTheBestScoreToTheShareSheet()
    {
        PlayerPrefs.SetInt("maxScoreRecord", 37);
        Launch();
        Do("click StartGameBtn");
        Hop("right");
        Die();
        Do("click ShareBtnA");
        Assert.Contains("37", ShareSheet.shared.Last());
    }

    /// <summary>
    /// Launch without the constructor's DeleteAll keeps the preferences file, so the gold left
    /// after the 1000 purchase, the best score and the chosen hero all come back.
    /// </summary>
    [Fact]
    public void GoldBestScoreAndHeroesSurviveARestartOfTheProgram()
    {
        Do("click UnlockHeroBtn", "click Price", "click ConfirmBtn", "click Use", "click UnlockPanelMask", "click StartGameBtn");
        Hop("right");
        Die();
        string screen = Launch();
        Assert.Contains("GoldNum=\"499000\" Highscore=\"2\"", screen);
        Assert.Contains("Hero0[ Use ] Hero1[ Using ] Hero2[ Price=\"500000\" ]", Do("click UnlockHeroBtn"));
        Assert.StartsWith("Hero1 at", Value(Do("click UnlockPanelMask", "click StartGameBtn"), "player"));
    }

    /// <summary>
    /// With SettingPanel and then RankPanel open, SettingPanelMask closes only RankPanel, the one
    /// opened last.
    /// </summary>
    [Fact]
    public void AMaskClosesThePopupOpenedLast()
    {
        Do("click SettingBtn");
        string screen = Do("click RankBtn", "click SettingPanelMask");
        Assert.DoesNotContain("RankPanel", screen);
        Assert.Contains("SettingPanel[", screen);
        Assert.DoesNotContain("UnlockPanel", Do("click UnlockHeroBtn", "click UnlockPanelMask"));
    }

    /// <summary>
    /// Apart from two exact values, only signs, growth and bounds are checked, so the formulas may
    /// change as long as these hold.
    /// </summary>
    [Fact]
    public void CalculateToolRules()
    {
        Assert.True(CalculateTool.GetAchievementScoreResult(1) > 0);
        Assert.True(CalculateTool.GetAchievementScoreResult(2) > CalculateTool.GetAchievementScoreResult(1));
        Assert.True(CalculateTool.GetAchievementGoldNum(1) > 0);
        Assert.Equal(0.25f, CalculateTool.GetProgressResult(6, 5, 9));
        Assert.True(CalculateTool.GetChangedCameraSpeed(20) > CalculateTool.GetChangedCameraSpeed(10));
        Assert.True(CalculateTool.GetResurrectionResult(2) > CalculateTool.GetResurrectionResult(1));
        Assert.Equal(0, CalculateTool.GetRankingResult(0));
        Assert.True(CalculateTool.GetRankingResult(20) > CalculateTool.GetRankingResult(10));
        Assert.InRange(CalculateTool.GetRankingResult(1000000), 0, 100);
    }

    /// <summary>
    /// 10 still counts in the range that ends at 10, while 10.1 moves on to the next star; 0 gives
    /// level and star 0. GameObject.Find only sees active objects, so GameController must be active
    /// after launch.
    /// </summary>
    [Fact]
    public void ARankRangeHoldsItsMaxButNotItsMin()
    {
        var rank = GameObject.Find("GameController").GetComponent<RankManager>();
        Assert.Equal((0, 0), (rank.GetLevel(0), rank.GetStar(0)));
        Assert.Equal((1, 1), (rank.GetLevel(10), rank.GetStar(10)));
        Assert.Equal((1, 2), (rank.GetLevel(10.1), rank.GetStar(10.1)));
        Assert.Equal((4, 3), (rank.GetLevel(100), rank.GetStar(100)));
    }

    /// <summary>
    /// poolInfo is set before Engine.Load runs. The fixed pool of one gives null once empty, while
    /// the growing one makes a new object. Returned objects come out first in, first out: grown[1],
    /// returned first, is handed out next. Returning box twice still queues it once, so the second
    /// Get after it yields null.
    /// </summary>
    [Fact]
    public void APoolHandsOutANewObjectOnlyWhereItMayGrow()
    {
        Engine.NewScene();
        var prefab = new GameObject("Box");
        prefab.SetActive(false);
        var pool = new GameObject("Pool").AddComponent<ObjectPool>();
        pool.poolInfo = new[]
        {
            new PoolInfo { poolName = "Fixed", prefab = prefab, poolSize = 1, fixedSize = true },
            new PoolInfo { poolName = "Growing", prefab = prefab, poolSize = 1 },
        };
        Engine.Load();
        var box = pool.GetObjectFromPool("Fixed", new Vector3(2, 1, 0), Quaternion.identity);
        Assert.True(box.activeSelf);
        Assert.Equal(2, box.transform.position.x);
        Assert.Null(pool.GetObjectFromPool("Fixed", Vector3.zero, Quaternion.identity));
        var grown = new[] { pool.GetObjectFromPool("Growing", Vector3.zero, Quaternion.identity), pool.GetObjectFromPool("Growing", Vector3.zero, Quaternion.identity) };
        Assert.NotSame(grown[0], grown[1]);
        Assert.NotNull(grown[1]);
        pool.ReturnObjectToPool(grown[1]);
        pool.ReturnObjectToPool(grown[0]);
        Assert.Same(grown[1], pool.GetObjectFromPool("Growing", Vector3.zero, Quaternion.identity));
        pool.ReturnObjectToPool(box);
        pool.ReturnObjectToPool(box);
        Assert.False(box.activeSelf);
        Assert.Same(box, pool.GetObjectFromPool("Fixed", Vector3.zero, Quaternion.identity));
        Assert.Null(pool.GetObjectFromPool("Fixed", Vector3.zero, Quaternion.identity));
    }

    /// <summary>
    /// Buying Hero2 for 500000 leaves 0 gold, below the 100 a first revive costs, so the End screen
    /// stays and EnEnoughGoldTip shows for under 1.5 s.
    /// </summary>
    [Fact]
    public void AReviveThatCostsMoreThanTheGoldHeldShowsATip()
    {
        Do("click UnlockHeroBtn", "click Hero2/Price", "click ConfirmBtn", "click UnlockPanelMask", "click StartGameBtn");
        Hop("right");
        Die();
        string screen = Do("click ResurgenceBtn");
        Assert.StartsWith("screen: End[", screen);
        Assert.Contains("EnEnoughGoldTip", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        Assert.DoesNotContain("EnEnoughGoldTip", Do("wait 1.5"));
    }

    /// <summary>
    /// Advertisement.result is static, so finally puts back Finished for later tests even when an
    /// assertion fails.
    /// </summary>
    [Fact]
    public void ASkippedOrFailedAdGivesNothing()
    {
        try
        {
            Advertisement.result = ShowResult.Skipped;
            Assert.Contains("GoldNum=\"500000\"", Do("ad"));
            Advertisement.result = ShowResult.Failed;
            Assert.Contains("GoldNum=\"500000\"", Do("ad"));
        }
        finally
        {
            Advertisement.result = ShowResult.Finished;
        }
    }

    /// <summary>
    /// maxScoreRecord is changed in memory only, so the rank stays 0% through openings 2 to 8 and
    /// turns to 50% at the ninth, the first refresh after the first opening.
    /// </summary>
    [Fact]
    public void TheRankRefreshesOnTheFirstAndThenEveryEighthOpening()
    {
        Assert.Contains("RankText=\"0%\"", Do("click RankBtn"));
        GameObject.Find("GameController").GetComponent<DataManager>().gameInfo.maxScoreRecord = 50;
        for (int opening = 2; opening <= 8; opening++)
            Assert.Contains("RankText=\"0%\"", Do("click RankPanelMask", "click RankBtn"));
        Assert.Contains("RankText=\"50%\"", Do("click RankPanelMask", "click RankBtn"));
    }
}
