/*
 * Scene singleton that builds the interaction marker from the prefab under _container on first
 * access. It gives the marker the camera used to turn world positions into screen positions.
 */
using UnityEngine;

public class InteractionMarkerFactory : MonoBehaviour
{
    [SerializeField]
    private InteractionMarker _interactionMarkerPrefab;

    [SerializeField]
    private Transform _container;

    [SerializeField]
    private Camera _camera;

    public static InteractionMarkerFactory Instance { get; private set; }

    private InteractionMarker _marker;

    /// <summary>
    /// A second factory destroys itself, and the registered one stays.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(this);
            return;
        }

        Instance = this;
    }

    public InteractionMarker Marker
    {
        get
        {
            // Unity reports a destroyed marker as null, so a new marker is built on the next
            // access.
            if(_marker != null)
            {
                return _marker;
            }

            _marker = Instantiate(_interactionMarkerPrefab, _container);
            _marker.Camera = _camera;

            return _marker;
        }
    }
}
