/*
 * Plays the level's one-shot sound effects through AudioSources that Start creates as children of
 * this object, plus one source on the object itself and one free-standing positional source. Other
 * scripts call the public Play methods, and each one copies the current volume onto its source.
 * Update refreshes that volume every frame from the GlobalVar component on the GlobalSettings
 * object. The inspector array SFXClips becomes index-matched sources that the Play methods reach
 * by fixed slot, so its order matters. Update also runs a few timed flags, one of which hands off
 * to the background music player a second after the chapter 4 wall sound starts.
 */
using UnityEngine;

public class SoundEnvironment : MonoBehaviour
{
    /// <summary>
    /// Start gives entry i its own source AudioSrc[i]. The Play methods use slots 0, 1, 4, 6, 7, 8
    /// and 9, so this array needs at least ten entries or PlayShipAccelSFX indexes past the end.
    /// </summary>
    public AudioClip[] SFXClips;
    private AudioSource[] AudioSrc;
    private AudioClip Clip_1;
    private AudioClip Clip_2;
    private AudioClip Clip_3;
    private AudioClip Clip_4;

    /// <summary>
    /// Each of these four sources plays a clip that Start loads by path and sits on its own child
    /// object, so the four can sound at the same time.
    /// </summary>
    private AudioSource AudioSrc_1;
    private AudioSource AudioSrc_2;
    private AudioSource AudioSrc_3;
    private AudioSource AudioSrc_4;

    private GameObject GO_1;
    private GameObject GO_2;
    private GameObject GO_3;
    private GameObject GO_4;


    /// <summary>
    /// The door Play methods set this flag, and FadeDoorSFX clears it once its fade reaches zero.
    /// </summary>
    private bool isDoorSFXPlay;
    private float DoorSFXTimer;
    private float CutsceneTimer;
    /// <summary>
    /// FadeDoorSFX applies this multiplier on top of volume. It starts at 1.
    /// </summary>
    private float DoorSFXVolume = 1.0f;

    private bool isSiriTaken;
    private bool isLevelOneCutscene;
    private bool isPlayerTeleport;

    private bool isChapter4Playing;
    private float Chapter4Timer;

    /// <summary>
    /// Mirrors GlobalVar.SFXVolume and is refreshed each frame. The default of 1 holds when
    /// GlobalSettings or its GlobalVar is absent.
    /// </summary>
    private float volume = 1.0f;
    private GameObject globalSettings;
    private GameObject Siri;


    void Start()
    {
        isPlayerTeleport = false;

        // This source sits on this object itself and is shared by the rock hit and rock shake
        // sounds, so starting one cuts off the other.
        worldSource = new AudioSource();
        worldSource = gameObject.AddComponent<AudioSource>();

        // Clips left empty in the inspector are loaded from Resources instead. A path with no
        // matching asset gives null, and the rock and arrow Play methods check for null before
        // playing.
        if (sfxRockShake == null)
        {
            sfxRockShake = Resources.Load("WorldSFX/Rock_DebrisFall6") as AudioClip;
        }

        if (sfxRockHit.Length == 0)
        {
            sfxRockHit = new AudioClip[2];
            sfxRockHit[0] = Resources.Load("WorldSFX/Rock_Fall1") as AudioClip;
            sfxRockHit[1] = Resources.Load("WorldSFX/Rock_Fall2") as AudioClip;

        }

        if (sfxArrowHit.Length == 0)
        { 
            // Five entries, ArrowImpact_1 to ArrowImpact_5.
            sfxArrowHit = new AudioClip[5];
            sfxArrowHit[0] = Resources.Load("WorldSFX/ArrowImpact_1") as AudioClip;
            sfxArrowHit[1] = Resources.Load("WorldSFX/ArrowImpact_2") as AudioClip;
            sfxArrowHit[2] = Resources.Load("WorldSFX/ArrowImpact_3") as AudioClip;
            sfxArrowHit[3] = Resources.Load("WorldSFX/ArrowImpact_4") as AudioClip;
            sfxArrowHit[4] = Resources.Load("WorldSFX/ArrowImpact_5") as AudioClip;
        }

        // Both lookups run only here, so an object created after Start is not found and the field
        // stays null, which Update tests before use.
        globalSettings = GameObject.Find("GlobalSettings");

        Siri = GameObject.Find("Siri");

        // Poison Drop
        PoisonDropSFX = new GameObject("PoisonDropSFX");
        // The poison drop object has no parent, because PlayPoisonDropSFX moves it to each drop's
        // position. panLevel 1 makes the source fully 3D, so that position is heard.
        PoisonDropAudioSrc = PoisonDropSFX.AddComponent<AudioSource>();
        PoisonDropAudioSrc.rolloffMode = AudioRolloffMode.Custom;
        PoisonDropAudioSrc.panLevel = 1.0f;

        AudioSrc = new AudioSource[SFXClips.Length];

        // Each child starts at this object's position and moves with it afterwards.
        GO_1 = new GameObject("SfxGo");
        GO_1.transform.position = gameObject.transform.position;
        GO_1.transform.parent = gameObject.transform;
        AudioSrc_1 = GO_1.AddComponent<AudioSource>();
        Clip_1 = Resources.Load("EnemySFX/MonsterGrab") as AudioClip;
        AudioSrc_1.clip = Clip_1;

        GO_2 = new GameObject("SfxGo");
        GO_2.transform.position = gameObject.transform.position;
        GO_2.transform.parent = gameObject.transform;
        AudioSrc_2 = GO_2.AddComponent<AudioSource>();
        Clip_2 = Resources.Load("EnemySFX/MonsterPresence") as AudioClip;
        AudioSrc_2.clip = Clip_2;

        GO_3 = new GameObject("SfxGo");
        GO_3.transform.position = gameObject.transform.position;
        GO_3.transform.parent = gameObject.transform;
        AudioSrc_3 = GO_3.AddComponent<AudioSource>();
        Clip_3 = Resources.Load("WorldSFX/SiriScream") as AudioClip;
        AudioSrc_3.clip = Clip_3;

        GO_4 = new GameObject("SfxGo");
        GO_4.transform.position = gameObject.transform.position;
        GO_4.transform.parent = gameObject.transform;
        AudioSrc_4 = GO_4.AddComponent<AudioSource>();
        Clip_4 = Resources.Load("WorldSFX/IrisGaspsSaysNo") as AudioClip;
        AudioSrc_4.clip = Clip_4;
        // ----------

        for (int index = 0; index < SFXClips.Length; index++)
        {
            GameObject Go = new GameObject("SoundFX");
            Go.transform.parent = gameObject.transform;
            AudioSrc[index] = Go.AddComponent<AudioSource>();
            AudioSrc[index].clip = SFXClips[index];
        }

        // Each of these adds its own child source and clip set.
        ObjAppearSFXInit();
        TotemPuzzleSFXInit();
    }

    void Update()
    {
        // Because the volume is read here, a change reaches most sounds only on their next Play
        // call; a sound already playing keeps the level it was given.
        if (globalSettings != null)
        {
            if (globalSettings.GetComponent<GlobalVar>() != null)
            {
                volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;
            }
        }

        if (isSiriTaken)
        {
            // Shares DoorSFXTimer with FadeDoorSFX; it is reset on expiry for the next cutscene.
            DoorSFXTimer += Time.deltaTime;

            if (DoorSFXTimer > 2.0f)
            {
                isSiriTaken = false;
                DoorSFXTimer = 0;
            }
        }

        // While the Siri object's CaptureAnimation is true, this re-arms the flag every frame. The
        // flag therefore stays set through the capture and clears within two seconds after it
        // ends. The found object must carry SiriAnimationScript.
        if (Siri)
        {
            if ((Siri.GetComponent<SiriAnimationScript>().CaptureAnimation) == true)
            {
                isLevelOneCutscene = true;
            }
        }

        if (isLevelOneCutscene)
        {
            CutsceneTimer += Time.deltaTime;

            if (CutsceneTimer > 2.0f)
            {
                isLevelOneCutscene = false;
                CutsceneTimer = 0;
            }
        }

        if (isChapter4Playing)
        {
            // At 60 frames per second the timer passes 1.0 after about sixty frames.
            Chapter4Timer += Time.deltaTime;

            // After about one second of wall-rise sound the music switches once.
            if (Chapter4Timer > 1.0f)
            {
                isChapter4Playing = false;
                Chapter4Timer = 0;
                PlayChapter4BGM2();
            }
        }
    }

    /* World Object Appearing SFX
     * ***********************************************************************/
    private AudioClip[] ObjAppear_SFXClips;
    private AudioSource ObjAppear_AudioSrc;
    private GameObject ObjAppear_GO;
    void ObjAppearSFXInit()
    {
        ObjAppear_SFXClips = new AudioClip[4];
        ObjAppear_AudioSrc = new AudioSource();

        ObjAppear_GO = new GameObject("ObjAppearGO");
        ObjAppear_GO.transform.position = gameObject.transform.position;
        ObjAppear_GO.transform.parent = gameObject.transform;
        ObjAppear_AudioSrc = ObjAppear_GO.AddComponent<AudioSource>();

        for (int i = 0; i < 4; i++)
        {
            // With i running from 0 to 3, the paths end in ObjAppear1 to ObjAppear4.
            ObjAppear_SFXClips[i] = Resources.Load("WorldSFX/Appear/ObjAppear" + (i + 1).ToString()) as AudioClip;
        }

        // The first clip is only a default, since PlayWorldAppearSFX swaps in a random one on each
        // call. panLevel 0 plays the source as 2D, so its position does not matter.
        ObjAppear_AudioSrc.clip = ObjAppear_SFXClips[0];
        ObjAppear_AudioSrc.rolloffMode = AudioRolloffMode.Linear;
        ObjAppear_AudioSrc.panLevel = 0.0f;
        ObjAppear_AudioSrc.volume = 1.0f;
    }
    /* ***********************************************************************/

    /* Totem Puzzle SFX
     * ***********************************************************************/
    private AudioClip[] TotemPuzzle_SFXClips;
    private AudioSource TotemPuzzle_AudioSrc;
    private GameObject TotemPuzzle_GO;
    void TotemPuzzleSFXInit()
    {
        TotemPuzzle_SFXClips = new AudioClip[5];
        TotemPuzzle_AudioSrc = new AudioSource();

        TotemPuzzle_GO = new GameObject("TotemPuzzleGO");
        TotemPuzzle_GO.transform.position = gameObject.transform.position;
        TotemPuzzle_GO.transform.parent = gameObject.transform;
        TotemPuzzle_AudioSrc = TotemPuzzle_GO.AddComponent<AudioSource>();

        for (int i = 0; i < 5; i++)
        {
            // This loads Totem1 to Totem5, the five clips that PlayCubePuzzleSFX picks among.
            TotemPuzzle_SFXClips[i] = Resources.Load("WorldSFX/Totem/Totem" + (i + 1).ToString()) as AudioClip;
        }

        TotemPuzzle_AudioSrc.clip = TotemPuzzle_SFXClips[0];
        TotemPuzzle_AudioSrc.rolloffMode = AudioRolloffMode.Linear;
        TotemPuzzle_AudioSrc.panLevel = 0.0f;
        TotemPuzzle_AudioSrc.volume = 1.0f;
    }
    /* ***********************************************************************/

    public void PlayerTeleport()
    {
        // The flag latches, so the teleport sound plays at most once; only Start clears it.
        if (isPlayerTeleport == false)
        {
            isPlayerTeleport = true;
            PlayTeleportSFX();
        }
    }

    public void PlayShipAccelSFX()
    {
        AudioSrc[9].rolloffMode = AudioRolloffMode.Linear;
        AudioSrc[9].volume = volume;
        AudioSrc[9].panLevel = 0.0f;
        AudioSrc[9].Play();
    }

    public void PlayTeleportSFX()
    {
        AudioSrc[8].rolloffMode = AudioRolloffMode.Linear;
        AudioSrc[8].volume = volume;
        AudioSrc[8].panLevel = 0.0f;
        AudioSrc[8].Play();
    }
    
    public void PlayCubePuzzleSFX()
    {
        int playIndex;

        // Random.Range with integers excludes the upper bound, so this yields 0 to 4, one index
        // for each loaded totem clip.
        playIndex = Random.Range(0, 5);
        TotemPuzzle_AudioSrc.volume = volume;
        TotemPuzzle_AudioSrc.clip = TotemPuzzle_SFXClips[playIndex];
        TotemPuzzle_AudioSrc.Play();
    }

    public void PlayCaterpillarSFX()
    {
        AudioSrc[4].rolloffMode = AudioRolloffMode.Linear;
        AudioSrc[4].volume = volume;
        AudioSrc[4].panLevel = 0.0f;
        AudioSrc[4].Play();
    }

    public void PlayMonsterGrabSFX()
    {
        AudioSrc_1.rolloffMode = AudioRolloffMode.Linear;
        AudioSrc_1.volume = volume;
        AudioSrc_1.panLevel = 0.0f;
        AudioSrc_1.Play();
    }

    public void PlayMonsterPresenceSFX()
    {
        AudioSrc_2.rolloffMode = AudioRolloffMode.Linear;
        AudioSrc_2.volume = volume;
        AudioSrc_2.panLevel = 0.0f;
        AudioSrc_2.Play();
    }

    public void PlaySiriScreamSFX()
    {
        AudioSrc_3.rolloffMode = AudioRolloffMode.Linear;
        AudioSrc_3.volume = volume;
        AudioSrc_3.panLevel = 0.0f;
        AudioSrc_3.Play();
    }

    public void PlayIrisGaspsSFX()
    {
        AudioSrc_4.rolloffMode = AudioRolloffMode.Linear;
        AudioSrc_4.volume = volume;
        AudioSrc_4.panLevel = 0.0f;
        AudioSrc_4.Play();
    }

    /* ArrowHitSFX
     * ***********************************************************************/
    public AudioClip[] sfxArrowHit;
    /// <summary>
    /// PlayArrowHitWall and PlayRockHitSFX share this field. The other random pickers declare a
    /// local of the same name, which hides it.
    /// </summary>
    private int playIndex;
    public void PlayArrowHitWall()
    {
        playIndex = Random.Range(0, sfxArrowHit.Length);

        // An entry that failed to load is null and is skipped, so that call makes no sound.
        if (sfxArrowHit[playIndex] != null)
        {
            // Slot 1 is reused for every arrow impact, so a new hit cuts off the previous one.
            AudioSrc[1].clip = sfxArrowHit[playIndex];
            AudioSrc[1].volume = volume;
            AudioSrc[1].Play();
        }
    }
    //*************************************************************************/

    /* WorldObject Appearing SFX
     * ***********************************************************************/
    public void PlayWorldAppearSFX()
    {
        int playIndex = Random.Range(0, 4);

        ObjAppear_AudioSrc.volume = volume;
        ObjAppear_AudioSrc.clip = ObjAppear_SFXClips[playIndex];
        ObjAppear_AudioSrc.Play();
    }
    /* ***********************************************************************/

    public void PlayDoorSFX()
    {
        AudioSrc[0].clip = SFXClips[0];
        // Assigning volume here undoes any lowered level that FadeDoorSFX left on slot 0.
        AudioSrc[0].volume = volume;
        AudioSrc[0].Play();
        AudioSrc[0].rolloffMode = AudioRolloffMode.Linear;
        AudioSrc[0].panLevel = 0.0f;
        isDoorSFXPlay = true;
    }

    public void PlayDoorCloseSFX()
    {
        // Door close and door open use slots 6 and 7 and keep the clips Start gave them.
        AudioSrc[6].volume = volume;
        AudioSrc[6].Play();
        AudioSrc[6].rolloffMode = AudioRolloffMode.Linear;
        AudioSrc[6].panLevel = 0.0f;
        isDoorSFXPlay = true;
    }

    public void PlayDoorOpenSFX()
    {
        AudioSrc[7].volume = volume;
        AudioSrc[7].Play();
        AudioSrc[7].rolloffMode = AudioRolloffMode.Linear;
        AudioSrc[7].panLevel = 0.0f;
        isDoorSFXPlay = true;
    }

    public void PlayChapter4Sequence()
    {
        // Borrows slot 0; PlayDoorSFX puts the door clip back.
        AudioClip clip = new AudioClip();
        // The clip is loaded on every call. A missing asset leaves slot 0 with a null clip.
        clip = Resources.Load("WorldSFX/Wall_Rise_C4") as AudioClip;

        AudioSrc[0].clip = clip;
        AudioSrc[0].volume = volume;
        AudioSrc[0].Play();
        AudioSrc[0].rolloffMode = AudioRolloffMode.Linear;
        AudioSrc[0].panLevel = 0.0f;
        isChapter4Playing = true;
    }

    private void PlayChapter4BGM2()
    {
        // The music player is found by name on each call. If the object or its GlobalBgmPlayer is
        // missing, nothing happens.
        GameObject temp = GameObject.Find("GlobalBgmPlayer");

        if (temp != null)
        {
            if (temp.GetComponent<GlobalBgmPlayer>() != null)
            {
                temp.GetComponent<GlobalBgmPlayer>().PlayBgmSecond();
            }
        }
    }

    /* Poison Drop SFX
     * -----------------------------------------------------------------------*/
    public AudioClip[] PoisonDropSFXClips;
    private AudioSource PoisonDropAudioSrc;
    private GameObject PoisonDropSFX;
    public void PlayPoisonDropSFX(Vector3 SoundPosition)
    {
        // The array needs at least one clip, because Random.Range(0, 0) returns 0 and the lookup
        // would then throw. With three clips the index is 0, 1 or 2.
        int playIndex = Random.Range(0, PoisonDropSFXClips.Length);

        PoisonDropAudioSrc.clip = PoisonDropSFXClips[playIndex];
        PoisonDropAudioSrc.Play();
        PoisonDropAudioSrc.volume = volume;
        // The object is moved in the same frame as Play, which places the sound at SoundPosition.
        // The custom rolloff then attenuates it by its distance to the listener.
        PoisonDropSFX.transform.position = SoundPosition;
    }
    /*------------------------------------------------------------------------*/

    public void PlayDoorCloseCutsceneSFX()
    {
        // This only starts the two-second timer in Update; no sound is played here.
        isSiriTaken = true;
    }

    /* Rock Collapse SFX
     * -----------------------------------------------------------------------*/
    public AudioClip[] sfxRockHit;
    private AudioSource worldSource;
    public void PlayRockHitSFX()
    {
        // The range excludes Length, so with the two fallback clips the index is 0 or 1.
        playIndex = Random.Range(0, sfxRockHit.Length);

        if (sfxRockHit[playIndex] != null)
        {
            worldSource.clip = sfxRockHit[playIndex];
            worldSource.volume = volume;
            worldSource.Play();
        }
    }

    public AudioClip sfxRockShake;
    public void PlayRockShakeSFX()
    {
        if (sfxRockShake != null)
        {
            // This replaces whatever clip worldSource was playing, including a rock hit still
            // sounding.
            worldSource.clip = sfxRockShake;
            worldSource.volume = volume;
            worldSource.Play();
        }
    }
    /*------------------------------------------------------------------------*/

    private void FadeDoorSFX()
    {
        // The fade of slot 0 runs in two stages: half a second at full level, then the multiplier
        // drops by 0.5 per second. Starting from 1.0, the drop takes two more seconds, about 2.5
        // seconds in all, before the source stops. The fade advances only when this method is
        // called once per frame, because each step is scaled by Time.deltaTime.
        if (isDoorSFXPlay)
        {
            DoorSFXTimer += Time.deltaTime;

            if (DoorSFXTimer > .5f)
            {
                if (DoorSFXVolume > 0.0f)
                {
                    DoorSFXVolume -= 0.5f * Time.deltaTime;
                    AudioSrc[0].volume = volume * DoorSFXVolume;
                }
                else
                {
                    // The multiplier can step just below zero on its last decrement. The next call
                    // then lands here and stops the source.
                    AudioSrc[0].Stop();
                    isDoorSFXPlay = false;
                }
            }
        }
    }
}
