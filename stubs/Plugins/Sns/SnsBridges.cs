// Stand-ins for the sign-in and social bridges that ActionController, Sns, GrandprixResultDialog and
// GrandPrixResultManager call (Facebook, FacebookLogin, Twitter, TwitterLogin, TwitterUtils,
// SocialGamePlatform), written from the callers. Sign-in stand-in: never logged in; login is accepted and
// nothing follows; nothing is posted, reported or shown.
using UnityEngine;

public static class Facebook
{
    public static string getAccessToken() { return null; }
    public static void login() { }
    public static void logout() { }
    public static void post(string message) { }
}

public static class FacebookLogin
{
    public static bool loginStatus { get { return false; } }
}

public static class Twitter
{
    public static string getOauthToken() { return null; }
    public static string getOauthTokenSecret() { return null; }
    public static void login() { }
    public static void logout() { }
    public static void post(string message) { }
}

public static class TwitterLogin
{
    public static bool loginStatus { get { return false; } }
}

public static class TwitterUtils
{
    // Nothing is posted: false.
    public static bool Post(string message, string hashtag, Texture2D image, bool option = false) { return false; }
}

public static class SocialGamePlatform
{
    public static void OpenAchievements() { }
    public static void OpenLeaderBoard(string leaderBoardId) { }
    public static void ReportScore(string leaderBoardId, long score) { }
}
