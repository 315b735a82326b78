using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
    private static ApplicationManager _instance;

    public static ApplicationManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// True while a dialog such as the exit dialog is shown.
    /// </summary>
    public bool isTooltipShow;

    void Awake()
    {
        _instance = this;
    }
}
