/*
 * Base for objects a brother can use; each subclass supplies Interact. When a player comes in
 * range, the interaction marker shows that brother's text above the object at _markerOffset. An
 * optional Highlighter on the same object fades to _hightlightStrength in range and back to 0 out
 * of range.
 */
using UnityEngine;

public abstract class InteractableMonoBehaviour : MonoBehaviour, IInteractable
{
    [SerializeField]
    private InteractionInfo _gregInfo;

    [SerializeField]
    private InteractionInfo _rubenInfo;

    [SerializeField]
    private Vector3 _markerOffset;

    [SerializeField]
    private float _hightlightStrength = 0.1f;

    private Highlighter _highlighter;

    public abstract void Interact(Player player);

    private void Awake()
    {
        _highlighter = GetComponent<Highlighter>();
    }

    public void NotifyInRange(Player player)
    {
        // Any character other than Greg gets the Ruben text.
        var info = player._representedCharacter == PlayerCharacter.Greg ? _gregInfo : _rubenInfo;

        InteractionMarker.Show(info, transform.position + _markerOffset);

        if(_highlighter != null)
        {
            _highlighter.FadeHighlight(_hightlightStrength);
        }
    }

    public void NotifyOutOfRange()
    {
        InteractionMarker.Hide();

        if (_highlighter != null)
        {
            _highlighter.FadeHighlight(0);
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;

        Gizmos.DrawWireSphere(transform.position + _markerOffset, 0.2f);
    }
}
