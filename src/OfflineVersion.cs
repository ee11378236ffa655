public static class OfflineVersion
{
    /// <summary>
    /// Set while the game runs without a connection.
    /// </summary>
    public static bool IsOffline;

    /// <summary>
    /// Leaves offline mode.
    /// </summary>
    public static void Reset()
    {
        IsOffline = false;
    }
}
