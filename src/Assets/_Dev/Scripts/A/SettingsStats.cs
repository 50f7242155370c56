/*
 * Player settings stored as a component on the saved stats object, with defaults for sound, camera
 * and language.
 */
using UnityEngine;

public class SettingsStats : MonoBehaviour
{
    public int aiDiff;
    public float SoundBalance = 0.5f;
    public float BGMVol = 1f;
    public float SFXVol = 1f;
    public float camAdj = 1f;
    public bool showTuto = true;
    public Language language = Language.undefined;
}
