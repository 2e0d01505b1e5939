/*
 * Plays a looping boss track, then switches to a one-shot ending track when a transition is
 * requested. Start creates two child objects with their own AudioSources, so the play calls must
 * come after Start. Update counts time in BGM_Interval steps. After TransitToEndBGM sets the flag,
 * the next step fades the boss track out through iTween and starts the end track at once.
 */
using UnityEngine;

public class L10_BGM_Manager : MonoBehaviour
{
    public AudioClip BossBGM;
    public AudioClip EndBGM;
    AudioSource BossBGM_AudioSrc, EndBGM_AudioSrc;
    GameObject BossBGM_GO, EndBGM_GO;
    public float fadeOutDuration;
    private float timer;
    public float BGM_Interval;
    bool isTransitToEnd;
    bool isTimerStop;

	// Use this for initialization
	void Start () 
    {
        BossBGM_GO = new GameObject("BossBGM_GO");
        BossBGM_GO.transform.position = this.gameObject.transform.position;
        BossBGM_GO.transform.parent = this.gameObject.transform;
        BossBGM_AudioSrc = BossBGM_GO.AddComponent("AudioSource") as AudioSource;
        BossBGM_AudioSrc.clip = this.BossBGM;

        EndBGM_GO = new GameObject("EndBGM_GO");
        EndBGM_GO.transform.position = this.gameObject.transform.position;
        EndBGM_GO.transform.parent = this.gameObject.transform;
        EndBGM_AudioSrc = EndBGM_GO.AddComponent("AudioSource") as AudioSource;
        EndBGM_AudioSrc.clip = this.EndBGM;
	}

    public void PlayBossBGM()
    {
        this.BossBGM_AudioSrc.volume = 1;
        this.BossBGM_AudioSrc.Play();
        this.BossBGM_AudioSrc.loop = true;
    }

    void PlayEndBGM()
    {
        this.EndBGM_AudioSrc.volume = 1;
        this.EndBGM_AudioSrc.Play();
        this.EndBGM_AudioSrc.loop = false;
    }

    void FadeOutBossBGM()
    {
        // iTween calls StopBgm by name when the fade ends, so renaming StopBgm leaves the boss
        // source playing silently.
        iTween.AudioTo(this.gameObject, iTween.Hash("audiosource", this.BossBGM_AudioSrc, "volume", 0f, "time", this.fadeOutDuration, "oncomplete", "StopBgm"));
    }

    void StopBgm()
    {
        this.BossBGM_AudioSrc.Stop();
    }

    public void TransitToEndBGM()
    {
        this.isTransitToEnd = true;
    }
	// Update is called once per frame
	void Update () 
    {
        if (!this.isTimerStop)
        {
            this.timer += Time.deltaTime;
            // With BGM_Interval 4, a transition requested at second 1 waits until the timer
            // reaches 4.
            if (this.timer >= this.BGM_Interval)
            {
                this.timer = 0;
                if (this.isTransitToEnd)
                {
                    // Stopping the timer means the switch runs only once.
                    this.isTimerStop = true;
                    this.FadeOutBossBGM();
                    this.PlayEndBGM();
                }
            }
        }
	}
}
