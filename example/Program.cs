// The host's part, done by the Unity engine in the game: builds the scene, runs the frames and
// replays taps, then prints what shows on the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame advances Time by this sixtieth of a second, so wait:1 runs 60 frames.
    /// </summary>
    const float Step = 1f / 60;

    /// <summary>Each argument is Object.Method, Object.Method:arg[,arg], Object.field=value or wait:SECONDS.</summary>
    public static void Main(string[] args)
    {
        // Build runs each script's Awake as its component is added, and the frame after it runs
        // each Start, so every script is set up before the first argument is replayed.
        GameScene.Build();
        Engine.Frame(Step);
        foreach (var arg in args)
        {
            try
            {
                Replay(arg);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside a replayed method arrives wrapped by reflection; the
                // inner one is logged as an error and the remaining arguments still run.
                Debug.LogError(e.InnerException);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
            {
                // Bad argument text, such as wait:abc or a value Convert.ChangeType cannot turn
                // into the member's type, prints the argument and the message and moves on.
                Console.WriteLine($"{arg}: {e.Message}");
            }
            // A frame after every argument, even a failed one, lets Update, coroutines and Invoke
            // calls react before the next tap.
            Engine.Frame(Step);
        }
        // Only objects active along their whole parent chain are printed, in the order they were
        // created.
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Console.WriteLine(Describe(o));
        }
    }

    static void Replay(string arg)
    {
        if (arg.StartsWith("wait:"))
        {
            // Rounds seconds to whole frames: wait:0.5 gives 0.5 / (1/60) = 30 frames, and zero or
            // a negative time runs none; Main still adds its own frame after.
            for (int i = (int)Math.Round(float.Parse(arg.Substring(5), CultureInfo.InvariantCulture) / Step); i > 0; i--)
            {
                Engine.Frame(Step);
            }
            return;
        }
        int dot = arg.IndexOf('.');
        // dot > 0 rejects an argument with no dot or one that starts with a dot; the first object
        // of that name is taken, even if it is inactive or a child.
        var target = dot > 0 ? Engine.Objects.FirstOrDefault(o => o.name == arg.Substring(0, dot)) : null;
        if (target == null)
        {
            Console.WriteLine($"{arg}: no such object");
            return;
        }
        string member = arg.Substring(dot + 1);
        // The first = or : after the object name decides the form: Rule.MaxPage=1 sets a field to
        // 1, TextDisplay.displayCanvas:hi,1 calls a method with hi and 1, and Rule.NextPage calls
        // one with no arguments.
        int cut = member.IndexOfAny(new[] { '=', ':' });
        bool set = cut >= 0 && member[cut] == '=';
        string name = cut < 0 ? member : member.Substring(0, cut);
        // Call arguments are split at every comma, so no argument can hold one; a set keeps the
        // whole text after =.
        string[] values = cut < 0 ? new string[0] : set ? new[] { member.Substring(cut + 1) } : member.Substring(cut + 1).Split(',');
        foreach (var script in target.GetComponents<MonoBehaviour>())
        {
            // For = only a public instance field is looked up, never a property; scripts are tried
            // in the order they were added and the first match wins.
            var field = set ? script.GetType().GetField(name) : null;
            if (field != null)
            {
                field.SetValue(script, Convert.ChangeType(values[0], field.FieldType, CultureInfo.InvariantCulture));
                return;
            }
            // A call matches the first public method, inherited ones included, with that name and
            // argument count.
            var method = set ? null : script.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == values.Length);
            if (method != null)
            {
                // Each argument text is converted to its parameter's type in turn with the
                // invariant culture, so 1.5 reads as one and a half for a float parameter.
                method.Invoke(script, method.GetParameters().Select((p, i) => Convert.ChangeType(values[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                return;
            }
        }
        Console.WriteLine($"{arg}: {target.name} has no such member");
    }

    static string Describe(GameObject o)
    {
        // Builds the path from the object up through each parent, e.g. Rule/PagingText, the same
        // form the tests' Find takes.
        string path = o.name;
        for (var parent = o.transform.parent; parent != null; parent = parent.parent)
        {
            path = parent.gameObject.name + "/" + path;
        }
        var shows = new List<string>();
        var text = o.GetComponent<Text>();
        if (text != null) shows.Add(text.text.Replace("\n", " "));
        // An Image's sprite is preferred; with no Image, or one without a sprite, a
        // SpriteRenderer's is used.
        var sprite = o.GetComponent<Image>()?.sprite ?? o.GetComponent<SpriteRenderer>()?.sprite;
        if (sprite != null) shows.Add("sprite " + sprite.name);
        // Only the z angle is shown, with up to two decimals, e.g. Z 50° for the Rotate object
        // after one second.
        if (o.transform.eulerAngles.z != 0) shows.Add($"Z {o.transform.eulerAngles.z:0.##}°");
        return path + (shows.Count > 0 ? ": " + string.Join(", ", shows) : "");
    }
}

/// <summary>The scene the scripts expect, built with the real src classes as the engine builds the game's scene; its art is blank sprites.</summary>
public static class GameScene
{
    /// <summary>
    /// AddComponent runs each Awake at once, so a singleton's Instance can find only objects built
    /// before it; fields assigned after Add are set after Awake but before the first frame's Start.
    /// </summary>
    public static void Build()
    {
        // The tests expect the AppVer status to show this as ver 1.0.0.
        Application.version = "1.0.0";
        var click = Add<Click>("Click");
        Add<GameManager>("GameManager");
        Add<GameTitleManager>("GameTitleManager");
        Add<CurrencyManager>("CurrencyManager");
        Add<PlayerPrefsManager>("PlayerPrefsManager");
        var sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
        var ads = Add<UnityAdsManager>("UnityAdsManager");
        ads.click = click;
        ads.AdsAddGold = 100000000;
        Add<iMobileAdsManager>("iMobileAdsManager");

        // Each name is both the object's name and a bool field of PlayerStatusUI set true on it; a
        // name with no such field makes GetField return null and SetValue throw.
        foreach (var flag in new[] { "Timer", "Result", "AppVer", "UserName", "Rank", "TitleRank" })
        {
            var status = new GameObject(flag);
            status.AddComponent<Text>();
            var ui = status.AddComponent<PlayerStatusUI>();
            typeof(PlayerStatusUI).GetField(flag).SetValue(ui, true);
            ui.click = click;
        }

        var rule = Add<Rule>("Rule");
        Child(rule, "Image").AddComponent<Image>();
        Child(rule, "Text").AddComponent<Text>();
        Child(rule, "PagingText").AddComponent<Text>();
        rule.AheadButton = Child(rule, "AheadButton");
        rule.NextButton = Child(rule, "NextButton");
        // Sprites count from 0 and texts from 1, so page 1 pairs rule_0 with ルール1 and page 4 pairs
        // rule_3 with ルール4.
        rule.RuleImage = Sprites("rule", 4);
        rule.RuleText = Texts("ルール", 4);

        var guide = Add<Reference>("Reference");
        Child(guide, "Image").AddComponent<Image>();
        Child(guide, "S_Image").AddComponent<Image>().sprite = new Sprite { name = "cat_secret" };
        foreach (var name in new[] { "TitleText", "BodyText", "PagingText" })
        {
            Child(guide, name).AddComponent<Text>();
        }
        guide.AheadButton = Child(guide, "AheadButton");
        guide.NextButton = Child(guide, "NextButton");
        guide.CatImage = Sprites("cat", 6);
        guide.TitleText = Texts("ねこ", 6);
        guide.BodyText = Texts("ねこの説明", 6);

        var display = Add<TextDisplayUI>("TextDisplay");
        Child(display, "Text").AddComponent<Text>();
        // Starts inactive, so its scripts get no Start or Update until something sets it active.
        display.gameObject.SetActive(false);

        foreach (var name in new[] { "GameShare", "ResultShare" })
        {
            var share = Add<SocialShare>(name);
            // Each share object gets exactly one of Game and Result set, chosen by its name.
            share.Game = name == "GameShare";
            share.Result = name == "ResultShare";
            share.click = click;
            share.ShareAddGold = 50000000;
        }

        Add<Rotate>("Rotate").Speed = 50;
        var spriteChar = new GameObject("SpriteChar");
        spriteChar.AddComponent<SpriteRenderer>();
        // The SpriteRenderer is added first, so it already exists when SpriteChar's Awake runs.
        spriteChar.AddComponent<SpriteChar>();
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static GameObject Child(Component parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Sprites("cat", 6) gives cat_0 to cat_5.
    /// </summary>
    static Sprite[] Sprites(string prefix, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = prefix + "_" + i }).ToArray();

    /// <summary>
    /// Texts("ねこ", 6) gives ねこ1 to ねこ6.
    /// </summary>
    static string[] Texts(string prefix, int count) => Enumerable.Range(1, count).Select(i => prefix + i).ToArray();
}
