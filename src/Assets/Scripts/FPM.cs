/*
 * Tells whether a slot's mission advancement is at or below its goal.
 */
using UnityEngine;

public class FPM
{
    internal static bool numPurple(MissionSlot mission)
    {
        return mission.mission.advancement <= mission.mission.goal;
    }
}
