/*
 * Door interactable. If a LockedDoor on the same object is locked, it shows a message or uses the
 * player's key to unlock the door instead of moving them. Otherwise it asks Game to enter the
 * target room, placing characters at the linked door's positions. Unlocking and entering therefore
 * take two separate interactions.
 */
using UnityEngine;

public class RoomTransition : InteractableMonoBehaviour
{
    [SerializeField]
    string _roomLockedMessage = "Locked";

    [SerializeField]
    string _roomLockedFromInsideMessage = "Locked from inside";

    [SerializeField]
    string _roomUnlockedMessage = "Unlocked door";

    [SerializeField]
    Room _targetLevel;

    [SerializeField]
    Transform _controlledPos;

    [SerializeField]
    Transform _followingPos;

    [SerializeField]
    RoomTransition _targetDoor;

    LockedDoor _lockedDoor;

    void Start()
    {
        // Looked up once; a door object without a LockedDoor is treated as open.
        _lockedDoor = GetComponent<LockedDoor>();
    }

    public Transform ControlledPos => _controlledPos;

    public Transform FollowingPos => _followingPos;

    public override void Interact(Player player)
    {
        if (_lockedDoor != null && _lockedDoor.IsLocked)
        {
            // A door locked from inside cannot be opened with a key here.
            if (_lockedDoor.IsFromInside)
            {
                InfoBox.Show(_roomLockedFromInsideMessage);
                return;
            }

            if (player.Inventory.Contains(_lockedDoor.Key))
            {
                _lockedDoor.Unlock();
                // A key that is not persistent is used up by unlocking.
                if (!_lockedDoor.Key.Persistent)
                {
                    player.Inventory.Remove(_lockedDoor.Key);
                }

                InfoBox.Show(_roomUnlockedMessage);
                 return;
            }

            InfoBox.Show(_roomLockedMessage);
            return;
        }

        // The arrival positions come from the destination door, not from this one.
        Game.Instance.EnterRoom(_targetLevel, _targetDoor.ControlledPos, _targetDoor.FollowingPos);
    }
}
