/*
 * Scene component that names the Room asset for this room. While selected in the editor it draws
 * the walk bounds in yellow and the camera bounds in blue. It also draws spheres at Greg's spawn
 * (green), Ruben's spawn (red) and the scared position (white).
 */
using UnityEngine;

public class RoomInstance : MonoBehaviour
{
    public Room Room => _room;

    [SerializeField]
    Room _room;

    void OnDrawGizmosSelected()
    {
        var box = _room._roomBox;
        // Graph level boundaries
        float halfDrawSize = box._drawSize * 0.5f;
        Vector2 levelBounds = box._boundaries;
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(new Vector3(levelBounds.x, -halfDrawSize, transform.position.z), new Vector3(levelBounds.x, halfDrawSize, transform.position.z));
        Gizmos.DrawLine(new Vector3(levelBounds.y, -halfDrawSize, transform.position.z), new Vector3(levelBounds.y, halfDrawSize, transform.position.z));

        // Graph camera bounds
        Gizmos.color = Color.blue;
        // The camera lines use the walk box's height, not the camera box's own drawSize.
        Vector2 cameraBounds = _room._cameraBox._boundaries;
        Gizmos.DrawLine(new Vector3(cameraBounds.x, -halfDrawSize, transform.position.z), new Vector3(cameraBounds.x, halfDrawSize, transform.position.z));
        Gizmos.DrawLine(new Vector3(cameraBounds.y, -halfDrawSize, transform.position.z), new Vector3(cameraBounds.y, halfDrawSize, transform.position.z));

        // Graph spawnpoints
        Gizmos.color = Color.green;
        // The spheres use radius 0.2 at z 0, whatever this object's position is.
        Gizmos.DrawSphere(new Vector3(_room._gregSpawnPosition.x, _room._gregSpawnPosition.y, 0), 0.2f);
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(new Vector3(_room._rubenSpawnPosition.x, _room._rubenSpawnPosition.y, 0), 0.2f);
        Gizmos.color = Color.white;
        Gizmos.DrawSphere(new Vector3(_room._scaredPosition.x, _room._scaredPosition.y, 0), 0.2f);
    }
}
