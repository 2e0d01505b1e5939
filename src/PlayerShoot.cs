/*
 * Handles the player's press-hold-release shot, aimed at the mouse. While Fire1 is held,
 * chargeTimer grows toward fullChargeDuration. Releasing before that drops a weak BulletDrop,
 * lobbed sideways with a force that grew during the hold. Releasing after it fires a normal arrow,
 * or, with upgradeShot, either a power arrow once the longer power charge has finished or a normal
 * arrow plus two scattered ones. ShootRelease then blocks new presses for shootDelay seconds. The
 * power-charge state is copied into the child WeaponFullChargeTrigger's fullCharge, and shot
 * counts go to analytics and to the Global object.
 */
using UnityEngine;
using System.Collections;

public class PlayerShoot : MonoBehaviour
{
	//public
	public Vector3 shootPositionOffset = Vector3.zero;
    public Vector3 powerArrowTranslate = Vector3.zero;
    public float bulletoffset = 1.0f;
	public float fullChargeDuration = 1.0f;			// The time of charging for normal shot
    public float powerChargeDuration = 1.0f;        // The time of charging for powerful shot
    public float arrowLifeTime = 1.0f;
	public float arrowSpeed = 50.0f;
	public float failArrowForceRate = 0.5f;			// Increment of upward force for missile shot
	public float shootDelay = 1.0f;
    public float upgradeOffsetSpeed;
    public bool upgradeShot;
	
	private Vector3 mousePos = Vector3.zero;
	
	//private
	private GameObject newBullet;
	
    private GameObject bullet;
    private GameObject powerBullet;

	private GameObject BulletDrop;
	private Vector3 shootDirection;
	private Vector3 shootPosition;
	private bool aim = false;
	private bool fullcharged = false;
	private bool release = false;
    private bool powerShot = false;
	private float chargeTimer = 0.0f;				
	private float failArrowForce = 1.0f;			// Increment of upward force for missile shot
    private float upgradePosX;
    private Vector3 upgradePosition = Vector3.zero;
    private float upgradeSpeed;
	private GameObject pauseMenu;
    private int shootCount = 0;
    private WeaponFullChargeTrigger powerShotChecker;

	private PlayerProperties playerProperties;
	private PlayerAnimation playerAnimation;
    private PlayerController playerController;
	
	
	#region Getter Setter
	public bool FullCharged {
		get {
			return fullcharged;
		}
	}
	
	public Vector3 ShootDirection {
		get {
			return shootDirection;
		}
	}
	
	public Vector3 MousePos {
		get {
			return mousePos;
		}
	}
	
	public bool Aim {
		get {
			return aim;
		}
		set {
			aim = value;
		}
	}
	
	public bool Release {
		get {
			return release;
		}
		set {
			release = value;
		}
	}
	#endregion
	
	// Use this for initialization
	void Start ()
	{
        bullet = Resources.Load("Bullet") as GameObject;
        powerBullet = Resources.Load("PowerBullet") as GameObject;
        BulletDrop = Resources.Load("BulletDrop") as GameObject;
        powerShotChecker = this.gameObject.GetComponentInChildren<WeaponFullChargeTrigger>();


		playerProperties = this.GetComponent<PlayerProperties>();
        playerController = this.GetComponent<PlayerController>();
		playerAnimation = this.GetComponent<PlayerAnimation>();
		
        pauseMenu = GameObject.Find("PauseMenu");
	}
	
	void Update()
	{
		// Both checks skip the whole aiming step and leave the charge state as it was;
		// CinematicMode clears it.
		if(!playerProperties.CinematicMode)
		{
            if (!playerController.RestrictMovement)
                UpdateShoot();
		}
			
	}		
	
	void UpdateShoot()
	{
		mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The point is flattened onto the z=0 plane, so aiming stays two-dimensional.
		mousePos.z = 0;
		
		shootPosition = transform.position;
        // Only the y component of shootPositionOffset is applied.
        shootPosition = new Vector3(shootPosition.x, shootPosition.y + shootPositionOffset.y, shootPosition.z);
		
		shootDirection = mousePos - shootPosition;
		shootDirection.z = 0;
		shootDirection.Normalize();
		
		// The spawn point sits bulletoffset along the aim. With the player at (0,0), offset y 1
		// and the mouse at (3,5), the direction is (0.6,0.8), and with bulletoffset 1 the spawn is
		// at (0.6,1.8).
		shootPosition = shootPosition + shootDirection*bulletoffset;
		
		Ray ray = new Ray(shootPosition, shootDirection);
        Debug.DrawRay(ray.origin, ray.direction);
		
		// A press starts aiming only outside the ShootRelease lockout, and only when a PauseMenu
		// object exists whose PauseMenu component is not paused; without that object, presses
		// never start a charge.
		if(Input.GetButtonDown("Fire1") && release == false && pauseMenu != null && 
			pauseMenu.GetComponent<PauseMenu>() != null && pauseMenu.GetComponent<PauseMenu>().PauseGame == false)
		{
			if(aim == false)
				aim = true;
		}
		
		if(Input.GetButtonUp("Fire1") && aim == true)
		{
			if(fullcharged == true)
			{
				// This starts the shootDelay lockout; the bullet itself is spawned below in the
				// same frame.
				StartCoroutine(ShootRelease());
                powerShotChecker.fullCharge = false;

                // The position event, the count and the sound happen on every charged release,
                // before the prefab checks below.
                GA.API.Design.NewEvent("Player Shoot Position", transform.position);
                this.shootCount++;

                this.GetComponent<SoundPlayer>().PlaySFXShoots();
                if (powerShot == true)
                {
                    // newBullet is cleared after every release, so each release spawns at most one
                    // main arrow.
                    if (newBullet == null && powerBullet != null)
                    {
                        newBullet = Instantiate(powerBullet, shootPosition, Quaternion.identity) as GameObject;
                        newBullet.transform.position = shootPosition;
                        newBullet.transform.position = new Vector3(newBullet.transform.position.x, newBullet.transform.position.y, newBullet.transform.position.z - 0.5f);
					
                        // This turns the arrow to face its flight direction; the (0.6,0.8) example
                        // gives about 53.1 degrees.
                        float angle = Mathf.Atan2(shootDirection.y, shootDirection.x) * Mathf.Rad2Deg;
                        newBullet.transform.eulerAngles = new Vector3(0, 0, angle);
                        newBullet.GetComponent<Bullet>().arrowType = Bullet.ArrowType.NORMAL_STRONG;
                        newBullet.GetComponent<Bullet>().SetDie(arrowLifeTime);
                        newBullet.rigidbody.velocity = shootDirection * arrowSpeed;
                    }
                }
                else
                {
                    if (newBullet == null)
                    {
                        newBullet = Instantiate(bullet, shootPosition, Quaternion.identity) as GameObject;
                        newBullet.transform.position = shootPosition;
                        newBullet.transform.position = new Vector3(newBullet.transform.position.x, newBullet.transform.position.y, newBullet.transform.position.z - 0.5f);

                        float angle = Mathf.Atan2(shootDirection.y, shootDirection.x) * Mathf.Rad2Deg;
                        newBullet.transform.eulerAngles = new Vector3(0, 0, angle);
                        newBullet.GetComponent<Bullet>().arrowType = Bullet.ArrowType.NORMAL;
                        newBullet.GetComponent<Bullet>().SetDie(arrowLifeTime);
                        newBullet.rigidbody.velocity = shootDirection * arrowSpeed;

                        // Two extra arrows share the same angle. Each is shifted by a random x
                        // within plus or minus powerArrowTranslate.x, one up and one down by
                        // powerArrowTranslate.y. Each also gets a random speed within arrowSpeed
                        // plus or minus upgradeOffsetSpeed, for example 45 to 55 when those are 50
                        // and 5.
                        if (this.upgradeShot == true)
                        {
                            GameObject upgradeArrow1 = null;
                            GameObject upgradeArrow2 = null;

                            upgradeArrow1 = Instantiate(bullet, shootPosition, Quaternion.identity) as GameObject;
                            upgradeArrow2 = Instantiate(bullet, shootPosition, Quaternion.identity) as GameObject;

                            upgradeArrow1.transform.eulerAngles = new Vector3(0, 0, angle);
                            upgradeArrow1.GetComponent<Bullet>().arrowType = Bullet.ArrowType.NORMAL;

                            upgradeArrow2.transform.eulerAngles = new Vector3(0, 0, angle);
                            upgradeArrow2.GetComponent<Bullet>().arrowType = Bullet.ArrowType.NORMAL;
						
						
                            upgradePosX = Random.Range(-powerArrowTranslate.x, powerArrowTranslate.x);
                            upgradePosition = new Vector3(upgradePosX, powerArrowTranslate.y, powerArrowTranslate.z);
                            upgradeArrow1.transform.Translate(upgradePosition, Space.World);

                            upgradePosX = Random.Range(-powerArrowTranslate.x, powerArrowTranslate.x);
                            upgradePosition = new Vector3(upgradePosX, -powerArrowTranslate.y, powerArrowTranslate.z);
                            upgradeArrow2.transform.Translate(upgradePosition, Space.World);

                            upgradeArrow1.GetComponent<Bullet>().SetDie(arrowLifeTime);
                            upgradeArrow2.GetComponent<Bullet>().SetDie(arrowLifeTime);

                            upgradeSpeed = Random.Range(arrowSpeed - upgradeOffsetSpeed, arrowSpeed + upgradeOffsetSpeed);
                            upgradeArrow1.rigidbody.velocity = shootDirection * upgradeSpeed;

                            upgradeSpeed = Random.Range(arrowSpeed - upgradeOffsetSpeed, arrowSpeed + upgradeOffsetSpeed);
                            upgradeArrow2.rigidbody.velocity = shootDirection * upgradeSpeed;
						

                        }
                    }
                }


			}
			else 
			{
                this.GetComponent<SoundPlayer>().PlaySFXWeakShot();
                // Weak shot: the drop is pushed along x by failArrowForce toward the side being
                // aimed at, with a fixed upward force of 10. Releasing after 0.6 s at a rate of
                // 0.5 gives a force of 1.3.
                GameObject baby = Instantiate(BulletDrop, shootPosition, Quaternion.identity) as GameObject;
				
				if(shootDirection.x > 0)
					baby.rigidbody.AddForce(Vector3.right.x * failArrowForce, 10, 0);
				else
					baby.rigidbody.AddForce(Vector3.left.x * failArrowForce, 10, 0);
				
				failArrowForce = 1.0f;
				
				// The weak shot also resets the arm pose through PlayerAnimation.
				if(playerAnimation != null)
					playerAnimation.GetComponent<PlayerAnimation>().ResetArmRotation();
			}
			
			// Every release, charged or not, clears the charge so the next press starts from zero.
			newBullet = null;
			aim = false;
			fullcharged = false;
            this.powerShot = false;
            powerShotChecker.fullCharge = false;
			chargeTimer = 0;
		}
		
		// The weak-shot force grows only while the normal charge is still incomplete.
		if(aim == true)
		{
            // Normal Bullet Charge
			if(chargeTimer < fullChargeDuration)
			{
				chargeTimer += Time.deltaTime;
				
				if(fullcharged == false)
					failArrowForce += failArrowForceRate*Time.deltaTime;
			}
			else
			{
				if(fullcharged == false)
				{
					fullcharged = true;
                    // Back to 1 once fully charged, so the next weak shot builds up from the same base.
                    this.failArrowForce = 1.0f;
				}
			}

            // PowerShot Bullet Charge
            if (this.upgradeShot == true)
            {
                // Both blocks add to the same chargeTimer, each only while the timer is below its
                // own duration, so with upgradeShot the timer can gain two steps in one frame.
                // Reaching powerChargeDuration raises powerShot and lights the child trigger.
                if (chargeTimer < powerChargeDuration)
                {
                    chargeTimer += Time.deltaTime;
                }
                else
                {
                    if (powerShot == false)
                    {
                        powerShotChecker.fullCharge = true;
                        this.powerShot = true;
                    }
                }
            }

		}
		
	}

    /// <summary>
    /// On each entry into a collider named LevelTeleporter, this reports the running shot count and
    /// adds it to Global's TotalPlayerShoot.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "LevelTeleporter")
        {
            GA.API.Design.NewEvent("Player shoot count", (float)this.shootCount);
            GameObject global = GameObject.Find("Global");
            if (global != null)
            {
                global.GetComponent<Global>().TotalPlayerShoot += this.shootCount;
            }
        }
    }

	/// <summary>
	/// While release is true, presses are ignored. After shootDelay, aiming resumes at once if
	/// Fire1 is still held, which starts a new charge without a fresh press.
	/// </summary>
	IEnumerator ShootRelease()
	{
		release = true;
		yield return new WaitForSeconds(shootDelay);
		
		release = false;
		aim = false;
		
		if(Input.GetButton("Fire1"))
			aim = true;
	}

    #region Output
    /// <summary>
    /// Clears aiming, the lockout flag and both charges, including the child trigger's fullCharge,
    /// so no charge carries over.
    /// </summary>
    public void CinematicMode()
    {
        this.aim = false;
        this.release = false;
        this.fullcharged = false;
        this.powerShotChecker.fullCharge = false;
        this.powerShot = false;
        this.chargeTimer = 0;
    }
    #endregion
}
