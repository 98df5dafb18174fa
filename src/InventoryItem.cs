/*
 * Item definition asset with a sprite, a display name, and a Persistent flag; a door key that is
 * not persistent is removed once it unlocks a door.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Inventory Item", menuName = "Interloper/Inventory Item")]
public class InventoryItem : ScriptableObject
{
    [SerializeField]
    Sprite _sprite;

    [SerializeField]
    string _name;

    [SerializeField]
    bool _persistent;

    public string Name => _name;

    public Sprite Sprite => _sprite;

    public bool Persistent => _persistent;
}
