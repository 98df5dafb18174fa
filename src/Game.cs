/*
 * Holds the two brothers, the current room, the clue manager and the brother under control.
 * Initialize sets up the static instance and enters the start room. The intro dialog keeps both
 * brothers locked until it closes. Update handles switching between brothers and explains each
 * refusal with an info message. Stab ends the game.
 */
using System;
using UnityEngine;

public class Game : MonoBehaviour
{
    [SerializeField]
    private Dialog _introDialog;

    [Space(20)]
    [SerializeField]
    private PlayerCharacter _startingCharacter;

    [SerializeField]
    private Player _gregPrefab;

    [SerializeField]
    private Player _rubenPrefab;

    [SerializeField]
    private Room _startRoom;

    [SerializeField]
    private CameraMovement _camera;

    /// <summary>
    /// Number of distinct clues ClueManager waits for before raising AllCluesGathered.
    /// </summary>
    [SerializeField]
    private int _clueCount = 2;

    [Space(20)]
    [SerializeField]
    private RoomInstance[] _rooms;

    [Space(20)]
    [SerializeField]

    private string _cannotSwitchAloneMessage = "Cannot switch: Only one brother in room";

    [SerializeField]

    private string _cannotSwitchGregScared = "Cannot switch: Greg is scared of blood";

    [SerializeField]

    private string _cannotSwitchRubenScared = "Cannot switch: Ruben is scared of the dog";

    [Space(20)]
    [SerializeField]
    private GameObject _finalCorrectPanel;

    [SerializeField]
    private GameObject _finalIncorrectPanel;

    private Room _room;

    private static Game _instance;

    [SerializeField]
    private Player _greg;
    [SerializeField]
    private Player _ruben;
    private Player _controlledCharacter;
    private ClueManager _clueManager;

    public static Game Instance => _instance;

    public Room Room => _room;

    public Player ControlledCharacter => _controlledCharacter;

    public ClueManager ClueManager => _clueManager;

    /// <summary>
    /// Must run before Instance, ClueManager or Room are used. A second Game destroys only this
    /// component and leaves the first in place.
    /// </summary>
    public void Initialize()
    {
        if (_instance != null)
        {
            Destroy(this);
            return;
        }

        _finalCorrectPanel.gameObject.SetActive(false);
        _finalIncorrectPanel.gameObject.SetActive(false);

        _greg._game = this;
        _ruben._game = this;

        _clueManager = new(_clueCount);


        _instance = this;
        EnterRoom(_startRoom);
    }

    public void PlayIntroDialog()
    {
        _greg.Lock();
        _ruben.Lock();
        _introDialog.Show().DialogClosed += () =>
        {
            // _controlledCharacter is first set to the other brother, so SwitchCharacter has a
            // current brother to make follow. Example: a Greg start sets it to Ruben, and then
            // Ruben follows Greg.
            _controlledCharacter = _startingCharacter == PlayerCharacter.Greg ? _ruben : _greg;
            SwitchCharacter(_startingCharacter == PlayerCharacter.Greg ? _greg : _ruben);
        };
    }

    /// <summary>
    /// Uses the room's fixed spawn points and leaves the brothers' active and scared states alone.
    /// An unknown room throws only after every RoomInstance has been deactivated.
    /// </summary>
    public void EnterRoom(Room room)
    {
        _room = room;

        _greg.transform.position = room._gregSpawnPosition;
        _ruben.transform.position = room._rubenSpawnPosition;

        bool seen = false;
        foreach (var item in _rooms)
        {
            var shown = item.Room == room;
            seen |= shown;

            item.gameObject.SetActive(shown);
        }

        if(seen == false)
        {
            throw new Exception("Room " + room.name + " not found in the scene!");
        }

        _camera.Snap();
    }

    /// <summary>
    /// The controlled brother goes to controlledPos and the other to followingPos, then the room's
    /// presence and scare rules apply. Both steps are skipped while no brother is controlled yet.
    /// </summary>
    public void EnterRoom(Room room, Transform controlledPos, Transform followingPos)
    {
        bool seen = false;
        foreach (var item in _rooms)
        {
            var shown = item.Room == room;
            seen |= shown;

            item.gameObject.SetActive(shown);
        }

        if (seen == false)
        {
            throw new Exception("Room " + room.name + " not found in the scene!");
        }

        _room = room;

        if (_controlledCharacter != null)
        {
            _controlledCharacter.transform.position = controlledPos.position;
            (_controlledCharacter == _greg ? _ruben : _greg).transform.position = followingPos.position;

            HandleRoomCharacterDetails();
        }

        _camera.Snap();
    }

    /// <summary>
    /// Each SoftSwitch can replace the controlled brother, so later checks override earlier ones. A
    /// scared brother is moved to _scaredPosition and control goes to the other.
    /// </summary>
    private void HandleRoomCharacterDetails()
    {
        _greg.gameObject.SetActive(_room.HasGreg);
        _ruben.gameObject.SetActive(_room.HasRuben);

        // Changes control without making the old brother follow, and does nothing if that brother
        // already has control.
        void SoftSwitch(Player player)
        {
            if (_controlledCharacter != player)
            {
                _controlledCharacter = player;
                _controlledCharacter.StartControlling();
            }
        }

        if (!_room.HasGreg)
        {
            SoftSwitch(_ruben);
        }

        if (!_room.HasRuben)
        {
            SoftSwitch(_greg);
        }

        if (_room.IsGregScared)
        {
            _greg.BecomeScared();
            _greg.transform.position = _room._scaredPosition;
            SoftSwitch(_ruben);
        }

        if (_room.IsRubenScared)
        {
            _ruben.BecomeScared();
            _ruben.transform.position = _room._scaredPosition;
            SoftSwitch(_greg);
        }

        // A room with no scare gives the usual roles back: one brother is controlled and the other
        // follows him.
        if (!_room.IsRubenScared && !_room.IsGregScared && _controlledCharacter != null)
        {
            ResetScareFactor();
        }
    }

    private void ResetScareFactor()
    {
        _controlledCharacter.StartControlling();
        (_controlledCharacter == _greg ? _ruben : _greg).StartFollowing(_controlledCharacter);
    }

    /// <summary>
    /// Creates a brother under this Game's transform and links it back to this Game.
    /// </summary>
    private Player SpawnPlayer(Player prefab, Room level)
    {
        var player = Instantiate(prefab, transform);
        player._game = this;

        return player;
    }

    private void Update()
    {
        // No switch input is read while either brother is locked, for example during a dialog.
        if (_greg.State == PlayerState.Locked || _ruben.State == PlayerState.Locked)
        {
            return;
        }

        // Refusals are checked in this order: missing brother, scared Greg, scared Ruben. Each one
        // blocks all switching and only shows its message when Q is pressed.
        if (!_room.HasRuben || !_room.HasGreg)
        {
            if (Controls.IsSwitchPressed())
            {
                InfoBox.Show(_cannotSwitchAloneMessage);
            }

            return;
        }

        if (_greg.State == PlayerState.Scared)
        {
            if (Controls.IsSwitchPressed())
            {
                InfoBox.Show(_cannotSwitchGregScared);
            }

            return;
        }

        if (_ruben.State == PlayerState.Scared)
        {
            if (Controls.IsSwitchPressed())
            {
                InfoBox.Show(_cannotSwitchRubenScared);
            }

            return;
        }

        if (Controls.IsSwitchPressed())
        {
            if (_controlledCharacter == _greg)
            {
                SwitchCharacter(_ruben);
            }
            else
            {
                SwitchCharacter(_greg);
            }
        }

        var ch = Controls.GetSwitchedCharacter();
        if (ch.HasValue)
        {
            SwitchCharacter(ch.Value == PlayerCharacter.Greg ? _greg : _ruben);
        }

    }

    /// <summary>
    /// The current brother must be told to follow before _controlledCharacter is replaced, so a
    /// current brother is required.
    /// </summary>
    private void SwitchCharacter(Player newCharacter)
    {
        _controlledCharacter.StartFollowing(newCharacter);
        _controlledCharacter = newCharacter;
        _controlledCharacter.StartControlling();
    }

    /// <summary>
    /// Ends the game. Scaled time is frozen and both brothers are hidden. Only LineSpeaker.Ruben
    /// shows the correct panel; every other speaker shows the incorrect one.
    /// </summary>
    internal void Stab(LineSpeaker character)
    {
        Time.timeScale = 0;

        _greg.gameObject.SetActive(false);
        _ruben.gameObject.SetActive(false);

        if (character == LineSpeaker.Ruben)
        {
            _finalCorrectPanel.gameObject.SetActive(true);
        }
        else
        {
            _finalIncorrectPanel.gameObject.SetActive(true);
        }
    }
}
