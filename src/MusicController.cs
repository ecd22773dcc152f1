/*
 * Music fader whose static Instance moves its AudioSource volume toward a target each physics
 * step, so SetTargetVolume fades while SetVolume jumps at once.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public static MusicController Instance;
    AudioSource mainAs;
    float targetVolume = 1;
    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        mainAs = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Each step changes volume by fixedDeltaTime, so a fade from 1 to 0 takes about one second.
    /// </summary>
    void FixedUpdate()
    {
        if (mainAs.volume > targetVolume)
        {
            mainAs.volume -= Time.fixedDeltaTime;
        }
        if (mainAs.volume < targetVolume)
        {
            mainAs.volume += Time.fixedDeltaTime;

        }
    }

    public void SetTargetVolume(float vol)
    {
        targetVolume = vol;
    }

    public void SetVolume(float vol)
    {
        targetVolume = vol;
        mainAs.volume = vol;
    }
}
