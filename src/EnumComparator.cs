/// <summary>
/// Eight comparison kinds, numbered 0 to 7 in order, so Less is 5.
/// </summary>
public enum EnumComparator
{
    Equal,
    NotEqual,
    Greater,
    GreaterOrEqual,
    GreaterAbs,
    Less,
    LessAbs,
    LessOrEqual
}
