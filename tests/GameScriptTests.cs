/*
 * Drives the game's scripts through the stub engine: the constructor, which xUnit runs before each
 * test, wipes the static scene and builds a fresh one, then each test calls the scripts' public
 * methods, advances time with Run or Engine.Frame, and reads back what Text and Image components
 * and the stub registries hold. Find walks an object path by names, and Shown and SpriteShown read
 * a child's text or sprite name through it. LegacySocialConnector.Posts,
 * IMobileSdkAdsUnityPlugin.Views and GameTitleManager.MoveAdsCnt survive Engine.Clear, so tests
 * compare against counts taken at their start or pick the latest entry.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's scripts played through the scene that the example builds: each test starts from a new
/// scene, with its settings in a folder of its own, after a first frame.
/// </summary>
public class GameScriptTests
{
    /// <summary>
    /// Order matters: Clear empties the scene, coroutines and invokes, drops the cached PlayerPrefs
    /// and resets Time.time; the new temporary folder gives this test its own prefs file and
    /// screenshots; Build runs every Awake, and Frame(0) runs every Start and one Update with no
    /// time passing, so timers keep their starting values.
    /// </summary>
    public GameScriptTests()
    {
        Engine.Clear();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        GameScene.Build();
        Engine.Frame(0);
    }

    static GameObject Find(string path)
    {
        var names = path.Split('/');
        // Engine.Objects also holds children, so the first name may match a child; a name missing
        // at any step throws instead of returning null.
        var found = Engine.Objects.First(o => o.name == names[0]);
        foreach (var name in names.Skip(1)) found = found.transform.FindChild(name).gameObject;
        return found;
    }

    static T Script<T>(string name) => Find(name).GetComponent<T>();

    static string Shown(string path) => Script<Text>(path).text;

    static string SpriteShown(string path) => Script<Image>(path).sprite.name;

    /// <summary>Runs frames of a quarter second, which add up exactly.</summary>
    static void Run(float seconds)
    {
        // Seconds are cut down to whole quarters: Run(1.9f) gives 7.6, so 7 frames and 1.75
        // seconds.
        for (int i = (int)(seconds * 4); i > 0; i--) Engine.Frame(0.25f);
    }

    [Fact]
    public void PlayerPrefsManagerKeepsNameAndReviewFlagOnDisk()
    {
        var prefs = Script<PlayerPrefsManager>("PlayerPrefsManager");
        Assert.Equal("username", prefs.LoadUserName());
        Assert.Equal(0, prefs.LoadUserReviewFlag());
        prefs.SaveUserName("tama");
        prefs.SaveUserReviewFlag(1);

        // Clear drops the in-memory prefs, so the second scene reads them from the file in
        // persistentDataPath; the name and flag can only come back if they were written to disk.
        Engine.Clear();
        GameScene.Build();
        prefs = Script<PlayerPrefsManager>("PlayerPrefsManager");
        Assert.Equal("tama", prefs.LoadUserName());
        Assert.Equal(1, prefs.LoadUserReviewFlag());
    }

    [Fact]
    public void TimerCountsDownStopsWhilePausedAndEndsInTimeUp()
    {
        var game = Script<GameManager>("GameManager");
        // Four frames of 0.25 s take 180 to 179, shown as 02分59秒; the paused two seconds leave it
        // there, and 179 more reach zero.
        Run(1);
        Assert.Equal("残り02分59秒", Shown("Timer"));
        game.Pause(true);
        Run(2);
        Assert.Equal("残り02分59秒", Shown("Timer"));
        game.Pause(false);
        Run(179);
        Assert.Equal("TIME UP!!", Shown("Timer"));
    }

    [Fact]
    public void ResultShowsTheTierOfTheGoldWithExclusiveBoundsAndTheCalorie()
    {
        Script<GameManager>("GameManager").Calorie = 1.5f;
        var click = Script<Click>("Click");
        var cases = new (long gold, string message)[]
        {
            (99999999999, "1000億円で顔が変化するニャ！？"),
            (100000000000, "5000億円で何かが起こるニャ！？"),
            (9999999999999, "10兆円でシークレット顔になるニャ！"),
            (10000000000000, "伝説のねこを探す旅にでるニャ！"),
        };
        foreach (var (gold, message) in cases)
        {
            click.gold = gold;
            // One frame lets the status scripts redraw the result after the gold changes; a
            // Calorie of 1.5 shows as 1.50.
            Run(0.25f);
            Assert.Equal(message + "\n約1.50kcalくらい消費かもニャ！", Shown("Result"));
        }
    }

    [Fact]
    public void VersionUserAndRankTexts()
    {
        Script<PlayerPrefsManager>("PlayerPrefsManager").SaveUserName("tama");
        Run(0.25f);
        Assert.Equal("ver 1.0.0", Shown("AppVer"));
        Assert.Equal("userID tama", Shown("UserName"));
        // MyRank still 0 shows 集計中 in both rank texts; after it is set to 3 the next frame shows
        // 3位.
        Assert.Equal("世界ランキング <color=red>集計中</color>", Shown("Rank"));
        Assert.Equal("世界ランキング <color=red>集計中</color>", Shown("TitleRank"));

        Script<GameManager>("GameManager").MyRank = 3;
        Script<GameTitleManager>("GameTitleManager").MyRank = 3;
        Run(0.25f);
        Assert.Equal("世界ランキング <color=red>3位</color>", Shown("Rank"));
        Assert.Equal("世界ランキング <color=red>3位</color>", Shown("TitleRank"));
    }

    [Fact]
    public void CatGuideLocksAPageBelowItsScore()
    {
        var guide = Script<Reference>("Reference");
        var title = Script<GameTitleManager>("GameTitleManager");
        // The guide opens on its first page, so the back button starts hidden.
        Assert.False(Find("Reference/AheadButton").activeSelf);

        title.Score = 99999999999;
        guide.NextPage();
        // At page 2 of 6 a score one below 1000億 keeps that cat locked, showing the secret image
        // and the unlock rule.
        Run(0.25f);
        Assert.True(Find("Reference/S_Image").activeSelf);
        Assert.Equal("未開放のねこ", Shown("Reference/TitleText"));
        Assert.Equal("まだ開放されていないねこです。\n解放条件：1000億円以上", Shown("Reference/BodyText"));
        Assert.Equal("(2/6)", Shown("Reference/PagingText"));
        Assert.True(Find("Reference/AheadButton").activeSelf);

        title.Score = 100000000000;
        guide.AheadPage();
        guide.NextPage();
        Assert.False(Find("Reference/S_Image").activeSelf);
        Assert.Equal("ねこ2", Shown("Reference/TitleText"));
        Assert.Equal("ねこの説明2", Shown("Reference/BodyText"));
        // Sprites count from 0, so page 2 shows cat_1 with the title ねこ2.
        Assert.Equal("cat_1", SpriteShown("Reference/Image"));

        guide.MaxPage = 1; // a guide of two pages
        guide.AheadPage();
        guide.NextPage();
        Assert.True(Find("Reference/AheadButton").activeSelf);
        guide.AheadPage();
        Assert.True(Find("Reference/NextButton").activeSelf);
    }

    [Fact]
    public void RulePagesTurnAndClampAtBothEnds()
    {
        var rule = Script<Rule>("Rule");
        // Going back from page 1 stays on page 1, and five steps forward stop at page 4 of 4 with
        // the next button hidden.
        rule.AheadPage();
        Assert.Equal("ルール1", Shown("Rule/Text"));

        for (int i = 0; i < 5; i++) rule.NextPage();
        Run(0.25f);
        Assert.Equal("ルール4", Shown("Rule/Text"));
        Assert.Equal("rule_3", SpriteShown("Rule/Image"));
        Assert.Equal("(4/4)", Shown("Rule/PagingText"));
        Assert.False(Find("Rule/NextButton").activeSelf);

        rule.AheadPage();
        Assert.Equal("ルール3", Shown("Rule/Text"));
        Assert.Equal("rule_2", SpriteShown("Rule/Image"));

        rule.MaxPage = 1; // two pages
        rule.AheadPage();
        rule.AheadPage();
        Assert.True(Find("Rule/NextButton").activeSelf);
        rule.NextPage();
        Assert.True(Find("Rule/AheadButton").activeSelf);
    }

    [Fact]
    public void MessageCanvasHidesAfterItsTimeAndANewerMessageKeepsItsFullTime()
    {
        var display = Script<TextDisplayUI>("TextDisplay");
        float time = Script<GameManager>("GameManager").GetTextDisplayTime();
        display.displayCanvas("こんにちは");
        Assert.Equal("こんにちは", Shown("TextDisplay/Text"));
        // With the default display time of 2 s, 1.75 s in the canvas is still shown and by 2.25 s
        // it is hidden.
        Run(time - 0.25f);
        Assert.True(Find("TextDisplay").activeSelf);
        Run(0.5f);
        Assert.False(Find("TextDisplay").activeSelf);

        display.displayCanvas("まず", 1f);
        Run(0.5f);
        display.displayCanvas("つぎ", 1f);
        // The second message came 0.5 s after the first, so at 1.25 s the first's second has
        // passed but the canvas stays; 0.5 s later, 1.25 s after the second, it is hidden.
        Run(0.75f);
        Assert.True(Find("TextDisplay").activeSelf);
        Assert.Equal("つぎ", Shown("TextDisplay/Text"));
        Run(0.5f);
        Assert.False(Find("TextDisplay").activeSelf);
    }

    [Fact]
    public void RotateTurnsSpeedDegreesASecondAboutZ()
    {
        Run(1);
        // Four frames of 0.25 s at 50 a second add 12.5 each, which sum to exactly 50.
        Assert.Equal(50f, Find("Rotate").transform.eulerAngles.z);
    }

    [Fact]
    public void SpriteCharShowsTheFontSpriteOrNone()
    {
        var spriteChar = Script<SpriteChar>("SpriteChar");
        spriteChar.SetChar(5);
        // The sprite is loaded from the Resources folder beside the test program, so that file
        // must be there; 10 finds none and clears the sprite.
        Assert.Equal("font8x8_2_0_0_5", Script<SpriteRenderer>("SpriteChar").sprite.name);
        spriteChar.SetChar(10);
        Assert.Null(Script<SpriteRenderer>("SpriteChar").sprite);
    }

    [Fact]
    public void SoundPlaysBgmOnItsSourceAndButtonSoundsOnThePool()
    {
        var sound = Script<SoundManager>("SoundManager");
        var sources = Find("SoundManager").GetComponents<AudioSource>();
        // The AudioSource added by Build comes first, so index 0 carries the music and the later
        // sources form the button-sound pool.
        var bgm = sources[0];
        foreach (var (play, clip) in new (System.Action, string)[]
        {
            (() => sound.PlayMainSound(true), "Main_"),
            (() => sound.PlayTitleSound(true), "Title_"),
            (() => sound.PlayGameOverSound(true), "GameOver_"),
        })
        {
            play();
            Assert.Equal(clip, bgm.clip.name);
            Assert.True(bgm.loop);
            Assert.True(bgm.isPlaying);
        }

        for (int i = 0; i < 3; i++) sound.PlaySystemButtonSound();
        sound.PlayBackButtonSound(); // the pool is full: not played
        // With the pool full the back sound finds no free source; after a second the button clips
        // have ended, as the second count needs, and it plays on one.
        Assert.Equal(3, sources.Skip(1).Count(s => s.isPlaying));
        Run(1);
        sound.PlayBackButtonSound();
        Assert.Equal(1, sources.Skip(1).Count(s => s.isPlaying));
    }

    [Fact]
    public void SharePaysTheGameBonusOnceAndPostsWithTheScreenshot()
    {
        var click = Script<Click>("Click");
        var game = Script<GameManager>("GameManager");
        int posts = LegacySocialConnector.Posts.Count;
        game.Pause(true);
        Script<SocialShare>("GameShare").OnPushShare();
        Script<SocialShare>("GameShare").OnPushShare();
        // Two pushes pay the bonus once, and the timer dropping below 180 shows the share resumed
        // the paused game; the screenshot file exists because the frame's end wrote it.
        Run(1);
        Assert.Equal(50000000, click.gold);
        Assert.True(game.GetTimer() < 180);
        var post = Assert.Single(LegacySocialConnector.Posts.Skip(posts));
        Assert.Contains("3分間でいくらお金を増やせるか勝負だ！", post.text);
        Assert.StartsWith(Application.persistentDataPath, post.imagePath);
        Assert.True(File.Exists(post.imagePath));

        click.gold = 123456789012;
        Script<SocialShare>("ResultShare").OnPushShare();
        Engine.Frame(0.25f);
        Assert.Equal(posts + 1, LegacySocialConnector.Posts.Count); // not the earlier screenshot: the new one is taken at this frame's end
        Run(1);
        // 123456789012 is written as 1234億5678万9012円, the same form
        // GetCurrencyIntoStringForKansuji gives.
        Assert.Contains("3分間で1234億5678万9012円！", LegacySocialConnector.Posts.Last().text);
    }

    [Fact]
    public void UnityAdsPayTheRewardOnceAndCountResultViews()
    {
        var ads = Script<UnityAdsManager>("UnityAdsManager");
        var game = Script<GameManager>("GameManager");
        int views = GameTitleManager.MoveAdsCnt;
        // The ads stub reports every ad as watched to the end, so each result view adds one to the
        // static count.
        ads.ShowRewardedAdForResult();
        Assert.Equal(views + 1, GameTitleManager.MoveAdsCnt);

        game.Pause(true);
        ads.ShowRewardedAd();
        ads.ShowRewardedAd();
        Run(1);
        // Two requests pay the reward once, and the paused game runs again afterwards.
        Assert.Equal(100000000, Script<Click>("Click").gold);
        Assert.True(game.GetTimer() < 180);
    }

    [Fact]
    public void IMobileBannersAndIconStartHiddenAndShowOneAtATime()
    {
        // Views from earlier scenes stay in the static dictionary, so the last view with a spot id
        // is this scene's.
        IMobileSdkAdsUnityPlugin.View View(string spot) => IMobileSdkAdsUnityPlugin.Views.Values.Last(v => v.spotId == spot);
        var top = View("YOUR_TOP_BANNER_SPOT_ID");
        var bottom = View("YOUR_BOTTOM_BANNER_SPOT_ID");
        var icon = View("YOUR_ICON_SPOT_ID");
        Assert.False(top.visible || bottom.visible || icon.visible);

        Script<iMobileAdsManager>("iMobileAdsManager").SomeActionForTopBanner(true);
        Assert.True(top.visible);
        Assert.False(bottom.visible || icon.visible);
    }

    [Fact]
    public void CurrencyIsWrittenInUnitsLeavingOutEmptyGroups()
    {
        var currency = Script<CurrencyManager>("CurrencyManager");
        Assert.Equal("1234億5678万9012円", currency.GetCurrencyIntoStringForKansuji(123456789012));
        Assert.Equal("1000億円", currency.GetCurrencyIntoStringForKansuji(100000000000));
        Assert.Equal("1兆円", currency.GetCurrencyIntoStringForKansuji(1000000000000));
        // Zero fills no unit and gives 0円.
        Assert.Equal("0円", currency.GetCurrencyIntoStringForKansuji(0));
    }
}
