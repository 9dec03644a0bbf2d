// What the AudioManager's Inspector held in the boot scene (the scene file isn't in the tree): one sound effect clip per
// SeDataIndex / MaxSeDataIndex value (AudioManager.SeOut(id) plays the source at index id) and one BGM file name per
// BgmDataIndex value for each series (PrepareBgm loads "bgm/<name>"). The clips are blank placeholders (missing art);
// the BGM names are the index names, as the real ones aren't known.
using System;
using System.Linq;
using UnityEngine;

namespace Player
{
    public static class AudioManagerContent
    {
        const string Obj = "AppManager/AudioManager";

        public static void Register()
        {
            Engine.RegisterSceneValue("SceneBoot", Obj, "_seClips", Clips<SeDataIndex>());
            Engine.RegisterSceneValue("SceneBoot", Obj, "_maxSeClips", Clips<MaxSeDataIndex>());
            foreach (var field in new[] { "_bgmFileNamesDx1", "_bgmFileNamesDx2", "_bgmFileNamesDx3" })
                Engine.RegisterSceneValue("SceneBoot", Obj, field, Enum.GetNames(typeof(BgmDataIndex)));
        }

        static AudioClip[] Clips<T>() where T : struct, Enum
        {
            int count = Enum.GetValues<T>().Max(v => Convert.ToInt32(v)) + 1;
            return Enumerable.Range(0, count).Select(i => new AudioClip { name = typeof(T).Name + "_" + i }).ToArray();
        }
    }
}
