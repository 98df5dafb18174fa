/*
 * Interactable with fixed dialogs. Start throws unless the object is on the Interactable layer,
 * and Interact uses the brother's own dialog when one is assigned and the fallback otherwise.
 */
using System;
using UnityEngine;

public class DialogInteractable : InteractableMonoBehaviour
{
    [SerializeField]
    private Dialog _gregDialog;

    [SerializeField]
    private Dialog _rubenDialog;

    [SerializeField]
    private Dialog _fallback;

    private void Start()
    {
        if (gameObject.layer != LayerMask.NameToLayer("Interactable"))
        {
            throw new Exception("Gameobject " + gameObject.name + " is not an interactable");
        }
    }

    public override void Interact(Player player)
    {
        var dialog = _fallback;
        if (player._representedCharacter == PlayerCharacter.Greg && _gregDialog != null)
        {
            dialog = _gregDialog;
        }
        else if (player._representedCharacter == PlayerCharacter.Ruben && _rubenDialog != null)
        {
            dialog = _rubenDialog;
        }

        // Control goes back to the player when the window closes. Lock runs right after, in the
        // same call, so the player stays locked while the dialog is open.
        dialog.Show().DialogClosed += () =>
        {
            player.StartControlling();
        };

        player.Lock();
    }
}
