/*
 * Drives one playable character through states. Controlled reads input, moves within the current
 * room's x bounds, tracks the interactable in front and handles interact and stab. Following walks
 * toward a target player, while Scared and Locked do nothing each frame. StartControlling,
 * StartFollowing, BecomeScared and Lock switch states and set the layer, UI panel, sorting order
 * and animator flags to match. Awake creates the player's Inventory and hands it to its view.
 */
using System;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Read each controlled frame for the current room's bounds, so it must be set before this
    /// player is controlled.
    /// </summary>
    public Game _game;

    [SerializeField]
    private float _standMaxDistance = 3.5f;

    [SerializeField]
    public PlayerCharacter _representedCharacter;

    [SerializeField]
    private float _movementSpeed;

    [SerializeField]
    private SpriteRenderer _spriteRenderer;

    [SerializeField]
    LayerMask _interactionLayerMask;

    [SerializeField]
    private Animator _animator;


    [Space(20f)]
    [SerializeField]
    GameObject _uiPanel;

    [SerializeField]
    InventoryView _inventoryView;

    [SerializeField]
    InventoryItem _knife;

    Inventory _inventory;

    PlayerState _playerState;

    Player _target;
    /// <summary>
    /// Facing, +1 for right and -1 for left; it persists while standing still and sets the
    /// direction of both rays.
    /// </summary>
    int _direction = 1;

    [SerializeField]
    float _interactionRange = 2f;
     int _stabbableMask;

    [Space(20f)]
    [SerializeField]
    StabConfirmPanel _stabConfirmPanel;

    IInteractable _interactableInRange;

    /// <summary>
    /// Set to 0.5 seconds by StartControlling, so interact presses in the first half second after
    /// control is regained are ignored.
    /// </summary>
    float _interactCooldown;

    public int Direction => _direction;

    public PlayerState State => _playerState;

    public Inventory Inventory => _inventory;

    void Awake()
    {
        var playersLayerIndex = LayerMask.NameToLayer("Players");
        // Every layer except Players. The controlled character sits on Players, so the stab ray
        // starts inside its own collider without hitting it but can hit characters on other
        // layers.
        _stabbableMask = ~(1 << playersLayerIndex);

        _inventory = new Inventory();
        _inventoryView.Assign(_inventory);
    }

    public void StartControlling()
    {
        _interactCooldown = 0.5f;
        // Follower, scared and locked states use Default instead, which leaves them in reach of
        // the other character's stab ray.
        gameObject.layer = LayerMask.NameToLayer("Players");
        _uiPanel.SetActive(true);
        _playerState = PlayerState.Controlled;
        _animator.SetBool("IsScared", false);
        _spriteRenderer.sortingOrder = InterloperFacts.OrderInLayerControlled;
    }

    public void StartFollowing(Player target)
    {
        gameObject.layer = LayerMask.NameToLayer("Default");
        _uiPanel.SetActive(false);
        _playerState = PlayerState.Following;
        _spriteRenderer.sortingOrder = InterloperFacts.OrderInLayerFollowing;
        // Clears the in-range state of the current interactable before dropping the reference, so
        // it is not left thinking a player is near.
        if (_interactableInRange != null)
        {
            _interactableInRange.NotifyOutOfRange();
        }

        _interactableInRange = null;

        _target = target;
        _animator.SetBool("IsScared", false);
    }
    public void BecomeScared()
    {
        gameObject.layer = LayerMask.NameToLayer("Default");
        _uiPanel.SetActive(false);
        _playerState = PlayerState.Scared;
        _spriteRenderer.sortingOrder = InterloperFacts.OrderInLayerFollowing;

        _animator.SetBool("IsMoving", false);

        if (_interactableInRange != null)
        {
            _interactableInRange.NotifyOutOfRange();
        }

        _interactableInRange = null;
        _animator.SetBool("IsScared", true);
        // Any character other than Ruben gets Greg's message.
        if (_representedCharacter == PlayerCharacter.Ruben)
        {
            InfoBox.Show("Ruben is scared of the dog");
        } else
        {
            InfoBox.Show("Greg is scared of the blood");
        }
        
    }

    void Update()
    {
        // Scared and Locked have no case, so the character stays still until one of the state
        // methods is called.
        switch (_playerState)
        {
            case PlayerState.Controlled:
                HandleControlledState();
                break;
            case PlayerState.Following:
                HandleFollowingState();
                break;
        }
    }

    void HandleControlledState()
    {
        _interactCooldown -= Time.deltaTime;
        // GetAxisRaw gives -1, 0 or 1, so the vector is a unit step or zero.
        var direction = new Vector3(Input.GetAxisRaw("Horizontal"), 0, 0).normalized;

        if (direction != Vector3.zero)
        {
            _direction = Math.Sign(direction.x);
            _spriteRenderer.flipX = _direction < 0;
            
            _animator.SetBool("IsMoving", true);
            
        }
        else
        {
            
            _animator.SetBool("IsMoving", false);
        }

        // Moves by speed in units per second times the frame time.
        transform.position += direction.normalized * _movementSpeed * Time.deltaTime;

        RoomBox box = _game.Room._roomBox;


        // Restrict to space
        if (!box.IsWithin(transform.position))
        {
            // Only x is clamped. For example, with bounds (-5, 8), an x of 8.3 becomes 8.
            var posX = Mathf.Clamp(transform.position.x, box.MinX, box.MaxX);
            transform.position = new Vector3(posX, transform.position.y, transform.position.z);
        }

        // Check for interactables in front
        var dirVec = new Vector3(_direction, 0, 0);
        // Casts from the character's position in the facing direction for _interactionRange units,
        // against the interaction layers only.
        var rayHit = Physics2D.Raycast(transform.position, dirVec, _interactionRange, _interactionLayerMask.value);

        if (rayHit.collider != null && rayHit.collider.TryGetComponent<IInteractable>(out var interactable))
        {
            // When a different interactable comes into view, the old one is told it is out of
            // range first.
            if (_interactableInRange != null && _interactableInRange != interactable)
            {
                _interactableInRange.NotifyOutOfRange();
            }

            _interactableInRange = interactable;
            // NotifyInRange is called every frame while the target stays in view, not only when it
            // is first seen.
            _interactableInRange.NotifyInRange(this);
        } else if (_interactableInRange != null)
        {
            _interactableInRange.NotifyOutOfRange();
            _interactableInRange = null;
        }

        if (_interactCooldown <= 0 && Controls.IsInteractPressed() && _interactableInRange != null)
        {
            Debug.Log("Interacted again");
            // Clears the in-range state before the interaction runs, since the interaction may
            // lock the player or move them to another room.
            _interactableInRange.NotifyOutOfRange();
            _interactableInRange.Interact(this);
        }

        // Stabbing ignores the interact cooldown.
        if (Controls.IsStabPressed())
        {
            if (_inventory.Contains(_knife))
            {
                // Uses the mask that skips only Players, not the interaction mask, so any
                // Stabbable collider in range can be hit.
                var hit = Physics2D.Raycast(transform.position, dirVec, _interactionRange, _stabbableMask);

                if (hit.collider != null)
                {
                    if (hit.collider.TryGetComponent<Stabbable>(out var stabbable))
                    {
                        _stabConfirmPanel.Show(this, stabbable.Character);
                        // Stays locked until the panel's Close calls StartControlling.
                        Lock();
                    }
                }
            } else
            {
                InfoBox.Show("You do not have the knife");
            }
        }
    }

    void HandleFollowingState()
    {
        // Compares squared distances to avoid a square root; a _standMaxDistance of 3.5 gives a
        // threshold of 12.25.
        var distanceSqr = (transform.position - _target.transform.position).sqrMagnitude;

        var maxDistanceSqr = _standMaxDistance * _standMaxDistance;
        var isMoving = distanceSqr > maxDistanceSqr;
        if (isMoving)
        {
            // The full 3D direction is used, so the follower also closes gaps in y and z, and it
            // is not clamped to the room bounds.
            var direction = (_target.transform.position - transform.position).normalized;
            // Keeps the previous facing when the target is straight above or below.
            if (direction.x != 0)
            {
                _direction = Math.Sign(direction.x);
                _spriteRenderer.flipX = _direction < 0;
            }

            transform.position += direction * _movementSpeed * Time.deltaTime;
        }
        _animator.SetBool("IsMoving", isMoving);
    }

    /// <summary>
    /// Stops animation and releases any interactable; Update then does nothing until a state method
    /// such as StartControlling runs.
    /// </summary>
    public void Lock()
    {
        gameObject.layer = LayerMask.NameToLayer("Default");
        _playerState = PlayerState.Locked;
        _animator.SetBool("IsMoving", false);
        _animator.SetBool("IsScared", false);
        if (_interactableInRange != null)
        {
            _interactableInRange.NotifyOutOfRange();
            _interactableInRange = null;
        }
    }
}
