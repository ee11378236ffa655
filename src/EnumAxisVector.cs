/// <summary>
/// The members take the values 0 to 4 in the order listed.
/// </summary>
public enum EnumAxisVector
{
    AxisX,
    AxisY,
    AxisZ,
    AxisMax,
    AxisMin
}
