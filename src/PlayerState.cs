/// <summary>
/// Player.Update acts only on Controlled and Following.
/// </summary>
public enum PlayerState
{
    Controlled,
    Following,
    Locked,
    Scared
}
