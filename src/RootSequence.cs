/*
 * Defines a named Sequence that other trees start by name or by Guid; copying carries over Name
 * and deep-copies the children.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Root sequence exposed to Others Behavior tree 
/// </summary>
[Serializable]
public class RootSequence : Sequence, IInableBehavior
{
    public string Name;

    [XmlIgnore]
    public override Vector2 EditorSize { get { return new Vector2(260, 80); } }

    protected override BehaviorNode CopyInternal()
    {
        var node = new RootSequence();
        node.Name = Name;

        foreach (BehaviorNode child in m_children)
        {
            node.m_children.Add(child.Copy());
        }

        return node;
    }
}
