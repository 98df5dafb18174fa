/*
 * Holds a door's lock state: TryUnlock opens it only for the exact key item, while Unlock opens it
 * unconditionally, along with any linked door.
 */
using UnityEngine;

public class LockedDoor : MonoBehaviour
{
    [SerializeField] private InventoryItem _key;
    [SerializeField] private bool _fromInside;
    [SerializeField] private LockedDoor _connectedDoor;

    private bool _locked = true;

    public bool IsLocked => _locked;
    public InventoryItem Key => _key;
    public bool IsFromInside => _fromInside;

    public bool TryUnlock(InventoryItem item)
    {
        if (item == null) return false;
        // Reference comparison, so only the assigned key item matches.
        if (item == _key)
        {
            _locked = false;
            return true;
        }
        return false;
    }

    internal void Unlock()
    {
        _locked = false;

        if (_connectedDoor != null)
        {
            // Sets the field directly rather than calling Unlock, so the linked door does not call
            // back into this one.
            _connectedDoor._locked = false;
        }
    }
}
