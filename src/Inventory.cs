/*
 * Holds the set of items one player carries and raises ItemAdded or ItemRemoved on every call, so
 * views can mirror it; the HashSet collapses duplicate items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Inventory
{
    HashSet<InventoryItem> _items;

    public event Action<InventoryItem> ItemAdded;

    public event Action<InventoryItem> ItemRemoved;

    public Inventory()
    {
        _items = new HashSet<InventoryItem>();
    }

    public bool Contains(InventoryItem item)
    {
        return _items.Contains(item);
    }

    public void Add(InventoryItem item)
    {
        _items.Add(item);
        // The event fires even when the item was already held, so listeners get one event per call
        // rather than one per actual change.
        ItemAdded?.Invoke(item);
        Debug.Log("Added item: " + item.Name);
    }

    public void Remove(InventoryItem item)
    {
        _items.Remove(item);
        ItemRemoved?.Invoke(item);
        Debug.Log("Remove item: " + item.Name);
    }
}
