/*
 * Keyboard mapping read with GetKeyDown, so each check is true only in the frame a key goes down.
 * E, Return or Space interact, F stabs and Q switches brothers.
 */
using UnityEngine;

public static class Controls
{
    public static bool IsInteractPressed()
    {
        return Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space);
    }

    public static bool IsStabPressed()
    {
        return Input.GetKeyDown(KeyCode.F);
    }

    public static bool IsSwitchPressed()
    {
        return Input.GetKeyDown(KeyCode.Q);
    }

    /// <summary>
    /// Key 1 picks Greg and key 2 picks Ruben; null means neither key went down.
    /// </summary>
    public static PlayerCharacter? GetSwitchedCharacter()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            return PlayerCharacter.Greg;
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            return PlayerCharacter.Ruben;
        }
        else
        {
            return null;
        }
    }
}
