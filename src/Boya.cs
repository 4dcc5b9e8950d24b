/*
 * Rocks an object around its starting local rotation by summing three periodic angle terms.
 */
using UnityEngine;

public class Boya : MonoBehaviour
{
    Quaternion startAngle;
    float wt1, wt2;

    public float maxAngle1 = 5.0f;
    public float maxAngle2 = 3.0f;
    public float speed = 1.0f;

	// Use this for initialization
	void Start ()
    {
        startAngle = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Grows by π·speed per second, so with speed 1 the roll term repeats every 2 s and the ±10
        // degree yaw term, at half the phase, every 4 s.
        wt1 += speed * Time.deltaTime * Mathf.PI;
        wt2 -= speed * Time.deltaTime * Mathf.PI;

        Vector3 angle1 = Vector3.right   * maxAngle1 * Mathf.Sin(wt1);
        Vector3 angle2 = Vector3.forward * maxAngle2 * Mathf.Cos(wt2 + 3.05f);
        Vector3 angle3 = 10 * Vector3.up * Mathf.Cos(0.5f * wt1);

        Vector3 angle = angle1 + angle2 + angle3;

        transform.localRotation = startAngle * Quaternion.Euler(angle);
	}
}
