/*
 * Writes on this TextMesh the rounded distance in metres from the Motorcycle_Controller body to
 * this object, blanked while the parent LoopScript is not current; with no LoopScript parent the
 * distance always shows.
 */
using UnityEngine;

public class PlaneDistance : MonoBehaviour
{
    TextMesh SelfMesh;
    Color SelfColor;
    LoopScript SelfLoop;

    void Awake()
    {
        SelfMesh = GetComponent<TextMesh>();
        SelfLoop = GetComponentInParent<LoopScript>();
    }

    void Update()
    {
        if (SelfLoop != null)
        {
            if (!SelfLoop.isCurrent)
            {
                SelfMesh.text = string.Empty;
                return;
            }
        }

        float distance = Vector3.Distance(Motorcycle_Controller.Instance.body.position, transform.position);

        // Mathf.RoundToInt rounds halves to the even number, so 12.5 m shows as 12m.
        SelfMesh.text = Mathf.RoundToInt(distance).ToString() + "m";
    }
}
