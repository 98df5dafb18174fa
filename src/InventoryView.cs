/*
 * Mirrors an Inventory as item view instances under a container and shows a message on each
 * pickup. It subscribes to the add and remove events in OnEnable only if a handle is already set,
 * so Assign has to run before the component is enabled. An Inventory assigned later gets no events
 * until the next disable and enable.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryView : MonoBehaviour
{
    [SerializeField]
    InventoryItemView _itemViewPrefab;

    [SerializeField]
    Transform _container;

    [SerializeField]
    string _gotItemMessage;

    List<InventoryItemView> _views = new List<InventoryItemView>();

     Inventory _handle;

    void OnEnable()
    {
        if (_handle != null)
        {
            _handle.ItemAdded += AddItemView;
        _handle.ItemRemoved += RemoveItemView;
        }
    }

    void OnDisable()
    {
        if (_handle != null)
        {
            _handle.ItemAdded -= AddItemView;
        _handle.ItemRemoved -= RemoveItemView;
        }
    }

    public void Assign(Inventory handle)
    {
        _handle = handle;
    }

    void AddItemView(InventoryItem item)
    {
        var view = Instantiate(_itemViewPrefab, _container);
        view.AssignItem(item);
        _views.Add(view);

        // Uses the asset's object name (item.name), not the item's Name property.
        InfoBox.Show($"{_gotItemMessage}: {item.name}");
    }

    void RemoveItemView(InventoryItem item)
    {
        // Only the first view for the item is removed; returning at once also stops the loop from
        // running on over the changed list.
        foreach (var view in _views)
        {
            if (view.Item == item)
            {
                Destroy(view.gameObject);
                _views.Remove(view);
                return;
            }
        }
    }
}
