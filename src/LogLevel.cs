/*
 * Logger sends Error to Debug.LogError and any other level to Debug.LogWarning.
 */
namespace UnityEngine
{
    public enum LogLevel
    {
        Warning,
        Error
    }
}
