/*
 * Horizontal range of a room, with x as the left edge and y as the right edge. IsWithin includes
 * both ends, so (-5, 8) accepts 8, and _drawSize only sets the gizmo line height.
 */
using System;
using UnityEngine;

[Serializable]
public class RoomBox
{
    [SerializeField]
    public float _drawSize = 10;

    [SerializeField]
    public Vector2 _boundaries;

    public float MinX => _boundaries.x;

    public float MaxX => _boundaries.y;

    public bool IsWithin(Vector3 position)
    {
        return position.x >= _boundaries.x && position.x <= _boundaries.y;
    }
}
