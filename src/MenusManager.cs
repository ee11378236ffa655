using UnityEngine;

public class MenusManager : MonoBehaviour
{
    public static MenusManager Instance;

    /// <summary>
    /// True while a drag panel is pressed.
    /// </summary>
    public bool IsUsed;

    void Awake()
    {
        Instance = this;
    }
}
