/*
 * Plays a portal's Spine animations from flags on the sibling LevelTeleporter. isMoving starts a
 * looping PortalMoving on one AnimationState, and isCollide plays Collide once on a second state.
 * Each flag is cleared right after use so it acts as a one-shot signal. Both states are stepped
 * and then applied to the same skeleton every frame, the main state first.
 */
using UnityEngine;
using Spine;

public class PortalAnimationScript : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;
	AnimationState animMainState;
	AnimationState animSecState;
	Skeleton skeleton;
	AnimationStateData stateData;
	LevelTeleporter portalHandler;
	public float mixEntity = 0.5f;

	void Start()
	{
		portalHandler = GetComponent<LevelTeleporter>();
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		stateData = new AnimationStateData(skeletonAnimation.skeleton.Data);
		// Both states share this AnimationStateData, so the mix durations set below hold for each
		// of them.
		animMainState = new AnimationState(stateData);
		animSecState = new AnimationState(stateData);
		
		//Only this is necessary to handle transitions
		stateData.SetMix("Collide", "PortalMoving", mixEntity);
		stateData.SetMix("PortalMoving", "Collide", mixEntity);
	}

	void Update()
	{
		if (portalHandler)
		{
			if (portalHandler.isMoving == true)
			{
				animMainState.SetAnimation("PortalMoving", true);
				portalHandler.isMoving = false;
			}
			if (portalHandler.isCollide == true)
			{
				animSecState.SetAnimation("Collide", false);
				portalHandler.isCollide = false;
			}
		}
		
		animMainState.Update(Time.deltaTime);
		animSecState.Update(Time.deltaTime);
		
		animMainState.Apply(skeleton);
		animSecState.Apply(skeleton);
	}
}
