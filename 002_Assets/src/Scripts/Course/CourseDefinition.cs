/*
 * Holds per-course tuning values that CourseGenerator and CoursePreset read. On Start, if no
 * object named GameUI exists, it enables scoring on the GameManager and instantiates the theme
 * prefab for the course.
 */
using UnityEngine;

public class CourseDefinition : MonoBehaviour {
    public int defaultHeight = 800;
    public int bottom;
    public GameObject cameraPath;
    public int over = 1200;
    public int under = 400;
    public int edgeHeight = 10;
    public float piece = 1f;
    public float heightPerMeter = 0.1f;
    public float volume = 4;
    public int deadline = 5;
    public float texZoom = 0.5f;
    public Vector3 presetLocalScale = Vector3.one;
    public Vector3 presetPositionScale = Vector3.one;
    
    public float stageBaseVelocity;
    public float scoreRatio = 0.1f;
    public float speedIncreases;
    public float maxSpeed = 300f;
    public int levelUpInterval;
    public float timeScaleIncrease;
    public float maxTimeScale = 2f;
    public float timeScaleUpInterval;

    public int factorPresetStandardTimeMin = 5;
    public int factorPresetStandardTimeMax = 15;
    public int factorPresetSmallScoreMin = 50;
    public int factorPresetSmallScoreMax = 100;

    public string theme = "01Paris";

    void Start () {
        if(GameObject.Find ("GameUI") == null){
            GameManager game = (FindObjectOfType(typeof(GameManager)) as GameManager);
            game.SetScoreEnabled (true);

            // With theme 01Paris this loads Prefabs/Courses/Stages/01Paris/Theme/Theme. A missing
            // prefab gives Instantiate a null argument, and Instantiate then throws.
            GameObject ui = Resources.Load("Prefabs/Courses/Stages/" + theme + "/Theme/Theme") as GameObject;
            Instantiate(ui);
        }
    }
    
    public int GetDeadline () {
        return deadline;
    }
}
