/*
 * Moves the character along a spline at a running pace while unpaused and idles it while paused.
 * time advances by speed per second and is clamped to 0..1, so speed 0.1 takes ten seconds. Facing
 * comes from a point 0.001 further along, flattened to the horizontal, and the transform keeps its
 * height. Stop idles the character, sets go on MagoloController and disables this script.
 */
using UnityEngine;
using EllaTia;

public class MagoloSpline : MonoBehaviour {
    public Spline spline;
    public float speed = 1f;

    float time = 0f;
    Animator animator;

    MagoloController mc;

    void Start()
    {
        animator = GetComponent<Animator>();
        mc = GetComponent<MagoloController>();
    }

    void Update()
    {
        if (Game.Paused)
        {
            mc.SetIdle();
            return;
        }

        animator.SetFloat("Speed", 1);
        animator.SetBool("Run", true);
        mc.SndRun();

        time += speed * Time.deltaTime;
        time = Mathf.Clamp01(time);

        Vector3 position = spline.Interpolate(time);
        Vector3 lookAt = spline.Interpolate(time + 0.001f);
        position.y = transform.position.y;

        transform.position = position;
        Vector3 forward = (lookAt - position).normalized;
        forward.y = 0;
        transform.rotation = Quaternion.LookRotation(forward);
    }

    public void Stop()
    {
        animator.SetBool("Run", false);
        animator.SetFloat("Speed", 0.0f);
        mc.SndIdle();
        mc.go = true;
        this.enabled = false;

    }
}
