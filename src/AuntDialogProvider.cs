/*
 * Gives each brother his own dialog until he has closed it, and the fallback on every later talk;
 * any other character gets the fallback. Closing Greg's dialog shows the switching hint, and
 * closing Ruben's dialog adds the key item to Ruben's inventory.
 */
using UnityEngine;

public class AuntDialogProvider : MonoBehaviour, IDialogProvider
{
    [SerializeField]
    private Dialog _gregDialog;

    [SerializeField]
    private Dialog _rubenDialog;

    [SerializeField]
    private Dialog _fallback;

    [SerializeField]
    [Space(20)]
    private Player _ruben;

    [SerializeField]
    private InventoryItem _keyItem;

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
            _shownGreg = true;

            InfoBox.Show("Press [Q] to switch between brothers");
        }
        else if (dialog == _rubenDialog)
        {
            _shownRuben = true;
            // GetDialog stops returning Ruben's dialog once _shownRuben is set, so he receives the
            // key when he first closes it.
            _ruben.Inventory.Add(_keyItem);
        }
    }
}
