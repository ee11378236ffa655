/// <summary>
/// A node that other nodes or trees can lead into.
/// </summary>
public interface IInableBehavior
{
}
