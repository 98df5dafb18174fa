/// <summary>
/// Something the controlled brother can use when the facing ray finds it in range.
/// </summary>
public interface IInteractable
{
    public void Interact(Player player);

    public void NotifyInRange(Player player);

    public void NotifyOutOfRange();
}
