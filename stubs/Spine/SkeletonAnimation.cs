// A small working stand-in for the Spine runtime's SkeletonAnimation component, written from the
// game's callers: it only holds a skeleton over blank data, ready in Awake. Nothing is drawn.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public Spine.Skeleton skeleton;

	void Awake ()
	{
		skeleton = new Spine.Skeleton(new Spine.SkeletonData());
	}
}
