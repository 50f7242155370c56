using UnityEngine;
using Prime31;

public class FPR : MonoBehaviour
{
    public static FPR instance;

    // Use this for initialization
    void Start()
    {
        
    }
}
