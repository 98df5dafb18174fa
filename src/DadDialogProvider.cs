/*
 * Gives each brother his own dialog until he has closed it, then the fallback. Closing a brother's
 * own dialog adds the knife item to that brother's inventory.
 */
using UnityEngine;

public class DadDialogProvider : MonoBehaviour, IDialogProvider
{
    [SerializeField]
    private Dialog _gregDialog;

    [SerializeField]
    private Dialog _rubenDialog;

    [SerializeField]
    private Dialog _fallback;

    [SerializeField]
    private InventoryItem _knife;

    [SerializeField]
    private Player _greg;

    [SerializeField]
    private Player _ruben;

    private bool _shownGreg;

    private bool _shownRuben;

    public Dialog GetDialog(Player player)
    {
        return player._representedCharacter switch
        {
            PlayerCharacter.Greg => _shownGreg ? _fallback : _gregDialog,
            PlayerCharacter.Ruben => _shownRuben ? _fallback : _rubenDialog,
            _ => _fallback
        };
    }

    public void NotifyClosed(Dialog dialog)
    {
        if (dialog == _gregDialog)
        {
            // GetDialog stops offering this dialog once the flag is set, so each brother gets the
            // knife when he first closes his own dialog.
            _greg.Inventory.Add(_knife);
            _shownGreg = true;
        }
        else if (dialog == _rubenDialog)
        {
            _ruben.Inventory.Add(_knife);
            _shownRuben = true;
        }
    }
}
