/// <summary>
/// A node that hands objects to another node, named by its Guid.
/// </summary>
public interface IOutableBehavior
{
    string NodeDestinationGuid { get; }
}
