/*
 * Spins the object about its local y axis by speed degrees each physics step.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
    public float speed;
    private void FixedUpdate()
    {
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + speed, transform.localEulerAngles.z);
    }
}
