/*
 * Shows the splash logo with a per-frame state machine in Update: fade the panel in, hold, fade
 * out, then change to the title scene. Alpha moves by 0.1 per frame, so each fade takes about ten
 * frames whatever the frame time. Initialize starts a separate timed path: a coroutine that
 * changes scene after _showDuration, and one that caches stage 1, course 1 dependencies once the
 * database is ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneSplash : SceneBase
{
    private SEQUENSE currentSequense;
    enum SEQUENSE
    {
        FADEIN,
        STOP,
        FADEOUT,
        END
    }
    
    public UIPanel panel;

    [SerializeField]
    private bool _sceneStayDebug = false;
    [SerializeField]
    private float _showDuration = 4f;
    private float _elapsed = 0f;
    private bool _isCacheReady = false;


    void Start()
    {
        // The panel starts hidden so the fade-in begins from zero.
        panel.alpha = 0f;
    }


    void Update()
    {
        // Counts time on every frame; it is reset when the fade-in completes, so the hold measures
        // from that point.
        _elapsed += Time.deltaTime;

        if (currentSequense == SEQUENSE.FADEIN)
        {
            panel.alpha += 0.1f;
            if (panel.alpha >= 1.0f)
            {
                panel.alpha = 1.0f;
                currentSequense = SEQUENSE.STOP;
                _elapsed = 0f;
                AudioManager.SeOut(SeDataIndex.SE_SOUND_LOGO);
            }
        }
        else if (currentSequense == SEQUENSE.STOP)
        {
            // The logo holds for 2.5 seconds after the logo sound plays.
            if (_elapsed > 2.5f)
            {
                currentSequense = SEQUENSE.FADEOUT;
            }
        }
        else if (currentSequense == SEQUENSE.FADEOUT)
        {
            panel.alpha -= 0.1f;
            if (panel.alpha <= 0)
            {
                panel.alpha = 0;
                currentSequense = SEQUENSE.END;
                // The transaction overlay is shown before the scene change to the title.
                TransactionManager.Show(false);
                AppManager.ChangeScene(SceneName.SceneTitle);
            }
        }
        else
        {
        }
    }


    private void Initialize()
    {
        AudioManager.SeOut(SeDataIndex.SE_SOUND_LOGO);
        StartCoroutine(WaitAndShowLogo());

        StartCoroutine(WaitFirstStageCache());
    }


    private IEnumerator WaitFirstStageCache()
    {
        yield return StartCoroutine(DataManager.WaitForReadyDatabase());
        yield return StartCoroutine(DataManager.CacheDependencies(1, 1));

        Debug.Log("Cache! Ready!!");
        _isCacheReady = true;
    }

    /// <summary>
    /// Adds deltaTime to the same _elapsed field that Update advances.
    /// </summary>
    private IEnumerator WaitAndShowLogo()
    {
        // Waits until more than _showDuration seconds have passed, then moves to the title scene
        // the same way the fade-out does.
        while (_elapsed <= _showDuration)
        {
            _elapsed += Time.deltaTime;
            yield return null;
        }

        TransactionManager.Show(false);
        AppManager.ChangeScene(SceneName.SceneTitle);
        yield return null;
    }
}
