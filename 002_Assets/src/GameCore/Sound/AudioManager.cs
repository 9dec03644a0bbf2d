/*
 * Plays background music and sound effects through AudioSources that the singleton builds as child
 * objects in Awake: one source per entry in the serialized SE and Max SE clip arrays, and one
 * looping BGM channel. BGM is chosen by index into one of three file-name tables and loaded from
 * Resources under the bgm folder into a per-channel clip slot. BgmOut then copies that clip into
 * the channel's source and plays it. The BGM and SE on/off flags are read from
 * PreviewLabs.PlayerPrefs in Start and written back on every change. Turning BGM off mutes it by
 * volume, while turning SE off makes the SE play and stop calls return early.
 */
using System.Collections;
using UnityEngine;

using MAI2;

public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
    #region 変数
    /// <summary>
    /// Both flags are stored as 1 or 0, and a missing key reads as enabled because the Load methods
    /// default to 1.
    /// </summary>
    private const string BgmEnablePrefsKey = "charisodx2.audiomanager.bgm_enable";
    private const string SeEnablePrefsKey = "charisodx2.audiomanager.se_enable";
    private const string BgmResourcePath = "bgm/";
    /// <summary>
    /// Sets the length of both the BGM source array and the prepared-clip array, so valid channel
    /// arguments are 0 through MAX_BGM_CHANNEL - 1.
    /// </summary>
    private const int MAX_BGM_CHANNEL = 1;

    /// <summary>
    /// The three name tables are indexed by (int)BgmDataIndex, and the BGM selection methods pick
    /// one table according to the game mode.
    /// </summary>
    [SerializeField]
    string[] _bgmFileNamesDx2;
    [SerializeField]
    string[] _bgmFileNamesDx3;
    [SerializeField]
    string[] _bgmFileNamesDx1;
    [SerializeField]
    AudioClip[] _seClips;
    [SerializeField]
    AudioClip[] _maxSeClips;
    /// <summary>
    /// Holds the clip prepared for each BGM channel; it stays apart from the source's own clip
    /// until BgmOut copies it across.
    /// </summary>
    AudioClip[] _bgmClips;
    /// <summary>
    /// InitBgm replaces this array, so any sources assigned in the inspector are not used.
    /// </summary>
    [SerializeField]
    AudioSource[] _bgmSource;
    AudioSource[] _seSource;
    AudioSource[] _maxSeSource;

    [SerializeField]
    private bool _enableBgm = true;
    [SerializeField]
    private bool _enableSe = true;
    #endregion

    #region プロパティ
    private static AudioClip[] BgmClips { get { return Instance._bgmClips; } set { Instance._bgmClips = value; } }
    private static AudioSource[] BgmSource { get { return Instance._bgmSource; } }
    private static AudioSource[] SeSource { get { return Instance._seSource; } }
    private static AudioSource[] MaxSeSource { get { return Instance._maxSeSource; } }
    public static bool EnableBgm { get { return Instance._enableBgm; } private set { Instance._enableBgm = value; } }
    public static bool EnableSe { get { return Instance._enableSe; } private set { Instance._enableSe = value; } }
    #endregion

    #region システムメソッド
    private void Awake()
    {
        // Sources are built only when CheckInstance returns true, so other instances create none.
        if (CheckInstance())
        {
            InitSe();
            InitBgm();
            InitMaxSe();
        }
    }

    private void Start()
    {
        // Applying the loaded values also saves them back and, for BGM, sets the source volume.
        SetBgmEnabled(LoadBgmEnable());
        SetSeEnabled(LoadSeEnable());
    }
    #endregion

    #region 初期化
    private void InitSe()
    {
        // Source i plays _seClips[i], so SeDataIndex values must follow the order of the
        // serialized clips.
        _seSource = new AudioSource[_seClips.Length];
		
        for (int i = 0; i < _seSource.Length; i++)
        {
            GameObject obj = new GameObject("SeSource_"+i);
            obj.transform.parent = transform;
            _seSource[i] = obj.AddComponent<AudioSource>();
            _seSource[i].clip = _seClips[i];
        }
    }

    private void InitMaxSe()
    {
        _maxSeSource = new AudioSource[_maxSeClips.Length];

        for (int i = 0; i < _maxSeSource.Length; i++)
        {
            GameObject obj = new GameObject("MaxSeSource_" + i);
            obj.transform.parent = transform;
            _maxSeSource[i] = obj.AddComponent<AudioSource>();
            _maxSeSource[i].clip = _maxSeClips[i];
        }
    }

    private void InitBgm()
    {
        _bgmSource = new AudioSource[MAX_BGM_CHANNEL];
        // A new array starts with every slot null, so each BGM source begins with no clip.
        _bgmClips = new AudioClip[MAX_BGM_CHANNEL];
        
        for (int i = 0; i < _bgmSource.Length; i++)
        {
            GameObject obj = new GameObject("BgmSource");
            obj.transform.parent = transform;
            _bgmSource[i] = obj.AddComponent<AudioSource>();
            // Loop is set only here; BgmOut never changes it.
            _bgmSource[i].loop = true;
			
            _bgmSource[i].clip = _bgmClips[i];
        }
    }
    #endregion

    #region プリロード
    public static void PrepareBgm( BgmDataIndex id,  int channel = 0 )
    {
        string name = string.Empty;
        // If more than one mode flag is true, the last assignment wins (DX3 over DX2 over DX1).
        if( ( MainGame.IsDX1 ) ) name = SingletonMonoBehaviour<AudioManager>.Instance._bgmFileNamesDx1[ ( int )id ];
        if( ( MainGame.IsDX2 ) ) name = SingletonMonoBehaviour<AudioManager>.Instance._bgmFileNamesDx2[ ( int )id ];
        if( ( MainGame.IsDX3 ) ) name = SingletonMonoBehaviour<AudioManager>.Instance._bgmFileNamesDx3[ ( int )id ];
        PrepareBgm( name, channel );
    }

    public static void PrepareBgm( string filename,  int channel = 0 )
    {
        // Skips Resources.Load when the channel already holds a clip of that name, so repeated
        // calls with the same track load it only once.
        if( BgmClips[ channel ] == null || BgmClips[ channel ].name != filename )
        {
            PrepareBgm( ( AudioClip )Resources.Load( BgmResourcePath + filename, typeof( AudioClip ) ), channel );
        }
    }

    public static void PrepareBgm( AudioClip clip,  int channel = 0 )
    {
        if( BgmClips[ channel ] == null || BgmClips[ channel ].name != clip.name )
        {
            BgmClips[ channel ] = clip;
        }
    }
    #endregion

    #region BGM制御
    public static void BgmOut( int channel = 0 )
    {
		
        // Will not switch tracks while anything plays on the channel; the prepared clip starts
        // only when the source is stopped or has no clip.
        if( BgmSource[ channel ].clip != null && BgmSource[ channel ].isPlaying )
        {
            Debug.Log( "Bgm \"" + BgmSource[ channel ].clip.name + "\" is already playing." );
            return;
        }
		
        BgmSource[ channel ].clip = BgmClips[ channel ];
        BgmSource[ channel ].Play();
    }

    public static void BgmOut( BgmDataIndex id,  int channel = 0 )
    {
        string name = string.Empty;
        if( ( MainGame.IsDX1 ) ) name = SingletonMonoBehaviour<AudioManager>.Instance._bgmFileNamesDx1[ ( int )id ];
        if( ( MainGame.IsDX2 ) ) name = SingletonMonoBehaviour<AudioManager>.Instance._bgmFileNamesDx2[ ( int )id ];
        if( ( MainGame.IsDX3 ) ) name = SingletonMonoBehaviour<AudioManager>.Instance._bgmFileNamesDx3[ ( int )id ];
        BgmOut( name, channel );
    }

    /// <summary>
    /// Modes 0, 1 and 2 choose the DX1, DX2 and DX3 tables directly and ignore the MainGame flags.
    /// </summary>
    public static void DirectBgmOut(int mode, BgmDataIndex id, int channel = 0)
    {
        string name = string.Empty;
        if ( mode == 0 ) name = SingletonMonoBehaviour<AudioManager>.Instance._bgmFileNamesDx1[(int)id];
        if ( mode == 1 ) name = SingletonMonoBehaviour<AudioManager>.Instance._bgmFileNamesDx2[(int)id];
        if ( mode == 2 ) name = SingletonMonoBehaviour<AudioManager>.Instance._bgmFileNamesDx3[(int)id];
        BgmOut(name, channel);
    }

    public static void BgmOut(string filename, int channel = 0)
    {
        PrepareBgm(filename, channel);

		
        // Example: calling BgmOut("a") twice while "a" plays makes the second call do nothing, but
        // calling it while "b" plays, or after "a" has stopped, assigns the clip and plays it from
        // the start.
        if( BgmSource[ channel ].clip != null && BgmSource[ channel ].clip.name == filename)
        {
            Debug.Log("clip:"+BgmClips[channel].name+", target:"+filename);
            if (BgmSource[channel].isPlaying ) return;
        }
		
        BgmSource[ channel ].clip = BgmClips[ channel ];
        BgmSource[ channel ].Play();
    }


    public static void StopBgm( int channel = 0 )
    {
        BgmSource[ channel ].Stop();
    }

    public static bool IsPlayBgm( int channel = 0 )
    {
        return BgmSource[ channel ].isPlaying;
    }
    #endregion

    #region SE制御
    public static void SeOut( SeDataIndex id )
    {
        if ( ! EnableSe ) return;
        SeOut( ( int )id );
    }

    public static void SeOut( int id )
    {
        if ( ! EnableSe ) return;
        // Loop is cleared because SeOutWithLoop may have left it true on the same source.
        SeSource[ id ].loop = false;
        SeSource[ id ].Play();
    }

    public static void MaxSeOut( MaxSeDataIndex id )
    {
        if ( ! EnableSe ) return;
        MaxSeSource[ ( int )id ].loop = false;
        MaxSeSource[ ( int )id ].Play();
    }


    /// <summary>
    /// Cooldown flag shared by all callers; StartMaxRivalSeOut sets it and the coroutine clears it
    /// 2.5 seconds later.
    /// </summary>
    public static bool isMaxRivalSeOut = false;


    public static void MaxRivalSeOut()
    {
        if ( isMaxRivalSeOut )
            return;

        // Integer Random.Range excludes its upper bound, so this picks 0, 1 or 2 with equal odds.
        switch ( Random.Range( 0, 3 ) )
        {
            case 0:
                MaxSeOut( MaxSeDataIndex.RIVAL_01 );
                break;
            case 1:
                MaxSeOut( MaxSeDataIndex.RIVAL_02 );
                break;
            case 2:
                MaxSeOut( MaxSeDataIndex.RIVAL_03 );
                break;
        }
        // The cooldown starts even when MaxSeOut returned early because SE is disabled.
        Instance.StartMaxRivalSeOut();
    }



    void StartMaxRivalSeOut()
    {
        isMaxRivalSeOut = true;
        StartCoroutine( CountMaxRivalSeInterval( 2.5f ) );
    }

    IEnumerator CountMaxRivalSeInterval( float time )
    {
        yield return new WaitForSeconds( time );
        isMaxRivalSeOut = false;
    }


    public static void MaxResultSuccessSeOut()
    {
        // Range(0, 5) yields 0 to 4, one case for each success clip.
        switch ( Random.Range( 0, 5 ) )
        {
            case 0:
                MaxSeOut( MaxSeDataIndex.RESULT_SUCCESS_01 );
                break;
            case 1:
                MaxSeOut( MaxSeDataIndex.RESULT_SUCCESS_02 );
                break;
            case 2:
                MaxSeOut( MaxSeDataIndex.RESULT_SUCCESS_03 );
                break;
            case 3:
                MaxSeOut( MaxSeDataIndex.RESULT_SUCCESS_04 );
                break;
            case 4:
                MaxSeOut( MaxSeDataIndex.RESULT_SUCCESS_05 );
                break;
        }
    }

    public static void MaxResultMissSeOut()
    {
        // Range(0, 4) yields 0 to 3, one case for each miss clip.
        switch ( Random.Range( 0, 4 ) )
        {
            case 0:
                MaxSeOut( MaxSeDataIndex.RESULT_MISS_01 );
                break;
            case 1:
                MaxSeOut( MaxSeDataIndex.RESULT_MISS_02 );
                break;
            case 2:
                MaxSeOut( MaxSeDataIndex.RESULT_MISS_03 );
                break;
            case 3:
                MaxSeOut( MaxSeDataIndex.RESULT_MISS_04 );
                break;
        }
    }


    public static void SeOutWithLoop( SeDataIndex id )
    {
        if ( ! EnableSe ) return;
        SeSource[ ( int )id ].loop = true;
        SeSource[ ( int )id ].Play();
    }

    public static void SeLoopStop( SeDataIndex id )
    {
        if ( ! EnableSe ) return;
        // Clearing loop lets the current pass finish rather than cutting the sound off, whereas
        // SeStop stops it at once.
        SeSource[ ( int )id ].loop = false;
    }

    public static void SeStop( SeDataIndex id )
    {
        // With SE disabled this returns early, so a sound that is already looping keeps playing
        // until SE is enabled again and it is stopped.
        if ( ! EnableSe ) return;
        SeSource[ ( int )id ].Stop();
    }
    #endregion

    #region 設定の保存・読み込み
    /// <summary>
    /// BGMの再生設定を行う
    /// </summary>
    /// <param name="enable">true:再生する</param>
    public static void SetBgmEnabled( bool enable )
    {
        for (int i = 0; i < BgmSource.Length; i++)
        {
            // Mutes by volume only: sources keep playing, and BgmOut does not check EnableBgm.
            BgmSource[i].volume = enable?1:0;
        }

        EnableBgm = enable;

        Instance.SaveBgmEnable( enable );
    }

    /// <summary>
    /// SEの再生設定を行う
    /// </summary>
    /// <param name="enable">true:再生する</param>
    public static void SetSeEnabled( bool enable )
    {
        // No source is touched here; the flag takes effect on the next SE call.
        EnableSe = enable;
        Instance.SaveSeEnable( enable );
    }
	
    private void SaveBgmEnable( bool enable )
    {
        PreviewLabs.PlayerPrefs.SetInt( BgmEnablePrefsKey, ( enable ? 1 : 0 ) );
    }
	
    private void SaveSeEnable( bool enable )
    {
        PreviewLabs.PlayerPrefs.SetInt( SeEnablePrefsKey, ( enable ? 1 : 0 ) );
    }
	
    private bool LoadBgmEnable()
    {
        // Any stored value other than 1 reads as disabled.
        return ( PreviewLabs.PlayerPrefs.GetInt( BgmEnablePrefsKey, 1 ) == 1 );
    }
	
    private bool LoadSeEnable()
    {
        return ( PreviewLabs.PlayerPrefs.GetInt( SeEnablePrefsKey, 1 ) == 1 );
    }
    #endregion
}
