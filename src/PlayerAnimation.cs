using UnityEngine;

/// <summary>
/// Drives the player's Spine skeleton with its own AnimationState, updated and applied by hand
/// every frame. The looping animation (Idle, Walk or Chanting) is remembered so a talk or a hit
/// goes back to it.
/// </summary>
public class PlayerAnimation : MonoBehaviour {
	public float mixEntity = 0.2f;

	SkeletonAnimation skeletonAnimation;
	Spine.AnimationState animMainState;
	Spine.Skeleton skeleton;
	Spine.AnimationStateData stateData;
	Spine.Bone neckBone;
	Spine.Bone armBone;

	PlayerShoot playerShoot;
	GUIDialogHandler guiHandler;

	string loopAnimation = "Idle";
	bool isBeingAttacked;

	#region Getter Setter
	public Spine.AnimationState AnimMainState
	{
		get { return animMainState; }
	}
	#endregion

	// Use this for initialization
	void Start () {
		GameObject gui = GameObject.Find("GuiDialogHandler");
		if(gui)
			guiHandler = gui.GetComponent<GUIDialogHandler>();
		playerShoot = GetComponent<PlayerShoot>();

		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		neckBone = skeleton.FindBone("neck");
		armBone = skeleton.FindBone("arm");

		stateData = new Spine.AnimationStateData(skeleton.Data);
		animMainState = new Spine.AnimationState(stateData);

		stateData.SetMix("Idle", "Walk", mixEntity);
		stateData.SetMix("Walk", "Idle", mixEntity);
		stateData.SetMix("Idle", "Chanting", mixEntity);
		stateData.SetMix("Chanting", "Summon", mixEntity);

		animMainState.SetAnimation(loopAnimation, true);
	}

	// Update is called once per frame
	void Update () {
		// Flags are one-shot requests, cleared once acted on.
		if(isBeingAttacked)
		{
			PlayOnce("Hit");
			isBeingAttacked = false;
		}

		if(guiHandler != null && guiHandler.IrisTalk)
		{
			PlayOnce("Talking");
			guiHandler.IrisTalk = false;
		}

		animMainState.Update(Time.deltaTime);
		animMainState.Apply(skeleton);

		// Atan2 gives the arm angle in degrees, e.g. aiming straight up gives 90.
		if(playerShoot != null && playerShoot.Aim)
			armBone.rotation = Mathf.Atan2(playerShoot.ShootDirection.y, playerShoot.ShootDirection.x) * Mathf.Rad2Deg;
	}

	void PlayOnce(string name)
	{
		animMainState.SetAnimation(name, false);
		animMainState.AddAnimation(loopAnimation, true);
	}

	void PlayLoop(string name)
	{
		loopAnimation = name;
		animMainState.SetAnimation(name, true);
	}

	public void StartAnimateWalkContinous(bool walk)
	{
		PlayLoop(walk ? "Walk" : "Idle");
	}

	public void StartChantAnimation()
	{
		PlayLoop("Chanting");
	}

	public void StartSummonAnimation()
	{
		loopAnimation = "Idle";
		PlayOnce("Summon");
	}

	public void setIsBeingAttacked(bool attacked)
	{
		isBeingAttacked = attacked;
	}

	public void ResetPlayerAnimation()
	{
		PlayLoop("Idle");
	}

	public void moveNeck(float angle)
	{
		neckBone.rotation = angle;
	}

	public void ResetArmRotation()
	{
		armBone.rotation = 0;
	}
}
