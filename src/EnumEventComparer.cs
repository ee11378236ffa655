/// <summary>
/// GreaterOrEqual is 0 and LessOrEqual 1, unlike EnumComparator's same-named members.
/// </summary>
public enum EnumEventComparer
{
    GreaterOrEqual,
    LessOrEqual
}
