/*
 * Shows one friend row with a name label, a thumbnail and life present and request buttons.
 * InitWithData stores the friend record, sets the name and queues WorkerInitialize on a
 * WorkerManager that Update advances each frame. The worker initializes both buttons with the
 * friend's playgieId, then polls PlaygieController each frame until the icon is available and
 * assigns it as the thumbnail. Awake must run before InitWithData, because Awake finds the
 * children and creates the worker manager.
 */
using UnityEngine;
using System.Collections;

public class FriendListItem : MonoBehaviour
{
	private Texture2D _thumbnail = null;
	private string _userName = string.Empty;

    public LifePresentButton PresentButton
    {
		get;
		private set ;
	}

	public LifeRequestButton RequestButton
	{
		get;
		private set ;
	}

    private UITexture TexThumb
    {
        get;
        set ;
    }

    private UILabel LabelName
    {
        get;
        set;
    }

    // ワーカー関連
    private WorkerManager  WorkerMng
    {
        get;
        set;
    }

    public Texture2D Thumbnail
    {
        get { return _thumbnail; }
        set 
        { 
            // As with UserName, if the texture component is missing the value is dropped rather
            // than stored.
            if(TexThumb == null)
            {
                return;
            }

            _thumbnail = value; 
            TexThumb.mainTexture = _thumbnail;
        }
    }

    public string UserName
    {
        get { return _userName; }
        set 
        { 
            if (LabelName == null)
            {
                return;
            }

            _userName = value; 
            LabelName.text = _userName;
        }
    }

	public Binding.cFriend Data
	{
		get;
		set;
	}

    private void Awake()
    {
        TexThumb = Helper.FindChildComponent<UITexture>(gameObject, "Thumbnail",true);
        LabelName = Helper.FindChildComponent<UILabel>(gameObject, "NameLabel",true);
		
		PresentButton	= Helper.FindChildComponent<LifePresentButton>(gameObject, "LifeButtonSprite",true);
		RequestButton	= Helper.FindChildComponent<LifeRequestButton>(gameObject, "LifeRequestSprite",true);

        WorkerMng = new WorkerManager();
    }

    private void Update()
    {
        // Drives the coroutine queued in InitWithData; without this call the icon wait would never
        // advance.
        WorkerMng.Update();
    }

	public void InitWithData(Binding.cFriend data)
	{
		Data	= data;

		UserName	= data.name;
		// The name appears immediately; the icon appears later, once the worker sees that it has
		// loaded.
		WorkerMng.AddWorker(WorkerInitialize(), true);
	}

    /// <summary>
    /// データ取得読み込みワーカー
    /// </summary>
    private IEnumerator WorkerInitialize()
    {
        // Either button may be absent from the hierarchy, so each is initialized only if Awake
        // found it.
        if(PresentButton != null){
			PresentButton.Initialize( Data.playgieId );
		}
		if(RequestButton != null){
			RequestButton.Initialize( Data.playgieId );
		}
        Texture2D texture = null;
        // Each failed check yields one frame, with no timeout, so a row whose icon never becomes
        // available keeps polling for as long as the worker manager runs.
        while (texture == null)
        {
            if (PlaygieController.checkIcon(Data.playgieId))
            {
                texture = PlaygieController.getIconTexture(Data.playgieId);
                break;
            }
            yield return null;
        }

        if (texture != null)
        {
            Thumbnail = texture;
        }
        yield break;
    }
}
