/*
 * Reacts to colliders tagged Bullet. Every hit plays the audio source and tilts the parent from 15
 * degrees away from the arrow's travel. A poison mushroom also tints itself, sprays a splash and
 * turns the bullet to poison. A stun mushroom turns the bullet to stun and spawns an electric
 * particle that follows the bullet and thins out. MushroomColor is written to the material every
 * frame, so tint changes show there. isMushroomGrow or AnimateMushroom starts an endless ping-pong
 * scale on the parent.
 */
using UnityEngine;

public class PoisonMushroom : MonoBehaviour {

	public bool isMushroomGrow;
	public bool ThisIsPoison;
	public bool ThisIsStun;
	Color MushroomColor;
	
	Vector3 MushroomScale;
	Vector3 MushroomRotate;
	
	GameObject ParentObject;
	Vector3 ArrowDir;
	
	GameObject PoisonFX;
	
	GameObject FreezeFX;
	GameObject FreezeParticle;
	
	public float StunDuration = 5.0f;
	
	private bool ActivateStun;
	private float Deceleration;
	float ParticleEmissionRate = 200.0f;
	
	GameObject player;
	
	Collider BulletObject;
	// Use this for initialization
	void Start ()
	{
		MushroomColor.r = 1.0f;
		MushroomColor.g = 1.0f;
		MushroomColor.b = 1.0f;
		MushroomColor.a = 1.0f;
		
		// The target scale is three times the world scale in x and y, with z fixed at 1.
		MushroomScale = new Vector3(gameObject.transform.lossyScale.x * 3,gameObject.transform.lossyScale.y * 3, 1.0f);
		
		ArrowDir = new Vector3(0.0f, 0.0f, 0.0f);

		// The object needs a parent, because every tween here animates the parent instead of this
		// object.
		ParentObject = gameObject.transform.parent.gameObject;
		
		PoisonFX = Resources.Load("bleedParticle") as GameObject;
		
		
		FreezeFX = Resources.Load("ElectricParticle") as GameObject;
		// Emission falls linearly from 200 to below 1 over about StunDuration seconds; with the
		// default of 5, that is 40 per second.
		Deceleration = ParticleEmissionRate / StunDuration;
		
		player = GameObject.Find("Player");
		
		if(isMushroomGrow)
		{
			iTween.ScaleTo(ParentObject, iTween.Hash("scale", MushroomScale,"time", 5.0f, "easetype", "easeInOutCubic", "looptype", "pingpong"));
		}
	}
	
	/// <summary>
	/// This only adds the stun flag, so a mushroom that is also poison runs both branches on each
	/// hit.
	/// </summary>
	public void TurnMushroomStun()
	{
		ThisIsStun = true;
		
		MushroomColor.r = 0.5f;
		MushroomColor.g = 1.0f;
		MushroomColor.b = 1.0f;
	}
	void Update ()
	{
		gameObject.renderer.material.color = MushroomColor;
		
		if(ThisIsStun)
		{
			
			if(ActivateStun)
			{
				ParticleEmissionRate -= Deceleration * Time.deltaTime;
				FreezeParticle.particleSystem.emissionRate = ParticleEmissionRate;
				
				// The rate is reset for the next hit once the emission has run out.
				if(ParticleEmissionRate < 1)
				{
					ParticleEmissionRate = 200.0f;
					ActivateStun = false;
				}
			}
			
			
			// The particle follows the stored bullet. Once that bullet object is destroyed, the
			// particle is scheduled for destruction StunDuration seconds later.
			if(BulletObject)
			{
				FreezeParticle.transform.position = BulletObject.transform.position;
			}
			else if(FreezeParticle)
			{				
				Destroy(FreezeParticle, StunDuration);
			}
			
		}
			
			
	}
	
	void OnTriggerEnter(Collider BulletObj)
	{
		if(BulletObj.CompareTag("Bullet"))
		{
			BulletObject = BulletObj;
			gameObject.GetComponent<AudioSource>().Play();
			
			if(ThisIsPoison)
			{
				CreatePoisonSplash();
				MushroomColor.r = 0.5f;
				MushroomColor.b = 0.5f;
				
				BulletObj.GetComponent<Bullet>().ChangeToPoison();
				
				ArrowDir = BulletObj.rigidbody.velocity;
				// Positive x travel gives -15 degrees and negative x travel gives +15; a purely
				// vertical arrow keeps the previous MushroomRotate. RotateFrom starts at that tilt
				// and springs back to the current rotation.
				if(ArrowDir.x > 0)
				{
					MushroomRotate = new Vector3(0.0f, 0.0f, -15.0f);
				}
				
				if(ArrowDir.x < 0)
				{
					MushroomRotate = new Vector3(0.0f, 0.0f, 15.0f);
				}
				
				iTween.RotateFrom(ParentObject, iTween.Hash("rotation", MushroomRotate, "time", 1.0f, "easetype", "easeOutElastic"));
			}
			
			if(ThisIsStun)
			{
				FreezeParticle = Instantiate(FreezeFX, BulletObj.transform.position, Quaternion.identity) as GameObject;
				FreezeParticle.GetComponent<AudioSource>().Play();				
				
				ActivateStun = true;			
				
				BulletObj.GetComponent<Bullet>().ChangeToStun();
				
				ArrowDir = BulletObj.rigidbody.velocity;
				if(ArrowDir.x > 0)
				{
					MushroomRotate = new Vector3(0.0f, 0.0f, -15.0f);
				}
				
				if(ArrowDir.x < 0)
				{
					MushroomRotate = new Vector3(0.0f, 0.0f, 15.0f);
				}
				
				iTween.RotateFrom(ParentObject, iTween.Hash("rotation", MushroomRotate, "time", 1.0f, "easetype", "easeOutElastic"));
			}
			
			if(!ThisIsStun && !ThisIsPoison)
			{
				ArrowDir = BulletObj.rigidbody.velocity;
				if(ArrowDir.x > 0)
				{
					MushroomRotate = new Vector3(0.0f, 0.0f, -15.0f);
				}
				
				if(ArrowDir.x < 0)
				{
					MushroomRotate = new Vector3(0.0f, 0.0f, 15.0f);
				}
				
				iTween.RotateFrom(ParentObject, iTween.Hash("rotation", MushroomRotate, "time", 1.0f, "easetype", "easeOutElastic"));
			}
		}
		
	}

	public void AnimateMushroom()
	{
		iTween.ScaleTo(ParentObject, iTween.Hash("scale", MushroomScale,"time", 5.0f, "easetype", "easeInOutCubic", "looptype", "pingpong"));
	}
	
	void CreatePoisonSplash()
	{
		GameObject poison = Instantiate(PoisonFX, gameObject.transform.position, Quaternion.identity) as GameObject;
		Color changecolor = new Color(0.0f, 1.0f, 0.5f, 1.0f);

		poison.GetComponent<ParticleSystem>().startColor = changecolor;
			
		// The splash is pushed away from the player: a mushroom to the left of the player gets
		// -200 on x.
		if((gameObject.transform.position - player.transform.position).x < 0)
		{
			if( poison )
			{
				poison.GetComponent<ParticleSystem>().rigidbody.AddForce(-200, 0, 0);
			}
			
		}
		else
		{
			if( poison )
			{
				poison.GetComponent<ParticleSystem>().rigidbody.AddForce(200, 0, 0);
			}
		}
	}
}
