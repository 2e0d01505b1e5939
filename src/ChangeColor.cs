/*
 * Fades the colour of the object named Plane in two stages: Update lowers the red channel from 1
 * to 0, then the blue channel, each at speed per second, and logs every step.
 */
using UnityEngine;

public class ChangeColor : MonoBehaviour {
	GameObject WhitePlane;
	Color RedValue;
	float BlueValue;
	float GreenValue;
	float speed;
	float RedDecrease;
	float BlueDecrease;
	
	bool ChangeBlue;
	
	// Use this for initialization
	void Start () {
		WhitePlane = GameObject.Find("Plane");
		RedValue = WhitePlane.renderer.material.color;
		speed = 0.5f;
		RedDecrease = 1f;
		BlueDecrease = 1f;
		ChangeBlue = false;
	}
	
	//: Reference: http://forum.unity3d.com/threads/change-interior-color-of-gameobject.55584/#post-374103
	// Update is called once per frame
	void Update () {
		ChangeRedValue();
		ChangeBlueValue();
		
		
	}
	
	void ChangeRedValue()
	{
		if(RedDecrease > 0)
		{	RedDecrease -= Time.deltaTime * speed;
			RedValue.r = RedDecrease; 
			WhitePlane.renderer.material.color = RedValue;
			print (RedDecrease);
			
		}
		else
		{ 	ChangeBlue = true;
		}
	}
	
	void ChangeBlueValue()
	{
		// ChangeRedValue runs first each frame and sets ChangeBlue again once red is spent, so the
		// else here does not stop the blue fade. With speed 0.5, each stage takes about 2 seconds.
		if(BlueDecrease > 0 && ChangeBlue)
		{	BlueDecrease -= Time.deltaTime * speed;
			RedValue.b = BlueDecrease;
			WhitePlane.renderer.material.color = RedValue; 
			print (BlueDecrease);
		}
		else
		{	ChangeBlue = false;
		}
	}

}
