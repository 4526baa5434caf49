/*
 * Steps the object's Z rotation by -60 degrees about every 0.1 seconds, wrapping within 360.
 */
using UnityEngine;

public class AutoRotating :MonoBehaviour {
    private float timer=0f;
    private int z=0;
    void Update() {
        if(Time.time>timer) {
            timer=Time.time+0.1f;
            z+=-60;
            z = z % 360;
            transform.localRotation = Quaternion.Euler(0,0,z);
        }

    }
}
