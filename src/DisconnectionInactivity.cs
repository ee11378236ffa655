using UnityEngine;

/// <summary>
/// The disconnection or inactivity popup: Instance exists while it is up, and then only buttons
/// tagged AlwaysOnButton answer.
/// </summary>
public class DisconnectionInactivity : MonoBehaviour
{
    public static DisconnectionInactivity Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
