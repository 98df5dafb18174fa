/*
 * Gives each brother his own dialog until he has closed it once, then the fallback; any other
 * character gets the fallback.
 */
using UnityEngine;

public class MumDialogProvider : MonoBehaviour, IDialogProvider
{
    [SerializeField]
    private Dialog _gregDialog;

    [SerializeField]
    private Dialog _rubenDialog;

    [SerializeField]
    private Dialog _fallback;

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
        // A fallback that is a separate asset matches neither branch, so closing it changes
        // nothing and it can be shown again.
        if (dialog == _gregDialog)
        {
            _shownGreg = true;
        }
        else if (dialog == _rubenDialog)
        {
            _shownRuben = true;
        }
    }
}
