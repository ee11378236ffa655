/// <summary>
/// Result of one tick of a BehaviorNode.
/// </summary>
public enum NodeState
{
    Success,
    Running,
    Fail
}
