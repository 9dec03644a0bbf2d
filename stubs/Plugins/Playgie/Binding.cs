// Stand-ins for the Playgie SDK's data classes (namespace Binding), written from the callers: plain holders
// of the fields the scripts read and set. No global cFriend: every script that names cFriend unqualified
// imports Binding, and a global one would hide Binding.cFriend there.
using System;

namespace Binding
{
    [Serializable]
    public class cFriend
    {
        public string playgieId;
        public string name;
        public int isUsingApp;
    }

    [Serializable]
    public class cRanking
    {
        public cFriend friend = new cFriend();
        public int rank;
        public int score;
        public int isSelf;
        public int isFriend;
        public string option;
    }

    [Serializable]
    public class cPresent
    {
        public string presentId;
        public string category;
        public string content;
        public string sentAt;
        public cFriend sentFrom = new cFriend();
    }

    [Serializable]
    public class cRelatedItem
    {
        public int index;
        public string url;
        public int sizeType;
        public string bannerUrlPortrait;
        public string bannerUrlLandscape;
        public int position;
        public string showAsNewUntil;
        public string showUntil;
        public int frindsLength;
    }
}
