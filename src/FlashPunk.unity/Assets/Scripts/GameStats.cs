/*
 * Holds settings, progression and upgrade stats and a version of 1; Unity serializes none of these
 * fields.
 */
using UnityEngine;
using System;

public class GameStats : MonoBehaviour
{
    [NonSerialized]
    public SettingsStats settingsStats;
    [NonSerialized]
    public ProgressionStats progressionStats;
    [NonSerialized]
    public UpgradeStats upgradeStats;
    [NonSerialized]
    public int version = 1;
}
