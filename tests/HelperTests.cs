/*
 * Tests helper code used by entity scripts. It covers ArrayHelper's add and delete on arrays
 * passed by ref, and the ordering and comparison helpers of EntityChild, reached through the Probe
 * subclass that exposes its protected members. It also covers registering and playing events on
 * the EventsManager singleton. Logged captures console output, so the tests can check the warnings
 * and errors that these helpers write instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelperTests : SceneTest
{
    // Opens EntityChild's helpers to the tests.
    private class Probe : EntityChild
    {
        /// <summary>
        /// Every overload passes "a" and "b", so each expected text is just the operator written
        /// between them.
        /// </summary>
        public string Strings(EnumComparator comparator) { return BuildComparatorString(comparator, "a", "b"); }
        public string Strings(EnumEventComparer comparator) { return BuildComparatorString(comparator, "a", "b"); }
        public string Strings(EnumEquality equality) { return BuildEqualityString(equality, "b"); }
        public bool Check(EnumComparator comparator, float left, float right) { return Compare(comparator, left, right); }
        public float Axis(Vector3 vector, EnumAxisVector axis) { return GetAxisValue(vector, axis); }
    }

    [Fact]
    public void ArrayHelperAddsByValueByObjectAndNewAndDeletesByIndex()
    {
        // Starting from null shows that AddArrayElement creates the array; the value it returns is
        // the element it added, here 5.
        int[] numbers = null;
        Assert.Equal(5, ArrayHelper.AddArrayElement(ref numbers, 5));
        // The object overload casts its value to int, so "six" below throws InvalidCastException.
        ArrayHelper.AddArrayElement<int>(ref numbers, (object)6);
        ArrayHelper.AddArrayElement(ref numbers, 7);
        // Deleting index 1 removes the 6, which leaves { 5, 7 }.
        ArrayHelper.DeleteArrayElement(ref numbers, 1);
        Assert.Equal(new[] { 5, 7 }, numbers);
        Assert.Throws<InvalidCastException>(() => ArrayHelper.AddArrayElement<int>(ref numbers, (object)"six"));
        List<int>[] lists = null;
        // The overload with no value creates a new element, here a new List<int>, returns it and
        // appends it, so lists then holds exactly one entry.
        Assert.NotNull(ArrayHelper.AddArrayElement(ref lists));
        Assert.Single(lists);
    }

    [Fact]
    public void ArrayHelperOnlyWarnsOnAnIndexOutOfRange()
    {
        int[] numbers = { 1, 2 };
        // Index 2 equals the length of the two-element array, so it is out of range; the helper
        // writes a warning and leaves the array unchanged rather than throwing.
        Assert.Contains("Warning: [NONE] invalid index in DeleteArrayElement: 2", Logged(() => ArrayHelper.DeleteArrayElement(ref numbers, 2)));
        Assert.Contains("invalid index in DeleteArrayElement: -1", Logged(() => ArrayHelper.DeleteArrayElement(ref numbers, -1)));
        Assert.Equal(new[] { 1, 2 }, numbers);
    }

    [Fact]
    public void EntitiesSortByPriorityThenByGuid()
    {
        List<EntityChild> entities = new List<EntityChild>
        {
            new Probe { PriorityOrder = 2, Guid = "a" },
            new Probe { PriorityOrder = 1, Guid = "c" },
            new Probe { PriorityOrder = 1, Guid = "b" }
        };
        // Sort orders by lower PriorityOrder first and breaks ties by Guid, so the two priority-1
        // entities come first as "b" then "c", followed by "a".
        entities.Sort();
        Assert.Equal(new[] { "b", "c", "a" }, entities.ConvertAll(entity => entity.Guid));
    }

    [Fact]
    public void ComparatorAndEqualityStrings()
    {
        Probe probe = new Probe();
        // The expected texts follow the order in which Enum.GetValues returns the comparators; the
        // two "|a|" forms compare the absolute value of the left side.
        Assert.Equal(new[] { "a == b", "a != b", "a > b", "a >= b", "|a| > b", "a < b", "|a| < b", "a <= b" },
            Array.ConvertAll((EnumComparator[])Enum.GetValues(typeof(EnumComparator)), probe.Strings));
        Assert.Equal("a >= b", probe.Strings(EnumEventComparer.GreaterOrEqual));
        Assert.Equal("a <= b", probe.Strings(EnumEventComparer.LessOrEqual));
        Assert.Equal("is b", probe.Strings(EnumEquality.Equal));
        Assert.Equal("is not b", probe.Strings(EnumEquality.NotEqual));
    }

    [Fact]
    public void CompareAppliesEachComparator()
    {
        Probe probe = new Probe();
        // With -3 and 2: == false, != true, > false, >= false, |-3| > 2 true, < true, |-3| < 2
        // false, <= true.
        Assert.Equal(new[] { false, true, false, false, true, true, false, true },
            Array.ConvertAll((EnumComparator[])Enum.GetValues(typeof(EnumComparator)), comparator => probe.Check(comparator, -3, 2)));
        // Equal values pass GreaterOrEqual.
        Assert.True(probe.Check(EnumComparator.GreaterOrEqual, 2, 2));
    }

    [Fact]
    public void AxisValueReadsOneAxisOrTheLargerOrSmallerOfXAndY()
    {
        Probe probe = new Probe();
        Vector3 vector = new Vector3(1, 5, 9);
        // For (1, 5, 9) the three single axes give 1, 5 and 9, then the larger of x and y gives 5
        // and the smaller gives 1.
        Assert.Equal(new[] { 1f, 5f, 9f, 5f, 1f },
            Array.ConvertAll((EnumAxisVector[])Enum.GetValues(typeof(EnumAxisVector)), axis => probe.Axis(vector, axis)));
    }

    [Fact]
    public void EventsManagerPlaysAnEventToEachHandler()
    {
        List<object> heard = new List<object>();
        EventsManager.EventDelegate first = parameter => heard.Add("first " + parameter);
        EventsManager.Instance.RegisterEvent("Victory", first);
        EventsManager.Instance.RegisterEvent("Victory", parameter => heard.Add("second " + parameter));
        // Handlers run in the order they were registered, and each gets the parameter 3.
        EventsManager.Instance.PlayEvent("Victory", 3);
        Assert.Equal(new List<object> { "first 3", "second 3" }, heard);
        Assert.Equal("EventsManager", EventsManager.Instance.gameObject.name);
    }

    [Fact]
    public void EventsManagerLogsADoubleRegistrationAndAnUnknownEvent()
    {
        int calls = 0;
        EventsManager.EventDelegate handler = parameter => calls++;
        EventsManager.Instance.RegisterEvent("Defeat", handler);
        // Registering the same handler again only logs a message; PlayEvent then calls it once, so
        // calls ends at 1.
        Assert.Contains("Defeat is already registered", Logged(() => EventsManager.Instance.RegisterEvent("Defeat", handler)));
        EventsManager.Instance.PlayEvent("Defeat");
        Assert.Equal(1, calls);
        // Playing an event that has no handlers logs an error instead of throwing.
        Assert.Contains("Error: [NONE] the event Pause is not used", Logged(() => EventsManager.Instance.PlayEvent("Pause")));
    }
}
