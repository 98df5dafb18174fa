/*
 * Draws scene-view gizmos for a Room asset. Yellow vertical lines mark the room's left and right x
 * bounds, a green sphere marks Greg's spawn point and a red sphere marks Ruben's.
 */
using UnityEngine;

public class LevelDisplay : MonoBehaviour
{
    [SerializeField]
    Room _level;

    void OnDrawGizmos()
    {
        var box = _level._roomBox;
        // Graph level boundaries
        float halfDrawSize = box._drawSize * 0.5f;
        Vector2 levelBounds = box._boundaries;
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(new Vector3(levelBounds.x, -halfDrawSize, transform.position.z), new Vector3(levelBounds.x, halfDrawSize, transform.position.z));
        Gizmos.DrawLine(new Vector3(levelBounds.y, -halfDrawSize, transform.position.z), new Vector3(levelBounds.y, halfDrawSize, transform.position.z));

        // Graph spawnpoints
        Gizmos.color = Color.green;
        // The spheres sit at z 0, while the lines use this object's z.
        Gizmos.DrawSphere(new Vector3(_level._gregSpawnPosition.x, _level._gregSpawnPosition.y, 0), 0.2f);
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(new Vector3(_level._rubenSpawnPosition.x, _level._rubenSpawnPosition.y, 0), 0.2f);
    }
}
