using UnityEngine;

//GrandPrixと同じなので、つながりやすいよう継承
public class FriendBattleData : GrandPrixData
{
}
