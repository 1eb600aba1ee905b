// Stand-in for the i-mobile ad SDK (IMobileSdkAdsUnityPlugin, IMobileIconParams), which cannot be
// reached here. It keeps each view's spot, type, place and visibility, and writes each call to the
// console.
using System;
using System.Collections.Generic;

public class IMobileSdkAdsUnityPlugin
{
    public enum AdType { Banner320_50, Icon, FullScreen }
    public enum AdAlignPosition { Center }
    public enum AdValignPosition { Top, Bottom }

    public class View
    {
        public string spotId;
        public AdType type;
        public AdAlignPosition align;
        public AdValignPosition valign;
        public bool visible;
    }

    /// <summary>The views shown, each under its id.</summary>
    public static readonly Dictionary<int, View> Views = new Dictionary<int, View>();

    public static void registerInline(string publisherId, string mediaId, string spotId) =>
        Console.WriteLine($"[i-mobile] inline spot {spotId} ({publisherId}/{mediaId})");

    public static void registerFullScreen(string publisherId, string mediaId, string spotId) =>
        Console.WriteLine($"[i-mobile] full-screen spot {spotId} ({publisherId}/{mediaId})");

    public static void addObserver(string gameObjectName) => Console.WriteLine("[i-mobile] observer " + gameObjectName);

    public static void start(string spotId) => Console.WriteLine("[i-mobile] start " + spotId);

    public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool visible) =>
        Show(new View { spotId = spotId, type = type, align = align, valign = valign, visible = visible });

    public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, IMobileIconParams iconParams) =>
        Show(new View { spotId = spotId, type = type, align = align, valign = valign, visible = true }, iconParams.iconNumber + " icons");

    public static int show(string spotId) => Show(new View { spotId = spotId, type = AdType.FullScreen, visible = true });

    static int Show(View view, string detail = "")
    {
        int id = Views.Count + 1;
        Views[id] = view;
        Console.WriteLine($"[i-mobile] view {id}: {view.spotId} {view.type} {view.align} {view.valign} {detail}");
        return id;
    }

    public static void setVisibility(int viewId, bool visible)
    {
        if (Views.TryGetValue(viewId, out var view)) view.visible = visible;
        Console.WriteLine($"[i-mobile] view {viewId} {(visible ? "shown" : "hidden")}");
    }
}

public class IMobileIconParams
{
    public int iconNumber;
}
