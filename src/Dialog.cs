/*
 * Asset of spoken lines and an optional clue. Show gets a window from the factory, which closes
 * any earlier one, loads this dialog and displays it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Dialog", menuName = "Interloper/Dialog")]
public class Dialog : ScriptableObject
{
    [SerializeField]
    public DialogLine[] Lines;

    [SerializeField]
    public Clue GivenClue;

    public DialogWindow Show()
    {
        var dialogWindow = DialogWindowFactory.Instance.CreateDialogWindow();
        dialogWindow.AssignDialog(this);
        dialogWindow.Show();
        return dialogWindow;
    }
}
