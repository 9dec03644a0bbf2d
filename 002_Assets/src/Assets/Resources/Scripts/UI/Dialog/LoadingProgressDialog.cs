/*
 * Moves a marker between a start anchor and a goal anchor and shows a percentage for a 0 to 1
 * progress value, while a second label shows files done over the file total. Callers set Progress,
 * FileTotal and FileProgress, and each setter redraws only when its value actually changes. Start
 * draws the initial state.
 */
using UnityEngine;

public class LoadingProgressDialog : ScaleInDialog
{
    private const string SELF_PREFAB_PATH = "Prefabs/TourMap/TourLoading";

    [SerializeField]
    private GameObject _seltabex;
    [SerializeField]
    private GameObject _seltabexStart;
    [SerializeField]
    private GameObject _seltabexGoal;
    [SerializeField]
    private UILabel _progressLabel;
    [SerializeField]
    private UILabel _fileProgressLabel;

    private int _fileTotal = 0;
    private int _fileProgress = 0;

    private float _progress = 0f;

    public float Progress
    {
        get
        {
            return _progress;
        }
        set
        {
            // Values outside 0 to 1 are clamped, so setting 1.4 shows 100% with the marker sitting
            // on the goal anchor.
            var val = Mathf.Clamp(value, 0f, 1f);
            if (val != _progress)
            {
                _progress = val;
                UpdateProgress();
            }
        }
    }

    public int FileTotal
    {
        get
        {
            return _fileTotal;
        }
        set
        {
            if (_fileTotal != value)
            {
                _fileTotal = value;
                // Both file setters write the same "done/total" text, so setting FileTotal to 5
                // while FileProgress is 2 shows "2/5".
                _fileProgressLabel.text = string.Empty + _fileProgress + "/" + _fileTotal;
            }
        }
    }

    public int FileProgress
    {
        get
        {
            return _fileProgress;
        }
        set
        {
            if (_fileProgress != value)
            {
                _fileProgress = value;
                _fileProgressLabel.text = string.Empty + _fileProgress + "/" + _fileTotal;
            }
        }
    }

    public static LoadingProgressDialog Create(GameObject parent = null)
    {
        var obj = Helper.Instantiate<LoadingProgressDialog>(SELF_PREFAB_PATH, parent ?? AppManager.CurrentSceneObject, true);
        return obj;
    }

    void Start()
    {
        // Needed because assigning the starting value 0 to Progress would not count as a change
        // and so would not redraw.
        UpdateState();
    }

	public void UpdateState()
	{
        UpdateProgress();
    }

    private void UpdateProgress()
    {
        // Linear interpolation between the anchors: with start x -200, goal x 200 and progress
        // 0.25, posx is -200 + 400 * 0.25 = -100.
        var diff = _seltabexGoal.transform.localPosition.x - _seltabexStart.transform.localPosition.x;
        var posx = _seltabexStart.transform.localPosition.x + (diff * _progress);
        Helper.SetPosX(_seltabex, posx);
        // The int cast truncates rather than rounds, so a progress of 0.999 shows "99%".
        _progressLabel.text = string.Empty + (int)(_progress * 100) + "%";
    }
}
