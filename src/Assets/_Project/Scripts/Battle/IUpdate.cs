/// <summary>
/// Contract for types exposing a parameterless UPDATE method for a caller to drive.
/// </summary>
public interface IUpdate
{
    void UPDATE();
}
