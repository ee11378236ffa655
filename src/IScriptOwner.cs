/// <summary>
/// Something that owns and runs script nodes.
/// </summary>
public interface IScriptOwner
{
}
