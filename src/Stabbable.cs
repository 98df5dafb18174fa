/*
 * Marks an object as a stab target and names which character it is.
 */
using UnityEngine;

public class Stabbable : MonoBehaviour
{
    public LineSpeaker Character;
}
