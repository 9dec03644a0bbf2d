// Stand-in for the Adfurikun movie-reward SDK (AdfurikunMovieRewardUtility) as AdfurikunController uses it,
// written from the callers. Ads stand-in: no movie is ever prepared, played or rewarded. isPreparedMovieReward
// is false; playMovieReward answers, on the next frame, with the SDK's "play failed" callback (type 4) sent
// to the object given in setMovieRewardSrcObject, as MovieRewardCallback(ArrayList { type, groupId, appId }).
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility
{
    public const int MovieRewardPlayFailed = 4;

    public static AdfurikunMovieRewardUtility instance { get; } = new AdfurikunMovieRewardUtility();

    GameObject srcObject;

    public void setMovieRewardSrcObject(GameObject target) { srcObject = target; }

    public bool isPreparedMovieReward(string appId) { return false; }

    public void playMovieReward(string appId)
    {
        var target = srcObject;
        NativeCallbackQueue.NextFrame(() =>
        {
            if (target != null) target.SendMessage("MovieRewardCallback", new ArrayList { MovieRewardPlayFailed, string.Empty, appId ?? string.Empty });
        });
    }
}
