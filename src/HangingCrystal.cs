/*
 * Swings the parent's rotation back and forth towards z 20 degrees. DropShard spins this object,
 * moves the parent to local (10, -25, 0) over two seconds, and destroys only this object when that
 * time is up.
 */
using UnityEngine;

public class HangingCrystal : MonoBehaviour 
{

	GameObject ParentObj;
	bool RotateShard;
	
	void Start () 
	{
		ParentObj = transform.parent.gameObject;

		Vector3 rotateAmount = new Vector3(0, 0, 20);
		iTween.RotateTo(ParentObj, iTween.Hash("rotation", rotateAmount, "time", 1.0f, "easetype", "easeInOutQuad",
										 "looptype", "pingPong"));
	}

	void Update () 
	{
		if(RotateShard == true)
		{
			transform.Rotate (Vector3.forward, 600f * Time.deltaTime);
		}
	}

	public void DropShard()
	{
		RotateShard = true;
		Vector3 dropPos = new Vector3(10, -25, 0);
		iTween.MoveTo(ParentObj, iTween.Hash("position", dropPos, "islocal", true, "time", 2.0f, "easetype", "linear"));
		Destroy(gameObject, 2f);
	}
}
