/// <summary>
/// A node that holds child nodes.
/// </summary>
public interface IBehaviorNodeParent
{
}
