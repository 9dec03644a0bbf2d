// Stand-in for the Playgie SDK's Android side, written from PlaygieController's calls: the Java classes that
// PlaygieController.Start asks for (com.unity3d.player.UnityPlayer for its currentActivity, and
// com.playgie.unity.PlaygieForCharisoDX2), handed to the engine's AndroidJavaClass. A player who never logged in:
// the queries answer as for nobody logged in (not logged in, not registered, no id, no friends, no rankings, no
// icon); each asynchronous request answers on the next frame by message to PlaygieController
// (RecievePlaygieMessage): the DX2 user data is empty (no saved data to take over), and every other request (a
// login, a bind, a send, a fetch) fails, since nothing ever logs in. Not a vendor type.
using System;
using UnityEngine;

public static class PlaygieForCharisoDX2
{
    static bool initialized;

    /// <summary>Hands the engine the SDK's Java classes, at a fresh start of the game (the SDK not initialized yet).</summary>
    public static void Register()
    {
        initialized = false;
        var activity = new JavaObject((name, args) => throw NoMember("the activity", name));
        AndroidJavaClass.StandIns["com.unity3d.player.UnityPlayer"] = (name, args) => name == "currentActivity" ? activity : throw NoMember("UnityPlayer", name);
        AndroidJavaClass.StandIns["com.playgie.unity.PlaygieForCharisoDX2"] = Member;
    }

    static object Member(string name, object[] args)
    {
        switch (name)
        {
            case "initialize": initialized = true; return null;
            case "hasInitialized": return initialized;
            case "isLoggedinMember":
            case "hasRegistered":
            case "checkIcon":
                return false;
            case "checkFriendsListEmpty": return true;
            case "getRankingCurrentWithStage":
            case "getRankingPreviousWithStage":
            case "getRankingStage":
                return new JavaObject((member, a) => member == "size" ? 0 : throw NoMember("an empty list", member));
            // no id: empty (the scripts key the player's own friend log by it)
            case "getMyPlaygieId": return "";
            // the user data that 「チャリ走DX2」 saved: none (the answer's form: the request's name, "_", the data)
            case "asyncRecieveUserData": Answer("asyncRecieveUserData_"); return null;
        }
        // any other request needs a logged-in player: it fails (the answer holds "ERROR" and the request's name, which
        // is what RecievePlaygieMessage and its error callbacks look for; the rest of the form is invented)
        if (name.StartsWith("async")) { Answer("ERROR_" + name); return null; }
        throw NoMember("PlaygieForCharisoDX2", name);
    }

    static void Answer(string message) { NativeCallbackQueue.SendMessageNextFrame("PlaygieController", "RecievePlaygieMessage", message); }

    static AndroidJavaException NoMember(string owner, string name) { return new AndroidJavaException(name + ": not in the stand-in of " + owner); }

    sealed class JavaObject : AndroidJavaObject
    {
        public JavaObject(Func<string, object[], object> members) : base(members) { }
    }
}
