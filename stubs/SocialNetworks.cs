// Stand-in for the platform's share plug-in: prints what would be shared.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string text, string url) => Console.WriteLine("share: " + text + " " + url);
}
