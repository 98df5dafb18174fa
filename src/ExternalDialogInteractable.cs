/*
 * Interactable that lets a sibling IDialogProvider component choose the dialog; OnEnable throws if
 * there is none. Interact shows the dialog and locks the player. On close it returns control and
 * tells the provider which dialog ended.
 */
using System;

public class ExternalDialogInteractable : InteractableMonoBehaviour
{
    private IDialogProvider _dialogProvider;

    private void OnEnable()
    {
        _dialogProvider = GetComponent<IDialogProvider>();

        if (_dialogProvider == null)
        {
            throw new Exception("ExternalDialogInteractable requires a component that implements IDialogProvider");
        }
    }

    public override void Interact(Player player)
    {
        var dialog = _dialogProvider.GetDialog(player);
        dialog.Show().DialogClosed += () =>
        {
            player.StartControlling();
            _dialogProvider.NotifyClosed(dialog);
        };

        player.Lock();
    }
}
