/*
 * Gives each brother his own dialog until he has closed it, then the fallback.
 */
using UnityEngine;

public class SisterBoyfriendDialogProvider : MonoBehaviour, IDialogProvider
{
    [SerializeField]
    private Dialog _gregDialog;

    [SerializeField]
    private Dialog _rubenDialog;

    [SerializeField]
    private Dialog _fallback;

    private bool _shownGreg;

    private bool _shownRuben;

    /// <summary>
    /// Example: Ruben talks first and gets _rubenDialog. Once it closes, _shownRuben is true and
    /// his next talk returns _fallback, while Greg still gets _gregDialog.
    /// </summary>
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
            _shownGreg = true;
        }
        else if (dialog == _rubenDialog)
        {
            _shownRuben = true;
        }
    }
}
