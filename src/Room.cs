/*
 * Level data asset: the scene name, spawn points for both characters, a scared position, walk and
 * camera bounds, and flags for which characters are present or scared. The fields are public so
 * Player and the gizmo drawers can read them directly.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Level", menuName = "Interloper/Level")]
public class Room : ScriptableObject
{
    [SerializeField]
    public string _sceneName;

    [SerializeField]
    public Vector2 _gregSpawnPosition;

    [SerializeField]
    public Vector2 _rubenSpawnPosition;

    [SerializeField]
    public Vector2 _scaredPosition;

    [SerializeField]
    public RoomBox _roomBox;

    [SerializeField]
    public RoomBox _cameraBox;

    [SerializeField]
    public bool IsRubenScared;

    [SerializeField]
    public bool IsGregScared;

    [SerializeField]
    public bool HasRuben = true;

    [SerializeField]
    public bool HasGreg = true;
}
