using UnityEngine;

/// <summary>
/// Long-lived object on which coroutines that must outlive a menu run.
/// </summary>
public class NetworkWrapper : MonoBehaviour
{
    public static NetworkWrapper Instance;

    void Awake()
    {
        Instance = this;
    }
}
