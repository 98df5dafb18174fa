/*
 * Confirmation dialog for a stab. Show records the player and the target character and displays
 * the prefix plus the target's name. Confirm passes the character to Game.Stab and then closes.
 * Close, also reached with Escape, hides the dialog and gives control back to the recorded player.
 */
using TMPro;
using UnityEngine;

public class StabConfirmPanel : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI _text;

    [SerializeField]
    GameObject _root;

    [SerializeField]
    Game _game;

    [SerializeField]
    string _prefix;

    LineSpeaker _character;

    Player _player;

    void Awake()
    {
        // Hides the dialog at start; no player is recorded yet, so no control change happens.
        Close();
    }

    public void Show(Player player, LineSpeaker character)
    {
        _player = player;
        _character = character;

        _text.text = $"{_prefix}{InterloperFacts.GetSpeakerName(_character)}";
        _root.SetActive(true);
    }

    public void Close()
    {
        _root.SetActive(false);
        if (_player != null)
        {
            _player.StartControlling();
        }
    }

    public void Confirm()
    {
        _game.Stab(_character);
        Close();
    }

    void Update()
    {
        if (_root.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }
}
