using UnityEngine;

// Puts every MovingElement below it at the same moment of its path.
public class MovingElementSyncher : MonoBehaviour
{
    public void moveTo(float time)
    {
        foreach (MovingElement element in GetComponentsInChildren<MovingElement>())
            element.moveTo(time);
    }
}
