// Stand-in for the social-post plug-in (LegacySocialConnector), which cannot post from here. It
// writes each post, its link and its image's path to the console and keeps the posts for a test to read.
using System;
using System.Collections.Generic;

public static class LegacySocialConnector
{
    public enum ServiceType { Twitter }

    public static readonly List<(ServiceType service, string text, string url, string imagePath)> Posts = new List<(ServiceType, string, string, string)>();

    public static void PostMessage(ServiceType serviceType, string message, string url, string imagePath)
    {
        Posts.Add((serviceType, message, url, imagePath));
        Console.WriteLine($"[post to {serviceType}] {message}\n  link: {url}\n  image: {imagePath}");
    }
}
