/*
 * Plays a one-shot coin animation by stepping a texture's UV rectangle through a table of frame
 * positions, one entry per frame, and then swaps the texture for a static sprite. Awake works out
 * the frame size in UV units. Reset hides everything and returns to Idol, and Play starts the run.
 * Update then moves a small state machine from Idol through an optional frame-count delay to Play
 * and Finish. Play acts only from Idol, so the animation runs once until Reset; OnDisable calls
 * Reset, so re-enabling the object can start it again.
 */
using UnityEngine;

public class AnimationCoin : MonoBehaviour
{
    enum State
    {
        Idol,
        Wait,
        Play,
        Finish
    }

	[SerializeField]
	private SeDataIndex _se                                = SeDataIndex.SE_COIN;
	[SerializeField]
    private UITexture   _texture                           = null;
	[SerializeField]
    private UISprite    _sprite                            = null;
	[SerializeField]
	private ParticleSystem _effect                         = null;
    [SerializeField]
    private int         _delay                             = 0;
    [SerializeField]
    private bool        _autoPlay                          = false;
    [SerializeField]
    private Vector2     _size                              = new Vector2();
    /// <summary>
    /// Pixel offset of each frame inside the texture, with y measured from the top edge. An empty
    /// table leaves the state at Play with nothing shown.
    /// </summary>
    [SerializeField]
    private Vector2[]   _uvTable                           = new Vector2[0];
   
    private Vector2     _texSize                           = new Vector2();
    private Rect        _uvRect                            = new Rect();

    private State       _state                             = State.Idol;
    private int         _index                             = 0;
    private int         _wait                              = 0;

    /// <summary>
    /// Awake has already run Reset, so with auto play the state is Idol here. The later call from
    /// Start is then ignored, because Play refuses any other state.
    /// </summary>
    void OnEnable()
    {
        if (_autoPlay)
        {
            Play();
        }
    }

    void OnDisable()
    {
        Reset();
    }

    void Awake()
    {
        _texSize.x          = _texture.mainTexture.width;
        _texSize.y          = _texture.mainTexture.height;
        // Frame size as a fraction of the texture. For example, a 64x64 frame on a 512x256 texture
        // gives a width of 0.125 and a height of 0.25.
        _uvRect.width       = (float)_size.x / (float)_texSize.x;
        _uvRect.height      = (float)_size.y / (float)_texSize.y;

        Reset();
    }

    // Use this for initialization
    void Start()
    {
        if (_autoPlay)
        {
            Play();
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        switch(_state)
        {
            case State.Idol:
                break;

            case State.Wait:
                // _delay counts frames, not seconds. With 3, three Updates bring it to 0, and the
                // first frame appears on the fourth Update.
                _wait--;
                if(_wait <= 0)
                {
                    _state = State.Play;
                }
                break;
                
            case State.Play:
                if(_index < _uvTable.Length)
                {
					// Sound, texture and effect are switched on with the first frame only, since
					// Reset hid them.
					if (_index == 0)
					{
						AudioManager.SeOut(_se);
						_texture.gameObject.SetActive(true);
						_effect.gameObject.SetActive(true);
						_effect.Play();
					}
                    _uvRect.x     = (float)_uvTable[_index].x / (float)_texSize.x;
                    // UV origin is at the bottom left, so the top-based y is flipped. With y 0, a
                    // 64-pixel frame and a 256-pixel-high texture, this gives 1 - 64/256 = 0.75.
                    _uvRect.y     = 1.0f - ((float)(_uvTable[_index].y + _size.y) / (float)_texSize.y);
                    _texture.uvRect = _uvRect;
                    _index++;

                    // After the last entry the texture gives way to the final sprite. The particle
                    // effect is not stopped here.
                    if(_index == _uvTable.Length)
                    {
                        _texture.gameObject.SetActive(false);
                        _sprite.gameObject.SetActive(true);
                        _state   = State.Finish;
                    }
                }
                break;

            case State.Finish:
                break;


		}

    }

    /// <summary>
    /// Called from Awake and OnDisable as well. It rewinds the delay, so a later Play waits again
    /// before the first frame.
    /// </summary>
    public void Reset()
    {
        _index  = 0;
		_wait	= _delay;
        _state  = State.Idol;
        _texture.gameObject.SetActive(false);
        _sprite.gameObject.SetActive(false);
		_effect.gameObject.SetActive(false);
		_effect.Stop();
    }

    public void Play()
    {
        if(_state != State.Idol)
        {
            return;
        }
        

        if (_delay > 0)
        {
            _state = State.Wait;
        }
        else
        {
            _state = State.Play;
        }
    }
}
