using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the behaviour trees handed to it, each one updated every frame, and drops a tree once it is
/// Done.
/// </summary>
public class AIManager : MonoBehaviour
{
    public static AIManager Instance;

    private readonly List<BehaviorTree> m_trees = new List<BehaviorTree>();

    void Awake()
    {
        Instance = this;
    }

    public void AddBehaviorTree(BehaviorTree tree)
    {
        m_trees.Add(tree);
    }

    void Update()
    {
        // A tree can hand over new trees while it runs, so the list is copied first; those start on
        // the next frame.
        foreach (BehaviorTree tree in m_trees.ToArray())
        {
            tree.Update();
        }
        m_trees.RemoveAll(tree => tree.Done);
    }
}
