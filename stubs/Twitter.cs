// Stand-in for the Twitter plugin: it is always available and writes the tweet it would compose.
using UnityEngine;

public static class TwitterPlugin
{
    public static bool isAvailable { get { return true; } }

    public static void ComposeTweet(string text)
    {
        Debug.Log("Twitter: compose tweet \"" + text + "\"");
    }
}
