/*
 * Picks a weighted random terrain preset of a requested type and places a copy after the course's
 * last piece. Forms are added with SetForm, then InitializeForms must run so the per-type
 * probability totals match the list before Generate is called. Start finds the shared
 * CourseGenerator and CourseDefinition, which supply the last position and height and the height
 * limits.
 */
using UnityEngine;
using System.Collections.Generic;

public class CourseTerrain : MonoBehaviour
{
    [System.Serializable]
    public class Form
    {
        public CoursePreset preset;
        public string name;
        public int probability;
    }

    public List<Form> forms;
    private CourseGenerator courseGenerator;
    private CourseDefinition courseDefinition;
    private int totalProbability;
    private int totalSmallProbability;

    // Use this for initialization
    void Start()
    {
        courseGenerator = FindObjectOfType(typeof(CourseGenerator)) as CourseGenerator;
        courseDefinition = FindObjectOfType(typeof(CourseDefinition)) as CourseDefinition;
    }

    public void ResetForms()
    {
        forms.Clear();
    }
    public void InitializeForms()
    {
        // Totals are reset so repeated calls don't accumulate, and forms of any other type add to
        // neither total.
        totalProbability = 0;
        totalSmallProbability = 0;
        foreach (Form form in forms)
        {
            switch (form.preset.type)
            {
                case PRESET_TYPE.STANDARD:
                    totalProbability += form.probability;
                    break;
                case PRESET_TYPE.SMALL:
                    totalSmallProbability += form.probability;
                    break;
            }
        }
    }

    public void SetForm(Form form)
    {
        forms.Add(form);
    }

    public void Generate(PRESET_TYPE type)
    {
        // Weighted pick: with STANDARD probabilities 3 and 5, max is 8, and a draw of 6 skips the
        // first (not below 3), drops to 3 and picks the second. With a total of zero, nothing is
        // generated.
        int max = (type == PRESET_TYPE.STANDARD ? totalProbability : totalSmallProbability);
        int random = UnityEngine.Random.Range(0, max);
        foreach (Form form in forms)
        {
            if (form.preset.type != type)
            {
                continue;
            }
            else
            {
                if (random < form.probability)
                {
                    GenerateFromPreset(form);
                    return;
                }
                else
                {
                    random -= form.probability;
                }
            }
        }
    }

    private void GenerateFromPreset(Form form)
    {
        float x = courseGenerator.GetLastPosition() + courseDefinition.piece;
        float y = courseGenerator.GetLastHeight() * courseDefinition.heightPerMeter;

        Transform[] terrains = form.preset.gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform t in terrains)
        {
            // If any child of the preset, raised by y, would reach the upper limit, nothing is
            // placed.
            if (t.localPosition.y + y >= courseDefinition.over * courseDefinition.heightPerMeter)
            {
                return;
            }
            if (t.localPosition.y + y <= courseDefinition.under * courseDefinition.heightPerMeter)
            {
                if (courseDefinition.bottom < t.position.y + y)
                {
                    return;
                }
            }
        }

        // The copy is shifted by the origination object's bounds, using its minimum x and maximum
        // y.
        float minX = form.preset.originationObject.renderer.bounds.min.x;
        float maxY = form.preset.originationObject.renderer.bounds.max.y;

        GameObject a = Instantiate(form.preset.gameObject, new Vector3(x - minX, y - maxY, 0), Quaternion.identity) as GameObject;
        // Only the copy's additionalObject is handed to the generator before the copy is
        // destroyed.
        courseGenerator.BindObjectLastPiece(a.GetComponent<CoursePreset>().additionalObject);
        Destroy(a);
    }
}
