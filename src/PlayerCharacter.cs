/// <summary>
/// The two brothers the player can control.
/// </summary>
public enum PlayerCharacter
{
    Greg,
    Ruben
}
