using System;

/// <summary>
/// Sequence that a BehaviorTree runs in place of its children while it is set as the tree's
/// TempRoot.
/// </summary>
[Serializable]
public class TempRoot : Sequence
{
    protected override BehaviorNode CopyInternal()
    {
        var node = new TempRoot();

        foreach (BehaviorNode child in m_children)
        {
            node.m_children.Add(child.Copy());
        }

        return node;
    }
}
