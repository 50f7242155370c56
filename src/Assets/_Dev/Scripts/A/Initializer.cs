using UnityEngine;

public class Initializer : MonoBehaviour
{
    /// <summary>
    /// Passes itself so GameHelper receives it in init2.
    /// </summary>
    void Awake()
    {
        //We dont need it but we need a unity method to give birth to the MainLoop object
        GameMaster.init(this, null);
    }
}
