/*
 * One-time interaction: the first Interact locks the player and shows the jumpscare. When the
 * jumpscare closes, control returns to that player and the keys item goes into their inventory.
 * Any later Interact does nothing.
 */
using UnityEngine;

public class PatriciaInteractable : InteractableMonoBehaviour
{
    [SerializeField]
    PatriciaJumpscare _jumpscare;

    [SerializeField]
    InventoryItem _keys;

    bool _interacted;
    Player _interactedPlayer;

    void OnEnable()
    {
        _jumpscare.Closed += GiveKeys;
    }

    void OnDisable()
    {
        _jumpscare.Closed -= GiveKeys;
    }

    public override void Interact(Player player)
    {
        if (_interacted)
        {
            return;
        }

        _interactedPlayer = player;
        _interactedPlayer.Lock();
        _jumpscare.Show();
        _interacted = true;
    }

    /// <summary>
    /// Depends on Interact having stored the player first.
    /// </summary>
    void GiveKeys()
    {
        _interactedPlayer.StartControlling();
        _interactedPlayer.Inventory.Add(_keys);
    }
}
