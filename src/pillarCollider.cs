/*
 * Opens two pillars by moving each 17 units in -x, with the door sound and a camera shake.
 * movePillarBack moves them back. Opening happens once, guarded by collided: either when
 * toBeTriggered is set and the player enters (2 s move), or wait seconds after an EnemyGhost on
 * this object reaches zero health (4 s move).
 */
using UnityEngine;

public class pillarCollider : MonoBehaviour 
{
	
	public GameObject pillar1;
	public GameObject pillar2;
	public bool isBossFight;
	public bool toBeTriggered;
	GameObject mycamera;

	/// <summary>
	/// Set once the pillars open and never reset here, so opening happens at most once while
	/// movePillarBack can run repeatedly.
	/// </summary>
	bool collided;
	
	GameObject DoorSFXObj;

	float waitTimer;
	bool bmovePillar;

	public float wait = 1;
	// Use this for initialization
	void Start () 
	{
		DoorSFXObj = GameObject.Find ("SoundWorld");
		mycamera = GameObject.Find ("MainCamera");
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (toBeTriggered && other.CompareTag ("Player") && !collided) 
		{
			DoorSFXObj.GetComponent<SoundEnvironment>().PlayDoorOpenSFX();
			
			collided = true;
			if (pillar1)
				iTween.MoveBy (pillar1, new Vector3 (-17, 0, 0), 2);
			
			if (pillar2)
				iTween.MoveBy (pillar2, new Vector3 (-17, 0, 0), 2);
			
			mycamera.GetComponent<SmoothCamera2D>().CameraShake(0.5f, 0.5f, 0, 2, 0, true);
		}		
	}

	void movePillar()
	{
		if (!collided) 
		{
			collided = true;
			if (pillar1)
				iTween.MoveBy (pillar1, new Vector3 (-17, 0, 0), 4);
			
			if (pillar2)
				iTween.MoveBy (pillar2, new Vector3 (-17, 0, 0), 4);
			
			mycamera.GetComponent<SmoothCamera2D>().CameraShake(0.5f, 0.5f, 0, 2, 0, true);
			if(DoorSFXObj){
			DoorSFXObj.GetComponent<SoundEnvironment>().PlayDoorOpenSFX();
			}
		}
	}

	public void movePillarBack(){
		if(DoorSFXObj){
			// The door sound plays even when the pillars were never opened.
			DoorSFXObj.GetComponent<SoundEnvironment>().PlayDoorSFX();
		}
		if (collided){

			if(pillar1){
				// The +17 offset undoes the -17 opening move.
				iTween.MoveBy (pillar1, new Vector3 (17, 0, 0), 4);
			}
			if(pillar2){
				iTween.MoveBy (pillar2, new Vector3 (17, 0, 0), 4);
			}
			mycamera.GetComponent<SmoothCamera2D>().CameraShake(0.5f,0.5f,0,2,0,true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The death check only arms the countdown. With wait 1, the pillars open about one second
		// after health reaches zero.
		if(!collided && this.gameObject.GetComponent<EnemyGhost>() && this.gameObject.GetComponent<EnemyGhost>().health <= 0) 
		{
			bmovePillar = true;
		}
		
		if (bmovePillar) 
		{
			waitTimer += Time.deltaTime;
			
			if (waitTimer >= wait) 
			{
				bmovePillar = false;
				movePillar();
			}
		}
		
	}
}
