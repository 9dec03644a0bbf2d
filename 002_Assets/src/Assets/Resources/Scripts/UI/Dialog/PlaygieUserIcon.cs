/*
 * Shows a user's icon on this object's UITexture. Initialize stores the ID and queues a coroutine
 * that Update advances each frame, and the coroutine polls PlaygieController until the icon is
 * ready, then assigns the texture.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class PlaygieUserIcon : MonoBehaviour
{
    [SerializeField]
    private string _playgieID = string.Empty;

    private UITexture _thumbnail;
    private WorkerManager _worker = new WorkerManager();

    private void Update()
    {
        _worker.Update();
    }

    public void Initialize(string playgieID)
    {
        _playgieID = playgieID;
        _worker.AddWorker(WorkerInitialize());
    }

    private IEnumerator WorkerInitialize()
    {
        _thumbnail = GetComponent<UITexture>();
        Texture2D texture = null;
        // If getIconTexture returns null after the check, the loop still ends and the texture is
        // left unset.
        while (texture == null)
        {
            if (PlaygieController.checkIcon(_playgieID))
            {
                texture = PlaygieController.getIconTexture(_playgieID);
                break;
            }
            yield return null;
        }
        if (texture != null)
        {
            _thumbnail.mainTexture = texture;
        }

        yield return null;
    }
}
