/*
 * Fades one global music source in, down or out in response to static requests. Play, Pause and
 * Stop only set flags and an optional fade time. The instance's Update then advances the matching
 * fade by one frame each time it runs. Each request clears the other two flags, so only the latest
 * one runs. When a fade reaches its end it resets the fade time to one second and sets IsDone,
 * which callers can poll; the static state is shared by every instance, and the AudioListener and
 * AudioSource come from this GameObject in Start.
 */
using UnityEngine;



using EllaTia;

public class AudioGlobal : MonoBehaviour
{
    public AudioClip[] audioclips;

    /// <summary>
    /// Values index audioclips, so the array must follow this order, with General at 0 through
    /// Cajero2 at 8.
    /// </summary>
    public enum Clip: int
    {
        General, 
        Matinee1, Matinee2,
        Situacion1, Situacion2,
        Minijuego1, Minijuego2,
        Cajero1, Cajero2
    };

    public AnimationCurve fadeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    public float minimumVolumen = 0.2f;
    public float maximumVolumen = 1f;

    /// <summary>
    /// Last curve value, kept so Update can reapply it, scaled by the settings volume, on frames
    /// with no fade running.
    /// </summary>
    private static float currentVolumen;

    static float _fadeTime = 1.0f;
    static bool _play,_pause,_stop;
    static bool _isDone = true;
    static int index;
    static float _time;

    AudioListener audioListener;
    AudioSource audioSource;

    public static bool IsDone
    {
        get{ return _isDone; }
        set{ _isDone = value; }
    }

    void Start()
    {
        audioListener = GetComponent<AudioListener>();
        audioSource   = GetComponent<AudioSource>();
    }
    
    void Update()
    {
        if(_play)
            AudioPlay();

        if(_stop)
            AudioStop();

        if(_pause)
            AudioPause();

        // Runs after any fade step, so the volume that stays each frame is the curve value times
        // Game.Settings.volumen.
        audioSource.volume = currentVolumen * Game.Settings.volumen;

    }

    void AudioPlay()
    {
        float currentValorMin = minimumVolumen;
        float currentValorMax = maximumVolumen;

        // currentFrame times deltaTime comes back to about 1, so each frame adds deltaTime /
        // _fadeTime; with a 2 s fade and 0.016 s frames that is 0.008.
        float currentFrame = 1 / Time.deltaTime;
        float frameToTime  = currentFrame * Time.deltaTime;

        _time += (frameToTime * Time.deltaTime) / _fadeTime;
        // Keeps the fade between the limits; Update scales the result by Game.Settings.volumen.
        _time  = Mathf.Clamp(_time, currentValorMin, currentValorMax);

        float valor = fadeCurve.Evaluate(_time);

        audioSource.volume = valor;
        currentVolumen = valor;

        // Exact float comparison; it holds because the clamp returns the bound itself.
        if( _time == currentValorMax )
        {
            _play = false;
            _fadeTime = 1.0f;
            IsDone = true;
        }

        // Re-enables the source and listener that AudioStop turned off, then starts the clip
        // picked by Play(Clip), also in place of another clip still playing.
        if(!audioSource.isPlaying || audioSource.clip != audioclips[index])
        {
            audioListener.enabled = true;
            audioSource.enabled = true;
            audioSource.clip = audioclips[index];
            audioSource.Play();
        }
    }

    /// <summary>
    /// Lowers the volume to minimumVolumen and holds it there while the source keeps playing; with
    /// the defaults and a 1 s fade, going from 1 to 0.2 takes 0.8 s.
    /// </summary>
    void AudioPause()
    {
        float currentValorMin = minimumVolumen;
        float currentValorMax = maximumVolumen;

        float currentFrame = 1 / Time.deltaTime;
        float frameToTime  = currentFrame * Time.deltaTime;
        
        _time -= (frameToTime * Time.deltaTime) / _fadeTime;
        _time  = Mathf.Clamp(_time, currentValorMin, currentValorMax);

        float valor = fadeCurve.Evaluate(_time);
        
        audioSource.volume = valor;
        currentVolumen = valor;
        
        if( _time == currentValorMin )
        {
            _pause = false;
            _fadeTime = 1.0f;
            IsDone = true;
        }
    }

    /// <summary>
    /// The clamp here reaches down to 0 and the end test uses the curve value, so the fade ends
    /// once fadeCurve falls to minimumVolumen; the source and listener are then switched off and
    /// the clip cleared.
    /// </summary>
    void AudioStop()
    {
        float currentValorMin = minimumVolumen;
        float currentValorMax = maximumVolumen;

        float currentFrame = 1 / Time.deltaTime;
        float frameToTime  = currentFrame * Time.deltaTime;

        _time -= (frameToTime * Time.deltaTime) / _fadeTime;
        _time  = Mathf.Clamp(_time, 0, currentValorMax);

        float valor = fadeCurve.Evaluate(_time);
        
        audioSource.volume = valor;
        currentVolumen = valor;
        
        if( valor <= currentValorMin )
        {
            audioSource.Stop();
            audioListener.enabled = false;
            audioSource.enabled = false;
            _stop = false;
            _fadeTime = 1.0f;
            IsDone = true;
            audioSource.clip = null;
        }
    }

    public static void Play(Clip clip)
    {
        IsDone  = false;
        index = (int)clip;
        _stop = false;
        _pause = false;
        _play  = true;
    }

    public static void Pause()
    {
        IsDone  = false;
        _play  = false;
        _stop = false;
        _pause = true;
    }

    public static void Stop()
    {
        IsDone  = false;
        _play  = false;
        _pause = false;
        _stop = true;
    }

    /// <summary>
    /// Leaves index as the last Play(Clip) set it, so this fades that same clip in over the given
    /// seconds.
    /// </summary>
    public static void Play(float time)
    {
        IsDone = false;
        _fadeTime = time;
        _stop = false;
        _pause = false;
        _play  = true;
    }
    
    public static void Pause(float time)
    {
        IsDone = false;
        _fadeTime = time;
        _play  = false;
        _stop = false;
        _pause = true;
    }

    public static void Stop(float time)
    {
        IsDone = false;
        _fadeTime = time;
        _play  = false;
        _pause = false;
        _stop = true;
    }
}
