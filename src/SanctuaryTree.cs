/*
 * Plays startingState once on a Spine skeleton, then queues a looping Moving animation. The
 * transition blends over mixEntity seconds when starting from one of the four named animations.
 * startingState must name an animation in the skeleton data, and the state is stepped and applied
 * every frame.
 */
using UnityEngine;
using Spine;

public class SanctuaryTree : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;
	AnimationState animMainState;
	Skeleton skeleton;
	AnimationStateData stateData;
	public float mixEntity = 0.5f;

	public string startingState = string.Empty;
	
	void Start()
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		stateData = new AnimationStateData(skeletonAnimation.skeleton.Data);
		animMainState = new AnimationState(stateData);
		
		stateData.SetMix("HalfTransparentDefault", "Moving", mixEntity);
		stateData.SetMix("HalfTransparentPink", "Moving", mixEntity);
		stateData.SetMix("Default", "Moving", mixEntity);
		stateData.SetMix("DefaultPink", "Moving", mixEntity);
		stateData.SetMix("Moving", "Fade", mixEntity);

		animMainState.SetAnimation(startingState, false);
		animMainState.AddAnimation("Moving",true);
	}
	
	void Update()
	{	
		animMainState.Update(Time.deltaTime);
		animMainState.Apply(skeleton);
	}
}
