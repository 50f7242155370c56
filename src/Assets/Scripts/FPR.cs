using UnityEngine;

/// <summary>
/// Holds a static instance slot; Start does nothing.
/// </summary>
public class FPR : MonoBehaviour
{
    public static FPR instance;

    // Use this for initialization
    void Start()
    {
        
    }
}
