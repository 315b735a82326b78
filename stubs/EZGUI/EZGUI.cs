// Stand-in for the EZ GUI controls that the game's scripts use, written for this project: only the
// called members, with nothing drawn. A tap comes in through UIButton.OnInput, as EZ GUI hands it on.
using System.Collections.Generic;
using UnityEngine;

public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP }

    public INPUT_EVENT evt;
    public Component targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class SpriteText : MonoBehaviour
{
    /// <summary>Kept in a public field, so that a copy keeps its text.</summary>
    public string text = "";

    public string Text { get => text; set => text = value; }
}

public class UIButton : MonoBehaviour
{
    public object data;
    /// <summary>The script and method that a tap calls, as set on the button in the scene.</summary>
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    EZInputDelegate inputDelegate;

    public void AddInputDelegate(EZInputDelegate del) => inputDelegate += del;

    public void OnInput(ref POINTER_INFO ptr)
    {
        inputDelegate?.Invoke(ref ptr);
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && scriptWithMethodToInvoke) Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
    }
}

public class UIListItemContainer : MonoBehaviour
{
}

public class UIScrollList : MonoBehaviour
{
    readonly List<GameObject> items = new List<GameObject>();

    public int Count => items.Count;
    public int SelectedIndex { get; private set; }
    /// <summary>0 at the first item, 1 at the last.</summary>
    public float ScrollPosition { get; private set; }

    public GameObject GetItem(int index) => items[index];

    public void ClearList(bool destroy)
    {
        if (destroy) items.ForEach(item => Object.Destroy(item));
        items.Clear();
    }

    public void AddItem(GameObject item)
    {
        item.transform.parent = transform;
        items.Add(item);
    }

    public void SetSelectedItem(int index) => SelectedIndex = index;

    public void ScrollToItem(int index, float scrollTime) => ScrollPosition = Count > 1 ? index / (float)(Count - 1) : 0;
}
