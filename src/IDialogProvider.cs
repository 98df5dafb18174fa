/// <summary>
/// Chooses a dialog for a brother and learns which dialog has just closed.
/// </summary>
public interface IDialogProvider
{
    public Dialog GetDialog(Player player);

    public void NotifyClosed(Dialog dialog);
}
