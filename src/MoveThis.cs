using UnityEngine;

/// <summary>
/// While enabled, moves its object forward at speed units a second.
/// </summary>
public class MoveThis : MonoBehaviour
{
    public float speed = 1f;

    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}
