/*
 * Scrolls this object up 3 local units per frame while it is active and the static ctime is above
 * zero, wrapping from above 4917 back to -3918.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{

    float runtime;

    public static float ctime = 0;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (ctime > 0 && gameObject.activeSelf)
        {
            runtime = Time.timeSinceLevelLoad - ctime;
            float posY = this.transform.localPosition.y;
            // Example: y 4918 resets to -3918 and is then placed at -3915.
            if (posY < -3918)
            {
                posY = -3918;
            }
            if (posY > 4917)
            {
                posY = -3918;
            }
            this.transform.localPosition = new Vector3(transform.localPosition.x, posY + 3, transform.localPosition.z);
        }

    }
}
