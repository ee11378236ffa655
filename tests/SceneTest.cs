using System;
using System.IO;
using UnityEngine;

// The engine stand-in keeps its scene, clock and singletons in static state, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene.
public abstract class SceneTest
{
    protected SceneTest()
    {
        // Clears the static flag by which a button's click blocks every button until its cooldown ends.
        new GameObject().AddComponent<UIButton>().Reset();
        Engine.Clear();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.PlayFrame(0.125f);
    }

    // What the action wrote to the console.
    protected static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}

// A leaf node that returns what the test says and can hand objects to another node.
public class Leaf : BehaviorNode, IOutableBehavior
{
    public NodeState Result = NodeState.Success;
    public Action<Leaf> OnTick;
    public int Ticks;
    public int Resets;

    public string NodeDestinationGuid { get; set; }

    protected override NodeState UpdateInternal()
    {
        Ticks++;
        if (OnTick != null) OnTick(this);
        return Result;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new Leaf { Result = Result };
    }

    public override void Reset()
    {
        Resets++;
    }

    public void Out(object obj)
    {
        AddOutObject(obj);
    }

    public void ClearOut()
    {
        ClearOutObject();
    }
}
