using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

/// <summary>
/// Runs its children in order: it is Running while a child runs, and resumes at that child on the
/// next tick; it fails at the first child that fails and succeeds when all of them succeed.
/// </summary>
[Serializable]
public abstract class Sequence : BehaviorNode, IBehaviorNodeParent
{
    [Browsable(false)]
    [HideInInspector]
    public List<BehaviorNode> m_children;
    private int m_currentChild = 0;

    protected Sequence()
    {
        m_children = new List<BehaviorNode>();
    }

    protected override NodeState UpdateInternal()
    {
        for (int i = m_currentChild; i < m_children.Count; ++i)
        {
            NodeState result = m_children[i].Update();
            if (result == NodeState.Running)
            {
                m_currentChild = i;
                return NodeState.Running;
            }
            else if (result == NodeState.Fail)
            {
                return NodeState.Fail;
            }
        }
        return NodeState.Success;
    }

    public override void Reset()
    {
        foreach (BehaviorNode node in m_children)
        {
            node.Reset();
        }
        m_currentChild = 0;
    }
}
