/*
 * Base for editor-facing entity pieces that carry two child names, a priority and a GUID. It also
 * gives subclasses helpers that turn comparison choices into readable text and evaluate them on
 * floats. Instances sort by PriorityOrder first and GUID text second. Subclasses override the two
 * editor hooks to report which out links to save and whether output pins are offered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using UnityEngine;

public abstract class EntityChild : IComparable<EntityChild>
{
    private string m_firstChildName = string.Empty;

    private string m_guid = System.Guid.NewGuid().ToString();

    private int m_priorityOrder = 1;

    private string m_secondChildName = string.Empty;

    private string m_typeName = string.Empty;

    protected EntityChild()
    {
    }

    [Browsable(false)]
    public string FirstChildName
    {
        get { return m_firstChildName; }
        set { m_firstChildName = value; }
    }

    [Browsable(false)]
    public string SecondChildName
    {
        get { return m_secondChildName; }
        set { m_secondChildName = value; }
    }

    [Browsable(false)]
    public string Guid
    {
        get
        {
            // A null or empty value, whether from the setter or from XML, is replaced by a new
            // GUID on first read, so the getter always returns a non-empty id.
            if (string.IsNullOrEmpty(m_guid))
            {
                NewGuid();
            }

            return m_guid;
        }
        set { m_guid = value; }
    }

    [Browsable(false)]
    public int PriorityOrder
    {
        get { return m_priorityOrder; }
        set { m_priorityOrder = value; }
    }

    /// <summary>
    /// Kept out of XML; unless overridden, the runtime class name is read once and cached, so a
    /// subclass named Trigger reports "Trigger".
    /// </summary>
    [XmlIgnore]
    public virtual string TypeName
    {
        get
        {
            if (string.IsNullOrEmpty(m_typeName))
            {
                m_typeName = GetType().Name;
            }

            return m_typeName;
        }
    }

    /// <summary>
    /// A lower PriorityOrder sorts first. Equal priorities fall back to a culture-sensitive
    /// comparison of the GUID strings. A null other throws.
    /// </summary>
    public int CompareTo(EntityChild other)
    {
        int res = PriorityOrder.CompareTo(other.PriorityOrder);
        if (res == 0)
        {
            return Guid.CompareTo(other.Guid);
        }

        return res;
    }

    public void NewGuid()
    {
        m_guid = System.Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Returns the out links from the pin system in the editor.  If an out link is not in this
    /// list, it won't be saved.
    /// </summary>
    /// <returns>A list of the out links to save in the editor.</returns>
    public virtual List<string> GetEditorOutLinks()
    {
        // Entities that do not override this give callers null, not an empty list.
        return null;
    }

    /// <summary>
    /// Determines whether this entity in the editor will allow the user to set the output via
    /// the weird pinning system.
    /// </summary>
    /// <returns>true to allow output pins in the editor, false to not.</returns>
    public virtual bool IsOpenableInEditor()
    {
        return true;
    }

    /// <summary>
    /// Only the two inclusive comparisons produce text; any other EnumEventComparer value gives an
    /// empty string.
    /// </summary>
    protected string BuildComparatorString(EnumEventComparer comparator, string left, string right)
    {
        switch (comparator)
        {
            case EnumEventComparer.GreaterOrEqual:
                return left + " >= " + right;
            case EnumEventComparer.LessOrEqual:
                return left + " <= " + right;
            default:
                return string.Empty;
        }
    }

    protected string BuildComparatorString(EnumComparator comparator, string left, string right)
    {
        switch (comparator)
        {
            case EnumComparator.Equal:
                return left + " == " + right;
            case EnumComparator.NotEqual:
                return left + " != " + right;
            case EnumComparator.Greater:
                return left + " > " + right;
            case EnumComparator.GreaterOrEqual:
                return left + " >= " + right;
            // The absolute forms wrap only the left operand, e.g. GreaterAbs with "x" and "5"
            // gives "|x| > 5".
            case EnumComparator.GreaterAbs:
                return "|" + left + "| > " + right;
            case EnumComparator.Less:
                return left + " < " + right;
            case EnumComparator.LessAbs:
                return "|" + left + "| < " + right;
            case EnumComparator.LessOrEqual:
                return left + " <= " + right;
            default:
                return string.Empty;
        }
    }

    protected string BuildEqualityString(EnumEquality comparator, string value)
    {
        switch (comparator)
        {
            case EnumEquality.Equal:
                return "is " + value;
            case EnumEquality.NotEqual:
                return "is not " + value;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Equal and NotEqual use exact float equality. The Abs cases compare the magnitudes of both
    /// values, so GreaterAbs(-4, 3) is true. An unknown comparator returns false.
    /// </summary>
    protected bool Compare(EnumComparator comparator, float value1, float value2)
    {
        switch (comparator)
        {
            case EnumComparator.Equal:
                return value1 == value2;
            case EnumComparator.Greater:
                return value1 > value2;
            case EnumComparator.GreaterOrEqual:
                return value1 >= value2;
            case EnumComparator.GreaterAbs:
                return Math.Abs(value1) > Math.Abs(value2);
            case EnumComparator.Less:
                return value1 < value2;
            case EnumComparator.LessOrEqual:
                return value1 <= value2;
            case EnumComparator.LessAbs:
                return Math.Abs(value1) < Math.Abs(value2);
            case EnumComparator.NotEqual:
                return value1 != value2;
            default:
                return false;
        }
    }

    /// <summary>
    /// AxisMax and AxisMin look only at x and y, so (3, -2, 7) gives 3 and -2. An unknown axis
    /// yields 0.
    /// </summary>
    protected float GetAxisValue(Vector3 vector, EnumAxisVector axis)
    {
        switch (axis)
        {
            case EnumAxisVector.AxisX:
                return vector.x;
            case EnumAxisVector.AxisY:
                return vector.y;
            case EnumAxisVector.AxisZ:
                return vector.z;
            case EnumAxisVector.AxisMax:
                return Math.Max(vector.x, vector.y);
            case EnumAxisVector.AxisMin:
                return Math.Min(vector.x, vector.y);
            default:
                return 0.0f;
        }
    }
}
