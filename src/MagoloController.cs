/*
 * Drives the player character each frame from the input axes, which the public up, down, left,
 * right, jump and run flags override. The vertical value sets the animator Speed, the horizontal
 * value turns the model, and the AudioSource clip follows the gait. On the Game.Nivel0 level it
 * does nothing until go is set, which MagoloSpline.Stop does, and it holds an idle pose while
 * Game.Paused. The Snd methods swap the clip and play only when a different clip is set or the
 * source has stopped, so calling them every frame does not restart the sound.
 */
using UnityEngine;
using EllaTia;

public class MagoloController : MonoBehaviour {
    public bool up;
    public bool down;
    public bool left;
    public bool right;
    public bool jump;
    public bool run;

    public float speed = 1;
    public float sensibility = 1;
    public float smoothRotation = 5;

    Animator animator;
    MagoloSounds magoloSounds;

    [HideInInspector]
    public bool go = false;

    bool hasTurned = false;
    float axisY;

    void Start()
    {
        animator = GetComponent<Animator>();
        magoloSounds = GetComponent<MagoloSounds>();

        axisY = transform.eulerAngles.y;
    }

	void Update ()
    {
        if (Application.loadedLevelName == Game.Nivel0)
        {
            if (go == false)
            {
                return;
            }
        }

        if (Game.Paused)
        {
            SetIdle();
            return;
        }

        // Movimiento en el eje X y Z
        float v = Input.GetAxis("Vertical");
		float h = Input.GetAxis("Horizontal");

        bool r = false;

        // Flags win over the axes. When up and down are both set, down wins because it is applied
        // second; left beats right the same way.
        if (up)
            v = 1;
        if (down)
            v = -1;
        if (right)
            h = 1;
        if (left)
            h = -1;
        if (run)
            r = true;

		

		// Fijamos a la animacion la velocidad de movimiento
        animator.SetFloat("Speed",speed * v);

        if (r == true)
        {
            animator.SetBool("Run", true);
            SndRun();
        }
        else
        {
            animator.SetBool("Run", false);
            // The walking sound plays only for forward input; backing up plays the idle clip.
            if (v > 0)
                SndWalk();
            else
                SndIdle();
        }
        

        // Salto del personaje
        if (jump)
        {
            transform.position += new Vector3(0, 1, 0);
            animator.SetBool("Jump", true);
            Game.Sound2D(magoloSounds.jump, 1.0f, 0.4f);
        }
        else
        {
            animator.SetBool("Jump", false);
        }

        // Rotacion en Y del modelo
        axisY += sensibility * h;
        Quaternion rotationTarget = Quaternion.Euler(axisY * Vector3.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotationTarget, smoothRotation * Time.deltaTime);

        // Acomodamos el modelo a la rampa
        Ray ray = new Ray(transform.position + Vector3.up, -Vector3.up);
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.distance > 1.75f)
                animator.MatchTarget(hit.point,
                    Quaternion.identity, AvatarTarget.Root,
                    new MatchTargetWeightMask(Vector3.up, 0),
                    0.35f, 0.5f);
        }
    }

    public void SndStop()
    {
        if (audio.clip != null)
        {
            audio.Pause();
        }
    }

    public void SndIdle()
    {
        if (audio.clip != magoloSounds.idle || !audio.isPlaying)
        {
            audio.clip = magoloSounds.idle;
            audio.Play();
        }
    }
    public void SndWalk()
    {
        if (audio.clip != magoloSounds.walk || !audio.isPlaying)
        {
            audio.clip = magoloSounds.walk;
            audio.Play();
        }
    }
    public void SndRun()
    {
        if (audio.clip != magoloSounds.run || !audio.isPlaying)
        {
            audio.clip = magoloSounds.run;
            audio.Play();
        }
    }
    public void SndJump()
    {
        if (audio.clip != magoloSounds.jump || !audio.isPlaying)
        {
            audio.clip = magoloSounds.jump;
            audio.Play();
        }
    }

    public void SetIdle()
    {
        animator.SetBool("Run", false);
        animator.SetFloat("Speed", 0.0f);
        SndIdle();
    }
}
