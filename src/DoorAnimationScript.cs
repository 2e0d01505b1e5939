using UnityEngine;

/// <summary>
/// Closes the door once when CutScene is set: plays the Close animation and the door close sound.
/// </summary>
public class DoorAnimationScript : MonoBehaviour {

	public SkeletonAnimation skeletonAnimation;
	Spine.AnimationState animMainState;
	Spine.Skeleton skeleton;
	Spine.AnimationStateData stateData;

	GameObject soundWorld;
	bool cutScene;
	bool closed;

	#region Getter Setter
	public bool CutScene
	{
		get { return cutScene; }
		set { cutScene = value; }
	}
	#endregion

	// Use this for initialization
	void Start () {
		soundWorld = GameObject.Find("SoundWorld");

		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
		animMainState = new Spine.AnimationState(stateData);
	}
	
	// Update is called once per frame
	void Update () {
		if(cutScene && !closed)
		{
			closed = true;
			animMainState.SetAnimation("Close", false);
			if(soundWorld)
				soundWorld.GetComponent<SoundEnvironment>().PlayDoorCloseSFX();
		}

		animMainState.Update(Time.deltaTime);
		animMainState.Apply(skeleton);
	}
}
