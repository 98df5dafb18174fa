/*
 * Test interactable that only logs which player used which object.
 */
using UnityEngine;

public class DebugInteractable : InteractableMonoBehaviour
{
    public override void Interact(Player player)
    {
        Debug.Log("Player " + player.name + " interacted with " + gameObject.name);
    }
}
