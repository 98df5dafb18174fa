using UnityEngine;
using UnityEngine.UI;

public class InventoryItemView : MonoBehaviour
{
    /// <summary>
    /// Kept so that InventoryView can find the matching slot when the item is removed.
    /// </summary>
    public InventoryItem Item { get; private set; }

    [SerializeField]
    Image _image;

    public void AssignItem(InventoryItem item)
    {
        Item = item;
        _image.sprite = item.Sprite;
    }
}
