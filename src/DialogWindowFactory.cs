/*
 * Scene singleton that creates dialog windows from a prefab under _container and remembers the
 * latest one. Before it creates a new window it closes the remembered one if it still exists,
 * which runs that window's close handlers.
 */
using UnityEngine;

public class DialogWindowFactory : MonoBehaviour
{
    [SerializeField]
    private DialogWindow _prefab;

    [SerializeField]
    private Transform _container;


    public static DialogWindowFactory Instance { get; private set; }

    private DialogWindow _window;

    /// <summary>
    /// A second factory destroys itself, and the registered one stays.
    /// </summary>
    private void Awake()
    {
        if(Instance != null)
        {
            Destroy(this);
            return;
        }

        Instance = this;

    }

    public DialogWindow CreateDialogWindow()
    {
        if(_window != null)
        {
            _window.Close();
        }

        _window = Instantiate(_prefab, _container);
        return _window;
    }
}
