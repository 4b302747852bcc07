/*
 * Plays one background track at a time, plus two sound effects, through AudioSources taken from
 * serialized GameObjects in Awake. Each track has an intro source and a Roop source. A Play method
 * returns if its own flag is set. Otherwise it calls StopAll, sets its flag and applies the BGM
 * volume, then fires the intro as a one-shot and schedules the Roop source to start on the DSP
 * clock when the intro ends. Volumes come from the integer slider properties each time a track or
 * effect starts.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake overwrites it, and GetInstance returns null until
    /// one has woken.
    /// </summary>
    public static AudioManager _audioManager;

    [SerializeField] private GameObject selectIntro;
    [SerializeField] private AudioClip selectIntroAudioClip;
    private AudioSource selectIntroAudioSource;

    [SerializeField] private GameObject selectRoop;
    [SerializeField] private AudioClip selectRoopAudioClip;
    private AudioSource selectRoopAudioSource;

    [SerializeField] private GameObject bgm1Intro;
    [SerializeField] private AudioClip bgm1IntroAudioClip;
    private AudioSource bgm1IntroAudioSource;

    [SerializeField] private GameObject bgm1Roop;
    [SerializeField] private AudioClip bgm1RoopAudioClip;
    private AudioSource bgm1RoopAudioSource;

    [SerializeField] private GameObject bgm2Intro;
    [SerializeField] private AudioClip bgm2IntroAudioClip;
    private AudioSource bgm2IntroAudioSource;

    [SerializeField] private GameObject bgm2Roop;
    [SerializeField] private AudioClip bgm2RoopAudioClip;
    private AudioSource bgm2RoopAudioSource;

    [SerializeField] private GameObject bgm3Intro;
    [SerializeField] private AudioClip bgm3IntroAudioClip;
    private AudioSource bgm3IntroAudioSource;

    [SerializeField] private GameObject bgm3Roop;
    [SerializeField] private AudioClip bgm3RoopAudioClip;
    private AudioSource bgm3RoopAudioSource;

    [SerializeField] private GameObject shot;
    [SerializeField] private AudioClip shotAudioClip;
    private AudioSource shotAudioSource;

    [SerializeField] private GameObject explosion;
    [SerializeField] private AudioClip explosionAudioClip;
    private AudioSource explosionAudioSource;

    /// <summary>
    /// Scaled by 0.05 per step in SetBgmVolume and SetSeVolume, so 20 gives each source its full
    /// maximum and 10 gives half; setting it applies nothing by itself.
    /// </summary>
    public int UserSetBgmSlider { set; get; }
    public int UserSetSeSlider { set; get; }
    /// <summary>
    /// At most one of these four flags is true after any Play call, because each Play method runs
    /// StopAll before setting its own.
    /// </summary>
    public bool IsPlaySelect { private set; get; }
    public bool IsPlayBgm1 { private set; get; }
    public bool IsPlayBgm2 { private set; get; }
    public bool IsPlayBgm3 { private set; get; }

    void Awake()
    {
        _audioManager = this;
        // Every referenced GameObject must carry an AudioSource, or the first Play, Stop or volume
        // change on that source fails with an exception.
        selectIntroAudioSource = selectIntro.GetComponent<AudioSource>();
        selectRoopAudioSource = selectRoop.GetComponent<AudioSource>();
      
        bgm1IntroAudioSource = bgm1Intro.GetComponent<AudioSource>();
        bgm1RoopAudioSource = bgm1Roop.GetComponent<AudioSource>();
        bgm2IntroAudioSource = bgm2Intro.GetComponent<AudioSource>();
        bgm2RoopAudioSource = bgm2Roop.GetComponent<AudioSource>();
        bgm3IntroAudioSource = bgm3Intro.GetComponent<AudioSource>();
        bgm3RoopAudioSource = bgm3Roop.GetComponent<AudioSource>();

        shotAudioSource = shot.GetComponent<AudioSource>();
        explosionAudioSource = explosion.GetComponent<AudioSource>();
    }

    public static AudioManager GetInstance()
    {
        return _audioManager;
    }

    public void PlaySelect()
    {
        // Returning early keeps a repeat call from restarting a track that is already playing, and
        // the volume is not reapplied either.
        if (IsPlaySelect) return;
        StopAll();
        IsPlaySelect = true;
        SetBgmVolume();

        selectIntroAudioSource.PlayOneShot(selectIntroAudioClip);
        // dspTime plus the intro length is the moment the one-shot ends, so the Roop source
        // follows without a gap; a 4.5 s intro started at dspTime 100.0 schedules the Roop start
        // at 104.5.
        selectRoopAudioSource.PlayScheduled(AudioSettings.dspTime + selectIntroAudioClip.length);
    }

    public void PlayBgm1()
    {
        if (IsPlayBgm1) return;
        StopAll();
        IsPlayBgm1 = true;
        SetBgmVolume();

        bgm1IntroAudioSource.PlayOneShot(bgm1IntroAudioClip);
        bgm1RoopAudioSource.PlayScheduled(AudioSettings.dspTime + bgm1IntroAudioClip.length);
    }
    
    public void PlayBgm2()
    {
        if (IsPlayBgm2) return;
        StopAll();
        IsPlayBgm2 = true;
        SetBgmVolume();

        bgm2IntroAudioSource.PlayOneShot(bgm2IntroAudioClip);
        bgm2RoopAudioSource.PlayScheduled(AudioSettings.dspTime + bgm2IntroAudioClip.length);
    }
    
    public void PlayBgm3()
    {
        if (IsPlayBgm3) return;
        StopAll();
        IsPlayBgm3 = true;
        SetBgmVolume();

        bgm3IntroAudioSource.PlayOneShot(bgm3IntroAudioClip);
        bgm3RoopAudioSource.PlayScheduled(AudioSettings.dspTime + bgm3IntroAudioClip.length);
    }

    public void PlaySeShot()
    {
        SetSeVolume();

        // Play on the same source restarts it, so a new shot cuts off a shot sound still playing
        // rather than layering over it.
        shotAudioSource.Play();
    }

    public void PlaySeExplosion()
    {
        SetSeVolume();

        explosionAudioSource.Play();
    }

    /// <summary>
    /// StopSelect runs before its flag is cleared, so the select sources are stopped while set.
    /// </summary>
    public void StopAll()
    {
        StopSelect();
        IsPlaySelect = false;
        IsPlayBgm1 = false;
        IsPlayBgm2 = false;
        IsPlayBgm3 = false;

        StopBgm1();
        StopBgm2();
        StopBgm3();
    }

    /// <summary>
    /// Works only while the select flag is set, unlike the three bgm stops, which stop their
    /// sources unconditionally.
    /// </summary>
    public void StopSelect()
    {
        if (IsPlaySelect)
        {
            IsPlaySelect = false;
            selectIntroAudioSource.Stop();
            selectRoopAudioSource.Stop();
        }
    }

    void StopBgm1()
    {
        IsPlayBgm1 = false;
        bgm1IntroAudioSource.Stop();
        bgm1RoopAudioSource.Stop();
    }

    void StopBgm2()
    {
        IsPlayBgm2 = false;
        bgm2IntroAudioSource.Stop();
        bgm2RoopAudioSource.Stop();
    }

    void StopBgm3()
    {
        IsPlayBgm3 = false;
        bgm3IntroAudioSource.Stop();
        bgm3RoopAudioSource.Stop();
    }

    public void SetSeVolume()
    {
        // A slider of 10 gives volume 0.5, so the shot source gets half of AUDIO_SE_SHOT_MAX and
        // the explosion half of its own maximum.
        float volume = 0.05f * UserSetSeSlider;

        float vol = Const.CO.AUDIO_SE_SHOT_MAX * volume;
        shotAudioSource.volume = vol;
        vol = Const.CO.AUDIO_SE_EXPLOSION_MAX * volume;
        explosionAudioSource.volume = vol;//爆発
    }
    public void SetBgmVolume()
    {
        // Each intro and its Roop source get the same value so the hand-off stays level; all four
        // tracks are set even though only one plays.
        float volume = 0.05f * UserSetBgmSlider;
        float vol = Const.CO.AUDIO_BGM_SELECT_MAX * volume;
        selectIntroAudioSource.volume = vol;
        selectRoopAudioSource.volume = vol;
        vol = Const.CO.AUDIO_BGM_BGM1_MAX * volume;
        bgm1IntroAudioSource.volume = vol;
        bgm1RoopAudioSource.volume = vol;
        vol = Const.CO.AUDIO_BGM_BGM2_MAX * volume;
        bgm2IntroAudioSource.volume = vol;
        bgm2RoopAudioSource.volume = vol;
        vol = Const.CO.AUDIO_BGM_BGM3_MAX * volume;
        bgm3IntroAudioSource.volume = vol;
        bgm3RoopAudioSource.volume = vol;
    }
}
