using UnityEngine;

public class LevelBootstrapper : MonoBehaviour
{
    [SerializeField]
    Game _game;

    [SerializeField]
    ClueView _clueView;

    /// <summary>
    /// Game is initialized before the clue view, which needs the game passed to it.
    /// </summary>
    void Awake()
    {
        _game.Initialize();
         _clueView.Initialize(_game);
    }

    // Yes this is scuffed but awake order is silly
    void Start()
    {
        _game.PlayIntroDialog();
    }
}
