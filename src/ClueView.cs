/*
 * Logs clue progress to the Unity console. Initialize subscribes to both ClueManager events and
 * OnDestroy unsubscribes, so Initialize must run before this object is destroyed.
 */
using UnityEngine;

public class ClueView : MonoBehaviour
{
    private Game _game;

    internal void Initialize(Game game)
    {
        _game = game;
        _game.ClueManager.ClueRegistered += LogClue;
        _game.ClueManager.AllCluesGathered += LogAllCluesGathered;
    }

    public void OnDestroy()
    {
        _game.ClueManager.ClueRegistered -= LogClue;
        _game.ClueManager.AllCluesGathered -= LogAllCluesGathered;
    }

    private void LogClue(Clue clue)
    {
        Debug.Log("got clueL: " + clue.ClueText);
    }

    private void LogAllCluesGathered()
    {
        Debug.Log("all clues gathered");
    }
}
