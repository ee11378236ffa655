/// <summary>
/// Two choices: Equal is 0 and NotEqual is 1.
/// </summary>
public enum EnumEquality
{
    Equal,
    NotEqual
}
