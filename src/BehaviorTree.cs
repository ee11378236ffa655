/*
 * Runs a list of behavior nodes as a throttled sequence and hosts the data they share. Once per
 * Frequency seconds, Update publishes the tree and its Owner through static fields. It then either
 * ticks the TempRoot alone, or ticks every child and marks the tree done when all of them return
 * Success. Reset and LoopFromRoot only raise flags that are applied at the end of an update, so
 * node code can request them mid-tick. Trees started from root sequences take this tree as Owner,
 * and out-object calls climb that chain so nested trees share the top tree's store.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Root class of actions acting as a sequence
/// </summary>
public class BehaviorTree : IScriptOwner
{
    public string Name;
    public List<BehaviorNode> m_children;
    /// <summary>
    /// Set by Update to the tree being ticked; node helpers read it, so it is only valid during an
    /// update.
    /// </summary>
    public static BehaviorTree CurrentTree;

    public bool IgnoreTimeScale;
    /// <summary>
    /// Lists of values keyed by a destination node's Guid; only the top tree of an Owner chain
    /// fills it.
    /// </summary>
    private readonly Dictionary<string, List<object>> m_outObjects;

    private Dictionary<string, object> m_globalVars = new Dictionary<string, object>();
    /// <summary>
    /// Keyed by RootSequence.Guid, so AddRootSequence throws on a duplicate Guid.
    /// </summary>
    public Dictionary<string, RootSequence> m_rootSequences;

    // Flag signaling if we need to stop the update of the tree
    private bool m_done = false;
    private bool m_needReset = false;
    private bool m_needLoopFromRoot = false;
    private float m_timer = 0;

    private bool m_enabled;
    private bool m_paused;
    private bool m_resume;

    public float Frequency = .5f;
    public bool Enabled { get { return m_enabled; } set { m_enabled = value; } }
    public bool Paused { get { return m_paused; } set { m_paused = value; } }
    public bool Resume { get { return m_resume; } set { m_resume = value; } }

    public bool Done { get { return m_done; } }

    /// <summary>
    /// Owner of this tree
    /// </summary>
    public object Owner { get; set; }

    public TempRoot TempRoot { get; set; }

    /// <summary>
    /// Custom parameter used internally
    /// </summary>
    public object Parameter { get; set; }

    public BehaviorTree(object owner, float frequency)
    {
        Name = Guid.NewGuid().ToString();
        Owner = owner;
        Frequency = frequency;
        m_children = new List<BehaviorNode>();
        m_outObjects = new Dictionary<string, List<object>>();
        m_rootSequences = new Dictionary<string, RootSequence>();
    }

    public List<BehaviorNode> GetActions()
    {
        return m_children;
    }

    public List<RootSequence> GetRootSequences()
    {
        return new List<RootSequence>(m_rootSequences.Values);
    }

    /// <summary>
    /// Matches Name case-insensitively and returns the first match or null. GetRootSequenceByname,
    /// used by PlayRootSequence, compares exactly instead.
    /// </summary>
    public RootSequence FindSequence(string sequenceName)
    {
        foreach (RootSequence s in m_rootSequences.Values)
        {
            if (string.Compare(s.Name, sequenceName, true) == 0)
                return s;
        }
        return null;
    }

    public void Update()
    {
        if (Done)
            return;

        // With IgnoreTimeScale, a fixed 0.016 (about one 60 fps frame) is added per call, so the
        // tree keeps ticking even when Time.timeScale is zero.
        if (IgnoreTimeScale)
            m_timer += 0.016f;
        else
            m_timer += UnityEngine.Time.deltaTime;
        if (m_timer < Frequency)
            return;
        // The overshoot is discarded rather than carried over. With Frequency 0.5 and 0.016 per
        // call, the tree ticks on the 32nd call (0.512), and the next tick again needs 32 calls.
        m_timer = 0.0f;

        CurrentTree = this;
        BehaviorNode.CurrentOwner = Owner;

        if (TempRoot != null)
        {
            // While a TempRoot is set, it replaces the children entirely and the done check is
            // skipped.
            TempRoot.Update();
        }
        else
        {
        // Continue the sequence until there's no more success sub-node
        int nbSuccess = 0;
        // Every child is updated on each tick, even after an earlier one fails or is still
        // running.
        foreach (BehaviorNode action in m_children)
        {
            NodeState result = action.Update();
            if (result == NodeState.Success)
            {
                nbSuccess++;
            }
        }

        // When all nodes are success, we are done
        if (nbSuccess == m_children.Count)
        {
            // With no children the comparison is 0 == 0, so an empty tree becomes done on its
            // first tick.
            m_done = true;
        }
        }

        // Deferred requests are applied here, after all nodes have run, so a node calling Reset
        // cannot reset its siblings mid-iteration. If both flags are set, the reset runs first.
        if (m_needReset)
            InternalReset();
        if (m_needLoopFromRoot)
            InternalLoopFromRoot();
    }

    public void AddChild(BehaviorNode child)
    {
        m_children.Add(child);
    }

    /// <summary>
    /// Reset the Behavior Tree (Will be effective at the end of current update)
    /// </summary>
    public void Reset()
    {
        m_needReset = true;
    }

    internal void LoopFromRoot()
    {
        m_needLoopFromRoot = true;
    }

    private void InternalReset()
    {
        foreach (BehaviorNode action in m_children)
        {
            action.Reset();
        }
        m_timer = 0.0f;
        m_done = false;
        m_needReset = false;
        // Global variables are wiped on Reset, but InternalLoopFromRoot keeps them.
        m_globalVars.Clear();
    }

    private void InternalLoopFromRoot()
    {
        foreach (BehaviorNode action in m_children)
        {
            action.LoopFromRoot();
        }
        m_timer = 0.0f;
        m_done = false;
        m_needLoopFromRoot = false;
    }

    public void AddOutObject(string nodeGuid, object obj)
    {
        var owner = Owner as BehaviorTree;
        if (owner != null)
        {
            owner.AddOutObject(nodeGuid, obj);
        }
        else
        {
            List<object> objs;
            if (!m_outObjects.TryGetValue(nodeGuid, out objs))
            {
                objs = new List<object>();
                m_outObjects.Add(nodeGuid, objs);
            }
            objs.Add(obj);
        }
    }

    public void ClearOutObject(string nodeGuid)
    {
        var owner = Owner as BehaviorTree;
        if (owner != null)
        {
            owner.ClearOutObject(nodeGuid);
        }
        else
        {
            List<object> objs;
            if (!m_outObjects.TryGetValue(nodeGuid, out objs))
            {
                // A missing key gets an empty list, so ClearOutObject also registers the Guid.
                objs = new List<object>();
                m_outObjects.Add(nodeGuid, objs);
            }
            objs.Clear();
        }
    }

    public List<object> GetOutObject(string nodeGuid)
    {
        var owner = Owner as BehaviorTree;
        if (owner != null)
        {
            return owner.GetOutObject(nodeGuid);
        }
        else
        {
            List<object> objs;
            if (m_outObjects.TryGetValue(nodeGuid, out objs))
                return objs;
        }
        // Returns null when the top tree has no entry for the Guid.
        return null;
    }

    public void AddRootSequence(RootSequence rootSequence)
    {
        m_rootSequences.Add(rootSequence.Guid, rootSequence);
    }

    public BehaviorTree PlayRootSequence(string name)
    {
        var seq = GetRootSequenceByname(name);
        if (seq == null)
            return null;
        // The child tree ticks every 0.016 s and takes this tree as Owner. It is handed to
        // AIManager, so it runs independently while sharing this tree's out objects.
        var btree = new BehaviorTree(this, .016f);
        btree.AddChild(seq);
        AIManager.Instance.AddBehaviorTree(btree);
        return btree;
    }

    public void PlayParalleleRootSequence(string guid, float frequency, object owner = null)
    {
        RootSequence rseq;
        if (m_rootSequences.TryGetValue(guid, out rseq))
        {
            var btree = new BehaviorTree(this, frequency);
            btree.AddChild(rseq);
            // When the given owner is not a BehaviorTree, the Owner chain to this tree is cut, so
            // out objects stay in the new tree.
            if (owner != null) btree.Owner = owner;
            AIManager.Instance.AddBehaviorTree(btree);
            return;
        }
        UnityEngine.Logger.LogError("can't find sequence" + guid);
    }

    private RootSequence GetRootSequenceByname(string name)
    {
        foreach (RootSequence s in m_rootSequences.Values)
        {
            if (s.Name == name)
                return s;
        }
        return null;
    }

    public void Stop()
    {
        m_done = true;
    }

    public void AddGlobalVar(string name, object o)
    {
        if (m_globalVars.ContainsKey(name))
            m_globalVars[name] = o;
        else
            m_globalVars.Add(name, o);
    }

    public object GetGlobalVar(string name)
    {
        if (m_globalVars.ContainsKey(name))
            return m_globalVars[name];

        // An unknown name yields the boxed int 0, not null.
        return 0;
    }
}
