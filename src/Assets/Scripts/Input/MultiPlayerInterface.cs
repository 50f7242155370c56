/*
 * Reads buttons and axes for controller players 1 to 4 through OuyaKeys, either for the single
 * player in myPlayer or, when myPlayer is 0, for any of them. With doNotDisturbIfNotPlaying set,
 * that any-player mode skips players PlayerManager does not report as human. A button read that
 * succeeds records the player in the static whichPlayerPressed, which all instances and the static
 * helpers share. The static overloads run the same scans without an instance.
 */
using UnityEngine;

public class MultiPlayerInterface : MonoBehaviour
{
    /// <summary>
    /// Loops start at maxPlayers + 1 and pre-decrement, visiting 4, 3, 2, 1; player 0 is never
    /// read, and when several press at once the highest number wins.
    /// </summary>
    public static int maxPlayers=4;
    public int myPlayer;
    /// <summary>
    /// Left unchanged when no button is found, so it keeps the last player that pressed.
    /// </summary>
    public static int whichPlayerPressed;
    bool sampleIt = true;
    public bool doNotDisturbIfNotPlaying = true;


    public bool GetButton(ControllerButton input)
    {
        if (myPlayer == 0)// no player set
        {
            for (int i = maxPlayers + 1; --i > 0; )
            {
                bool disturb = true;
                if (doNotDisturbIfNotPlaying && !PlayerManager.isHumanPlayer(i))
                {
                    disturb = false;
                }
                if (disturb && OuyaKeys.GetButton(input, i))
                {
                    whichPlayerPressed = i;
                    return true;
                }
            }
            return false;
        }
        else
        {
            if (OuyaKeys.GetButton(input, myPlayer))
            {
                whichPlayerPressed = myPlayer;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// In any-player mode each listened player's value beyond the 0.26 dead zone is added, so two
    /// players at 1.0 give 2.0 and opposite pushes cancel out.
    /// </summary>
    public float GetAxis(ControllerAxis input)
    {
        if (myPlayer == 0)// no player set
        {
            float num = 0;
            for (int i = maxPlayers + 1; --i > 0; )
            {
                bool disturb = true;
                if (doNotDisturbIfNotPlaying && !PlayerManager.isHumanPlayer(i))
                {
                    disturb = false;
                }
                if (disturb)
                {
                    float b = OuyaKeys.GetAxis(input, i);
                    if (b > 0.26f || b < -0.26f)
                    {
                        num += b;
                    }
                }
            }
            return num;
        }
        else
        {
            // A single player uses a 0.25 dead zone and gets the raw value back, not a sum.
            float num = OuyaKeys.GetAxis(input, myPlayer);
            if (num > 0.25f || num < -0.25f)
            {
                return num;
            }
            return 0;
        }
    }
    #region static
    public static bool GetButtonStatic(ControllerButton input,int player)
    {
        return OuyaKeys.GetButton(input, player);
    }
    /// <summary>
    /// On a hit both the out value and the static are set; on a miss the out value reports the
    /// previously stored player.
    /// </summary>
    public static bool GetButtonStatic(ControllerButton input, out int whichPlayerPressed)
    {
        for (int i = maxPlayers + 1; --i > 0; )
        {
            if (OuyaKeys.GetButton(input, i))
            {
                MultiPlayerInterface.whichPlayerPressed = whichPlayerPressed = i;
                return true;
            }
        }
        whichPlayerPressed = MultiPlayerInterface.whichPlayerPressed;
        return false;
    }

    /// <summary>
    /// Scans all four players with no human-player filter.
    /// </summary>
    public static bool GetButtonStatic(ControllerButton input)
    {
        for (int i = maxPlayers+1; --i > 0; )
        {
            if (OuyaKeys.GetButton(input, i))
            {
                whichPlayerPressed = whichPlayerPressed = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// inGame true applies the human-player filter; false behaves like the plain overload.
    /// </summary>
    public static bool GetButtonStatic(ControllerButton input,bool inGame)
    {
        for (int i = maxPlayers + 1; --i > 0; )
        {
            bool disturb = true;
            if (inGame)
            {
                if (!PlayerManager.isHumanPlayer(i))
                {
                    disturb = false;
                }                
            }
            if (OuyaKeys.GetButton(input, i) && disturb)
            {
                whichPlayerPressed = whichPlayerPressed = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sums every player's axis beyond 0.26 with no filter.
    /// </summary>
    public static float GetAxisStatic(ControllerAxis input)
    {
        float num = 0;
        for (int i = maxPlayers+1; --i > 0; )
        {
            float b = OuyaKeys.GetAxis(input, i);
            if (b > 0.26f || b < -0.26f)
            {
                num += b;
            }
        }
        return num;
    }
    #endregion
}
