/*
 * On-screen prompt for interactables. The static Show and Hide both go through the one marker that
 * InteractionMarkerFactory provides. ShowAt places it by converting the world position to screen
 * space.
 */
using TMPro;
using UnityEngine;

public class InteractionMarker : MonoBehaviour
{
    [SerializeField]
    private Transform _root;

    [SerializeField]
    private TextMeshProUGUI _infoText;

    private InteractionInfo _info;

    public Camera Camera { private get; set; }

    private void Awake()
    {
        _root.gameObject.SetActive(false);
    }

    public static void Show(InteractionInfo info, Vector2 pos)
    {
        InteractionMarkerFactory.Instance.Marker.ShowAt(info, pos);
    }

    public static void Hide() 
    {
        InteractionMarkerFactory.Instance.Marker.HideInstance();
    }

    public void ShowAt(InteractionInfo info, Vector2 pos)
    {
        _info = info;
        _infoText.text = _info.Text;

        _root.gameObject.SetActive(true);
        // Camera must be set before ShowAt; the factory assigns it when it creates the marker.
        _root.position = Camera.WorldToScreenPoint(pos);
    }

    public void HideInstance()
    {
        _root.gameObject.SetActive(false);
    }
}
