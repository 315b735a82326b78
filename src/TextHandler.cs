using UnityEngine;

/// <summary>
/// Keeps the Language key of its item's text.
/// </summary>
public class TextHandler : MonoBehaviour
{
    public string textIndex;

    public void SetOneTextIndex(string key)
    {
        textIndex = key;
    }
}
