/*
 * Plays the caterpillar's Spine animations from one-shot flags on the sibling CaterpillarPart.
 * Each Update reads defaultMov, beingHit and correct, starts the matching animation and clears
 * that flag so it acts only once. Start must run first, because it builds the AnimationState and
 * registers crossfades of mixSolveUnSolve seconds between every ordered pair of Moving,
 * BeingAttacked and Death. The state is advanced and applied to the skeleton every frame, even
 * when there is no CaterpillarPart.
 */
using UnityEngine;

public class CaterpillarAnimationScript : MonoBehaviour
{
    public float mixSolveUnSolve = 0.5f;
    public SkeletonAnimation skeletonAnimation;
    Spine.AnimationState animMainState;
    Spine.AnimationState animSecState;
    Spine.AnimationState animThirdState;

    Spine.Skeleton skeleton;
    Spine.AnimationStateData stateData;

    CaterpillarPart caterpillarHandler;

    #region Getter Setter
    public Spine.Skeleton Skeleton
    {
        get { return skeleton; }
        set { skeleton = value; }
    }
    #endregion


    void Start()
    {
        

        caterpillarHandler = GetComponent<CaterpillarPart>();


        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.skeleton;
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
        // The state is built here rather than taken from SkeletonAnimation, so it only moves
        // through the Update and Apply calls at the end of Update.
        animMainState = new Spine.AnimationState(stateData);

        // mix animation from to f (for)
        stateData.SetMix("Moving", "Death", mixSolveUnSolve);
        stateData.SetMix("Moving", "BeingAttacked", mixSolveUnSolve);
        stateData.SetMix("BeingAttacked", "Death", mixSolveUnSolve);
        stateData.SetMix("BeingAttacked", "Moving", mixSolveUnSolve);
        stateData.SetMix("Death", "Moving", mixSolveUnSolve);
        stateData.SetMix("Death", "BeingAttacked", mixSolveUnSolve);
    }
 

    void Update()
    {
        if (caterpillarHandler)
        {
            if (caterpillarHandler.defaultMov)
            {
                animMainState.SetAnimation("Moving", true); 
                caterpillarHandler.defaultMov = false;
            }

            if (caterpillarHandler.beingHit)
            {
                animMainState.SetAnimation("BeingAttacked", false);
                // Moving is queued after the one-shot hit animation, so the caterpillar goes back
                // to its loop once BeingAttacked ends.
                animMainState.AddAnimation("Moving", true);

                caterpillarHandler.beingHit = false;
            }
            // Death is checked last, so if several flags are raised in the same frame, Death is
            // the animation set last.
            if (caterpillarHandler.correct)
            {
                animMainState.SetAnimation("Death", false);  
                caterpillarHandler.correct = false;
            }
            
        }

        animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);
    }

}
