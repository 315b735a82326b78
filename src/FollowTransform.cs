using UnityEngine;

/// <summary>
/// Keeps this object (the camera pivot) on targetTransform.
/// </summary>
public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;

    void Update()
    {
        if (targetTransform)
        {
            transform.position = targetTransform.position;
        }
    }
}
