/*
 * Exercises the behaviour tree runtime through the engine stub's frames, in three ways. Trees
 * registered with AIManager tick their children at the 0.5 frequency passed to the constructor.
 * Root sequences played from a tree tick each frame until done. Sequences and selectors are also
 * driven directly with Update and Reset. Leaf is the test node whose result, tick hook, and Ticks
 * and Resets counters the tests set and read. The last two tests load scripts, one through
 * ScriptAssetsManager's cache and one through the XML serializer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BehaviorTreeTests : SceneTest
{
    /// <summary>
    /// Play registers trees with AIManager.Instance, so each test first needs an AIManager in the
    /// scene.
    /// </summary>
    public BehaviorTreeTests()
    {
        new GameObject("AI").AddComponent<AIManager>();
    }

    /// <summary>
    /// Builds a tree with frequency 0.5 over the given children and registers it with AIManager, so
    /// that the frames played afterwards tick it.
    /// </summary>
    private static BehaviorTree Play(params BehaviorNode[] children)
    {
        BehaviorTree tree = new BehaviorTree(null, 0.5f);
        foreach (BehaviorNode child in children) tree.AddChild(child);
        AIManager.Instance.AddBehaviorTree(tree);
        return tree;
    }

    [Fact]
    public void TreeTicksEveryChildEachFrequencyAndIsDoneWhenAllSucceedOnOneTick()
    {
        Leaf done = new Leaf();
        Leaf running = new Leaf { Result = NodeState.Running };
        BehaviorTree tree = Play(done, running);
        // Going by the assertions, the first tick lands on the fourth frame played, and later
        // ticks every four frames after that.
        Frames(3);
        Assert.Equal(0, done.Ticks);
        Frames(1);
        Assert.Equal(1, done.Ticks);
        Assert.Equal(1, running.Ticks);
        Assert.False(tree.Done);
        // Trace: tick 1 (frame 4) gives done 1 tick while running keeps running, so the tree is
        // not Done. Tick 2 (frame 8) ticks both children again and both succeed, so the tree is
        // Done with done at 2 ticks. Frames 9 to 12 add no ticks once the tree is done.
        running.Result = NodeState.Success;
        Frames(4);
        Assert.True(tree.Done);
        Frames(4);
        Assert.Equal(2, done.Ticks);
    }

    [Fact]
    public void StopEndsARunningTree()
    {
        Leaf running = new Leaf { Result = NodeState.Running };
        BehaviorTree tree = Play(running);
        // Stopping before the first tick makes the tree Done at its next tick time without ever
        // ticking the child.
        tree.Stop();
        Frames(4);
        Assert.True(tree.Done);
        Assert.Equal(0, running.Ticks);
    }

    [Fact]
    public void ResetAtTheEndOfTheTickClearsGlobalsAndLoopFromRootKeepsThem()
    {
        object seen = null;
        // A Reset called inside a tick takes effect only after the tick ends. The leaf still reads
        // back 1, and the global reads 0 once the tick is over.
        Leaf resetting = new Leaf { OnTick = leaf => { BehaviorTree.CurrentTree.AddGlobalVar("hits", 1); BehaviorTree.CurrentTree.Reset(); seen = BehaviorTree.CurrentTree.GetGlobalVar("hits"); } };
        BehaviorTree reset = Play(resetting);
        // LoopFromRoot also resets the nodes (looping.Resets becomes 1) but keeps the globals, so
        // hits stays 2.
        Leaf looping = new Leaf { OnTick = leaf => { BehaviorTree.CurrentTree.AddGlobalVar("hits", 2); BehaviorTree.CurrentTree.LoopFromRoot(); } };
        BehaviorTree loop = Play(looping);
        Frames(4);
        Assert.Equal(1, seen);
        Assert.Equal(0, reset.GetGlobalVar("hits"));
        Assert.Equal(2, loop.GetGlobalVar("hits"));
        Assert.Equal(1, resetting.Resets);
        Assert.Equal(1, looping.Resets);
        // Neither call marks its tree Done.
        Assert.False(reset.Done);
        Assert.False(loop.Done);
    }

    [Fact]
    public void OutObjectsOfANestedTreeLandInTheTopmostTree()
    {
        // The sender writes "soldier" to the out list keyed by its NodeDestinationGuid, target.
        Leaf sender = new Leaf { NodeDestinationGuid = "target", OnTick = leaf => leaf.Out("soldier") };
        RootSequence sequence = new RootSequence { Name = "Send" };
        sequence.m_children.Add(sender);
        BehaviorTree top = new BehaviorTree(null, 0.5f);
        top.AddRootSequence(sequence);
        // PlayRootSequence returns a nested tree, and Assert.Same below shows its out list is the
        // top tree's own list. Results written inside the sequence therefore reach the tree it was
        // played from.
        BehaviorTree nested = top.PlayRootSequence("Send");
        Frames(1);
        // One frame is enough here: a played root sequence ticks on the first frame rather than
        // waiting for the 0.5 frequency.
        Assert.Equal(new List<object> { "soldier" }, top.GetOutObject("target"));
        Assert.Same(top.GetOutObject("target"), nested.GetOutObject("target"));
        // Playing the sequence again with a clearing sender empties that same list. A guid that
        // was never written to gives null, not an empty list.
        sender.OnTick = leaf => leaf.ClearOut();
        top.PlayRootSequence("Send");
        Frames(1);
        Assert.Empty(top.GetOutObject("target"));
        Assert.Null(top.GetOutObject("other"));
    }

    [Fact]
    public void RootSequencesAreFoundAndPlayedOnAIManagerUntilDone()
    {
        Leaf step = new Leaf { Result = NodeState.Running };
        RootSequence intro = new RootSequence { Name = "Intro" };
        intro.m_children.Add(step);
        BehaviorTree tree = new BehaviorTree(null, 0.5f);
        tree.AddRootSequence(intro);
        // FindSequence ignores case, but PlayRootSequence matches the name exactly and gives null
        // for INTRO.
        Assert.Same(intro, tree.FindSequence("INTRO"));
        Assert.Null(tree.PlayRootSequence("INTRO"));
        BehaviorTree played = tree.PlayRootSequence("Intro");
        // The played sequence ticks once per frame. Two frames give 2 ticks while the step is
        // running, and the third frame's success makes the tree Done at 3 ticks.
        Frames(2);
        Assert.Equal(2, step.Ticks);
        step.Result = NodeState.Success;
        Frames(1);
        Assert.True(played.Done);
        // PlayParalleleRootSequence finds the sequence by its Guid; its one frame brings the step
        // to 4 ticks.
        tree.PlayParalleleRootSequence(intro.Guid, 0.1f);
        Frames(1);
        Assert.Equal(4, step.Ticks);
        // An unknown guid logs this message, with the guid joined straight onto "can't find
        // sequence".
        Assert.Contains("can't find sequencenope", Logged(() => tree.PlayParalleleRootSequence("nope", 0.1f)));
    }

    [Fact]
    public void TempRootRunsInPlaceOfTheChildrenWhileSet()
    {
        Leaf child = new Leaf();
        Leaf temporary = new Leaf();
        BehaviorTree tree = Play(child);
        // While TempRoot is set, the tree ticks it in place of its children, and its success
        // doesn't make the tree Done. Once TempRoot is cleared, the next tick runs the children
        // and the tree finishes.
        tree.TempRoot = new TempRoot();
        tree.TempRoot.m_children.Add(temporary);
        Frames(4);
        Assert.Equal(0, child.Ticks);
        Assert.Equal(1, temporary.Ticks);
        Assert.False(tree.Done);
        tree.TempRoot = null;
        Frames(4);
        Assert.Equal(1, child.Ticks);
        Assert.True(tree.Done);
    }

    [Fact]
    public void SequenceResumesAtTheRunningChildAndFailsOrSucceeds()
    {
        Leaf first = new Leaf();
        Leaf second = new Leaf { Result = NodeState.Running };
        Leaf third = new Leaf();
        RootSequence sequence = new RootSequence();
        sequence.m_children.AddRange(new BehaviorNode[] { first, second, third });
        // first succeeds and second is running, so the sequence stops there without ticking third.
        Assert.Equal(NodeState.Running, sequence.Update());
        Assert.Equal(0, third.Ticks);
        second.Result = NodeState.Success;
        // The next Update resumes at second, so first isn't ticked again and stays at 1. Then
        // third runs and every child has succeeded.
        Assert.Equal(NodeState.Success, sequence.Update());
        Assert.Equal(1, first.Ticks);
        Assert.Equal(1, third.Ticks);
        // Reset passes down to the children and sends the next Update back to the first child.
        sequence.Reset();
        Assert.Equal(1, first.Resets);
        second.Result = NodeState.Fail;
        // Starting over: first ticks (now 2), then second fails, so the sequence fails without
        // reaching third, which stays at 1.
        Assert.Equal(NodeState.Fail, sequence.Update());
        Assert.Equal(2, first.Ticks);
        Assert.Equal(1, third.Ticks);
    }

    [Fact]
    public void PrioritySelectorReturnsTheFirstChildThatDoesNotFailAndResumesARunningOne()
    {
        Leaf failing = new Leaf { Result = NodeState.Fail };
        Leaf running = new Leaf { Result = NodeState.Running };
        PrioritySelector selector = new PrioritySelector();
        selector.Add(failing);
        selector.Add(running);
        // failing fails, so the selector moves on and returns running's Running.
        Assert.Equal(NodeState.Running, selector.Update());
        // The second Update resumes at running and doesn't tick failing again.
        Assert.Equal(NodeState.Running, selector.Update());
        Assert.Equal(1, failing.Ticks);
        running.Result = NodeState.Fail;
        // Once the running child fails, the whole selector fails.
        Assert.Equal(NodeState.Fail, selector.Update());
        selector.Reset();
        failing.Result = NodeState.Success;
        // After Reset the selector starts from failing again, which now succeeds, so running isn't
        // ticked. Its 3 ticks all come from the first three Updates.
        Assert.Equal(NodeState.Success, selector.Update());
        Assert.Equal(3, running.Ticks);
    }

    [Fact]
    public void CopyCopiesTheNodesKeepingEachGuidAndTheSequenceName()
    {
        RootSequence sequence = new RootSequence { Name = "Attack", EditorPosition = new Vector2(3, 4) };
        PrioritySelector selector = new PrioritySelector();
        selector.Add(new Leaf());
        sequence.m_children.Add(selector);
        // Copy is deep: the nodes are new objects, but they keep the same Guids, and the sequence
        // keeps its Name and EditorPosition.
        RootSequence copy = (RootSequence)sequence.Copy();
        PrioritySelector selectorCopy = (PrioritySelector)copy.m_children[0];
        Assert.Equal("Attack", copy.Name);
        Assert.Equal(sequence.Guid, copy.Guid);
        Assert.Equal(new Vector2(3, 4), copy.EditorPosition);
        Assert.NotSame(selector, selectorCopy);
        Assert.Equal(selector.Guid, selectorCopy.Guid);
        Assert.Equal(selector.Children[0].Guid, selectorCopy.Children[0].Guid);
    }

    [Fact]
    public void ScriptAssetsManagerLoadsAndCachesScriptsFromResources()
    {
        // After Precache, GetScript gives the SquadFollowPlayer script, which has no root
        // sequences.
        ScriptAssetsManager.Precache();
        ScriptAsset script = ScriptAssetsManager.GetScript("SquadFollowPlayer");
        Assert.Empty(script.RootSequences);
        // Precache with a name trims the spaces and returns the instance already loaded, not a new
        // one.
        Assert.Same(script, ScriptAssetsManager.Precache(" SquadFollowPlayer "));
        ScriptAsset missing = null;
        // An unknown name logs "can't find" followed by the name, and gives null.
        Assert.Contains("can't find Nowhere", Logged(() => missing = ScriptAssetsManager.GetScript("Nowhere")));
        Assert.Null(missing);
    }

    [Fact]
    public void AScriptNamingANodeTypeWhoseLogicIsNotHereFailsToLoad()
    {
        // The XML names WaitAction through xsi:type. The test expects loading with
        // ScriptAssetsManager's serializer settings to throw InvalidOperationException, which is
        // what the XML serializer throws when an xsi:type names a type it doesn't know.
        string xml = "<ScriptAsset xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Actions><BehaviorNode xsi:type=\"WaitAction\" /></Actions></ScriptAsset>";
        Assert.Throws<InvalidOperationException>(() => new SimpleXmlSerializer().LoadFromString<ScriptAsset>(xml, ScriptAssetsManager.Serializer));
    }
}
