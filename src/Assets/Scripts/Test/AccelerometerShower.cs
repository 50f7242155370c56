/*
 * Moves the child "dot" from its starting local position by acceleration times amp, using raw
 * Input.acceleration or the filtered AccelControls.value.
 */
using UnityEngine;

public class AccelerometerShower : MonoBehaviour
{
    Transform dot;
    Vector3 start;
    [SerializeField]float amp;
    [SerializeField]bool raw;

    // Use this for initialization
    void Start()
    {
        dot = transform.FindChild("dot");
        start = dot.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {

        Vector3 acc;
        if (raw)
        {
            acc = Input.acceleration;
        }
        else
        {
            acc = AccelControls.value;
        }
        Vector3 currPos;
        currPos = new Vector3();
        currPos.x = acc.x * amp;
        currPos.y = acc.y * amp;
        // Adding start puts the dot back at its original spot when tilt is zero.
        currPos += start;

        dot.transform.localPosition = currPos;
    }
}
