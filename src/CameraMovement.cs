/*
 * Moves this object sideways after each frame's movement to follow the controlled brother. It
 * keeps a dead zone, adds a lookahead in the brother's facing direction, and keeps the view inside
 * the current room's camera box. _targetPos persists between frames, so the target only changes
 * while the brother is outside the dead zone. Snap jumps straight to a clamped position.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [SerializeField]
    private Camera _camera;

    [SerializeField]
    private Game _game;

    [SerializeField]
    private float _minMoveDistance = 1f;

    [SerializeField]
    private float _lookahead = 3f;

    [SerializeField]
    private float _deadZoneWidth = 3f;

    [SerializeField]
    private float _followSpeed = 5f;

    private Vector2 _targetPos;

    private void LateUpdate()
    {
        var pos = transform.position;

        if (_game.ControlledCharacter == null)
        {
            return;
        }

        var characterPosX = _game.ControlledCharacter.transform.position.x;

        var playerPos = _game.ControlledCharacter.transform.position;
        var deadZoneHalf = _deadZoneWidth * 0.5f;

        // Example: the camera is at x=0 and the dead zone is 3 wide, so its half is 1.5. A brother
        // at x=2 with Direction 1 and lookahead 3 gives a target of 2-1.5+3=3.5.
        if (characterPosX > pos.x + deadZoneHalf)
        {
            _targetPos.x = playerPos.x - deadZoneHalf + _game.ControlledCharacter.Direction * _lookahead;
        }
        else if (characterPosX < pos.x - deadZoneHalf)
        {
            _targetPos.x = playerPos.x + deadZoneHalf + _game.ControlledCharacter.Direction * _lookahead;
        }

        var cameraBox = _game.Room._cameraBox;

        // Half the view width is orthographicSize * aspect. The target moves back so the view's
        // left edge stays at or right of _boundaries.x, or else its right edge stays at or left of
        // _boundaries.y.
        var leftEdge = _targetPos.x - _camera.orthographicSize * _camera.aspect;
        var rightEdge = _targetPos.x + _camera.orthographicSize * _camera.aspect;

        if (leftEdge < cameraBox._boundaries.x)
        {
            _targetPos.x = cameraBox._boundaries.x + _camera.orthographicSize * _camera.aspect;
        }
        else if (rightEdge > cameraBox._boundaries.y)
        {
            _targetPos.x = cameraBox._boundaries.y - _camera.orthographicSize * _camera.aspect;
        }

        // The factor deltaTime * _followSpeed eases the camera toward the target. Assigning a
        // Vector2 sets the position's y to 0 and its z to 0.
        var newPos = Vector2.Lerp(pos, _targetPos, Time.deltaTime * _followSpeed);
        newPos.y = 0;

        transform.position = newPos;
    }

    /// <summary>
    /// Centres on the brother with no dead zone or lookahead, applies the same clamp and moves
    /// there without easing. Game calls this after every room entry, and _targetPos.y is never
    /// assigned, so it stays 0.
    /// </summary>
    public void Snap()
    {
        if (_game.ControlledCharacter == null)
        {
            return;
        }

        var playerPos = _game.ControlledCharacter.transform.position;
        _targetPos.x = playerPos.x;

        var cameraBox = _game.Room._cameraBox;
        var leftEdge = _targetPos.x - _camera.orthographicSize * _camera.aspect;
        var rightEdge = _targetPos.x + _camera.orthographicSize * _camera.aspect;
        if (leftEdge < cameraBox._boundaries.x)
        {
            _targetPos.x = cameraBox._boundaries.x + _camera.orthographicSize * _camera.aspect;
        }
        else if (rightEdge > cameraBox._boundaries.y)
        {
            _targetPos.x = cameraBox._boundaries.y - _camera.orthographicSize * _camera.aspect;
        }

        transform.position = _targetPos;
    }
}
