/*
 * Shows a dialog one line at a time with a typewriter effect. An interact press either completes
 * the current line or moves to the next one, and the window closes after the last line. Close
 * fires DialogClosed, removes every handler, registers the dialog's clue and destroys the window
 * object. AssignDialog must run before Show and before the first Update.
 */
using System;
using TMPro;
using UnityEngine;

public class DialogWindow : MonoBehaviour
{
    [SerializeField]
    private GameObject _root;

    [SerializeField]
    private TextMeshProUGUI _dialogText;

    [SerializeField]
    private TextMeshProUGUI _speakerNameText;

    [SerializeField]
    private float _textSpeedPS = 20f;

    private int _line;

    private float _char;

    public Dialog Dialog { get; private set; }

    public event Action DialogClosed;

    public void AssignDialog(Dialog dialog)
    {
        Dialog = dialog;
        _line = 0;
        _char = 0;
    }

    private void Awake()
    {
        _root.SetActive(false);
    }

    public void Show()
    {
        var firstLine = Dialog.Lines[0];
        _dialogText.text = string.Empty;

        _root.SetActive(true);
    }

    private void Update()
    {
        // Insert skips the rest of the dialog at once.
        if (Input.GetKeyDown(KeyCode.Insert))
        {
            Close();
            return;
        }

        // Example: at 20 characters per second and 0.05 s per frame, _char grows by 1 each frame,
        // so after 10 frames the first 10 characters show.
        _char += _textSpeedPS * Time.deltaTime;
        var shownChar = Mathf.FloorToInt(_char);

        var line = Dialog.Lines[_line];

        var toShow = line.Text.Substring(0, Mathf.Min(shownChar, line.Text.Length));

        _speakerNameText.text = line.SpeakerName;
        _dialogText.text = toShow;


        if (Controls.IsInteractPressed())
        {
            if(shownChar < line.Text.Length)
            {
                _char = line.Text.Length;
                return;
            }

            _line++;

            if (_line >= Dialog.Lines.Length)
            {
                Close();
            }
            else
            {
                _char = 0;
            }
        }


    }

    public void Close()
    {
        _root.SetActive(false);
        DialogClosed?.Invoke();

        // Removing every handler after the invoke means no listener stays attached to this
        // destroyed window.
        foreach (var item in DialogClosed.GetInvocationList())
        {
            DialogClosed -= (Action)item;
        }

        if(Dialog.GivenClue != null)
        {
            Dialog.GivenClue.Register();
        }

        Destroy(gameObject);
    }
}
