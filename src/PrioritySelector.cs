/*
 * Implements a selector that tries its children in order until one does not fail, resuming from
 * the child that last reported Running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Common")]
public class PrioritySelector : BehaviorNode, IBehaviorNodeParent
{
    [Browsable(false)]
    [HideInInspector]
    public List<BehaviorNode> m_children;
    /// <summary>
    /// Index where the next update starts; it is set only when a child returns Running and cleared
    /// only by Reset.
    /// </summary>
    private int m_currentChild = 0;

    [XmlIgnore]
    public override Vector2 EditorSize { get { return new Vector2(175, 60); } }

    public override Color Color { get { return new Color(1, .4f, .95f); } }

    [XmlIgnore]
    public List<BehaviorNode> Children { get { return m_children; } }

    public PrioritySelector()
    {
        m_children = new List<BehaviorNode>();
    }

    public void Add(BehaviorNode node)
    {
        m_children.Add(node);
    }

    internal void AddRange(IEnumerable<BehaviorNode> nodes)
    {
        m_children.AddRange(nodes);
    }

    protected override NodeState UpdateInternal()
    {
        // Example: A fails and B runs, so the index becomes 1 and the selector returns Running;
        // the next tick skips A and updates B. If B then succeeds, the selector returns Success
        // but stays at index 1 until Reset. Any other result moves on to the next child, and an
        // empty list gives Fail.
        for (int i = m_currentChild; i < m_children.Count; ++i)
        {
            NodeState result = m_children[i].Update();
            if (result == NodeState.Running)
            {
                m_currentChild = i;
                return NodeState.Running;
            }
            else if (result == NodeState.Success)
            {
                return NodeState.Success;
            }
        }
        return NodeState.Fail;
    }

    public override void Reset()
    {
        foreach (BehaviorNode node in m_children)
        {
            node.Reset();
        }
        m_currentChild = 0;
    }

    protected override BehaviorNode CopyInternal()
    {
        // The copy starts at child 0 and holds deep copies of each child.
        PrioritySelector newNode = new PrioritySelector();
        foreach (BehaviorNode node in m_children)
        {
            newNode.m_children.Add(node.Copy());
        }
        return newNode;
    }
}
