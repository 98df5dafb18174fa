/*
 * Ignores which brother asks: it returns the Greg dialog until that dialog has been closed once,
 * then the fallback for everyone.
 */
using UnityEngine;

public class EmoDialogProvider : MonoBehaviour, IDialogProvider
{
    [SerializeField]
    private Dialog _gregDialog;

    [SerializeField]
    private Dialog _fallback;

    private bool _shownGreg;

    public Dialog GetDialog(Player player)
    {
        return _shownGreg ? _fallback : _gregDialog;
    }

    public void NotifyClosed(Dialog dialog)
    {
        if (dialog == _gregDialog)
        {
            _shownGreg = true;
        }
    }
}
