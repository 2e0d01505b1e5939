/*
 * Drives Siri's Spine animations from flags, debug keys and calls made by level scripts. Start
 * registers crossfades of mixEntity seconds and picks a starting pose by scene name: Sit in
 * Alpha_Level11, and a flipped, looping Praying in Alpha_Level13. HoldingAnimation and
 * CaptureAnimation are one-shot requests used up by the next Update. Talking follows the
 * GUIDialogHandler's SiriTalk flag, with a different gate for each level. The AnimationState is
 * built here and only moves when Update advances and applies it.
 */
using UnityEngine;
using System.Collections;

public class SiriAnimationScript : MonoBehaviour {
    //adjust this with the variables
    public float mixEntity = 0.5f;
    public bool enableAnimation;
    public SkeletonAnimation skeletonAnimation;
    Spine.AnimationState animMainState;

    Spine.Skeleton skeleton;
    Spine.AnimationStateData stateData;

    bool holdingAnimation;
    bool captureAnimation;
    bool ableToTalk;
    bool holding;

    public GameObject gui;
    GUIDialogHandler guiHandler;

    public GameObject level11;
    AnimationLevel11 level11Handler;

    int animeNo;

    #region Getter Setter
    public bool HoldingAnimation
    {
        get { return holdingAnimation; }
        set { holdingAnimation = value; }
    }

    public bool CaptureAnimation
    {
        get { return captureAnimation; }
        set { captureAnimation = value; }
    }

    public int AnimeNo
    {
        get { return animeNo; }
        set { animeNo = value; }
    }

    public Spine.Skeleton Skeleton
    {
        get { return skeleton; }
        set { skeleton = value; }
    }
    #endregion


    void Start()
    {
        gui = GameObject.Find("GuiDialogHandler");
        if(gui)
        {
            guiHandler = gui.GetComponent<GUIDialogHandler>();
        }

        level11 = GameObject.Find("Animation11");
        if (level11)
        {
            level11Handler = level11.GetComponent<AnimationLevel11>();
        }

        ableToTalk = false;

        
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.skeleton;
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data); 
        animMainState = new Spine.AnimationState(stateData);
        
        // mix animation from to f (for)
        stateData.SetMix("Default","Beginning",mixEntity);
        stateData.SetMix("Beginning", "Holding", mixEntity);
        stateData.SetMix("Wondering", "Captured",mixEntity);

        //for level 11
        //sitting down.
        stateData.SetMix("Default", "SittingDown", mixEntity);
        stateData.SetMix("Sit", "SittingDown", mixEntity);
        //standing up.
        stateData.SetMix("SittingDown", "Default", mixEntity);
        stateData.SetMix("Default", "IdleMoving", mixEntity);
        stateData.SetMix("SittingDown", "IdleMoving", mixEntity);
        stateData.SetMix("IdleMoving", "Walk", mixEntity);

        //talking
        stateData.SetMix("IdleMoving", "Talking", mixEntity); //standing
        stateData.SetMix("Talking", "IdleMoving", mixEntity); 
        stateData.SetMix("Talking", "SittingDown", mixEntity); //sitting
        stateData.SetMix("SittingDown", "Talking", mixEntity);
        stateData.SetMix("Sit", "Talking", mixEntity);
        stateData.SetMix("Talking", "Sit", mixEntity);

        //level 13
        stateData.SetMix("Praying", "IdleMoving", mixEntity);
        stateData.SetMix("Praying", "Talking", mixEntity);
        stateData.SetMix("Praying", "Walk", mixEntity);
        stateData.SetMix("IdleMoving", "Praying", mixEntity);
        stateData.SetMix("Talking", "Praying", mixEntity);
        stateData.SetMix("Walk", "Praying", mixEntity);

        // Any other scene starts with no animation set until a request arrives.
        if (Application.loadedLevelName == "Alpha_Level11")
        {
            animMainState.SetAnimation("Sit", false); 
        }
        else if (Application.loadedLevelName == "Alpha_Level13") // for level 13
        {
            skeleton.FlipX = true;
            animMainState.SetAnimation("Praying", true); 
        }


    }
	/// <summary>
	/// The first call plays Beginning once and queues the looping Holding. Later calls only queue
	/// Holding again, because holding is never cleared in this class.
	/// </summary>
	void playHoldingAnimation()
    {
        if (!holding)
        {
            animMainState.SetAnimation("Beginning", false); 
            holding = true;
        }
        animMainState.AddAnimation("Holding", true);
    }


    /// <summary>
    /// Wondering is set now, and the coroutine replaces it with Captured after one second, whatever
    /// else has been set in the meantime.
    /// </summary>
    void playCaptureAnimation()
    {
        animMainState.SetAnimation("Wondering", false); 
        StartCoroutine(WaitandCapture(1.0f));
    }

    void Update ()
    {
        if(holdingAnimation)
        {
            playHoldingAnimation();
            holdingAnimation = false;
        }

        if (captureAnimation)
        {
            playCaptureAnimation();
            captureAnimation = false;
        }

        // H and J trigger the same animations directly, without using the request flags.
        if (Input.GetKeyDown(KeyCode.H))
        {
            playHoldingAnimation();
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            playCaptureAnimation();
        }

        if (guiHandler)
            UpdateTalkingAnimation();

        animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);
    }

    IEnumerator WaitandCapture(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        animMainState.SetAnimation("Captured", false);
    }

    /*
     * 
     * Level 11
     * 
     */
    public void playStart()
    {
        animMainState.SetAnimation("Sit", false);
    }

    /// <summary>
    /// This sets ableToTalk, which is what lets Level 11 dialogue play Talking.
    /// </summary>
    public void StandUp()
    {
        animMainState.SetAnimation("SittingDown", false);
        animMainState.AddAnimation("IdleMoving", true);
        ableToTalk = true;
    }

    public void NotTalking()
    {
        animMainState.AddAnimation("IdleMoving", true);
    }

    public void Walk()
    {
        animMainState.SetAnimation("Walk", true);
    }
    /// <summary>
    /// Talking plays once and then falls back to the idle loop.
    /// </summary>
    public void Talking()
    {
        animMainState.SetAnimation("Talking", false);
        animMainState.AddAnimation("IdleMoving", true);
    }

    /// <summary>
    /// SiriTalk is cleared only when Talking actually plays, so a request made while the gate is
    /// closed waits. In Level 11, such a request plays once StandUp has set ableToTalk.
    /// </summary>
    void UpdateTalkingAnimation()
    {
        if(Application.loadedLevelName == "Alpha_Level1")
        {
            // By this point Update has already cleared both request flags for this frame, so
            // holding is what decides. Once the first holding animation has run, talk requests in
            // Level 1 keep waiting.
            if (guiHandler.SiriTalk && captureAnimation == false && holdingAnimation == false && holding == false)
            {
                Talking();
                guiHandler.SiriTalk = false;
            }
        }
        else if(Application.loadedLevelName == "Alpha_Level11")
        {
            if (guiHandler.SiriTalk && ableToTalk)
            {
                Talking();
                guiHandler.SiriTalk = false;
            }
        }
        else // for Level 13
        {
            if (guiHandler.SiriTalk)
            {
                Talking();
                guiHandler.SiriTalk = false;
            }
        }
    }
}
