using UnityEngine;

/// <summary>
/// Switches between the Idle and Moving loops; isMoving has to be set again each frame to keep the
/// Moving loop playing.
/// </summary>
public class TikkiAnimation : MonoBehaviour {

    public float mixIdleMove = 0.5f;
    public float mixMoveIdle = 0.5f;
    
    [HideInInspector]
    public SkeletonAnimation skeletonAnimation;
    public Spine.AnimationState animMainState;
    private Spine.Skeleton skeleton;
    private Spine.AnimationStateData stateData;

    public bool isMoving; // tikki's variable
    private bool showsMoving;

   // Use this for initialization
    void Start()
    {
        //set up
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.skeleton;
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new Spine.AnimationState(stateData);

        //put the mix
        stateData.SetMix("Idle", "Moving", mixIdleMove);
        stateData.SetMix("Moving", "Idle", mixMoveIdle);

        // This replaces the state created above, so only this one is used.
        animMainState = new Spine.AnimationState(stateData);

        //start the animation
        animMainState.SetAnimation("Idle", true);      
    }

    void Update()
    {
        animMainState.Update(Time.deltaTime);

        // The animation is set only when it changes, so each loop plays through.
        if (isMoving != showsMoving)
        {
            animMainState.SetAnimation(isMoving ? "Moving" : "Idle", true);
            showsMoving = isMoving;
        }
        isMoving = false;

        animMainState.Apply(skeleton);
    }
}
