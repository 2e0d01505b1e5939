/*
 * Runs the level-one opening cutscene as a state machine on animeNo, which Update advances mostly
 * by polling GUIDialogHandler for the active dialog XML and whether it has ended. Level1_1 ending
 * starts the background fade and the neck sway. Level1_2 ending starts Siri's capture, the
 * exclamation marks and running, and a timer then moves PlayerFocus. Its arrival calls
 * DragAnimation for the door cutscene. Level1_3 ending brings focus, and Level1_4 triggers
 * chanting, summoning, the tutorial and HUD reveal, and finally leaves cinematic mode. iTween and
 * PlayerFocus call back into this script by method name.
 */
using UnityEngine;

public class Level1_animation : MonoBehaviour {
	
	public bool enableAnimation;
	int oldAnimeNo;
	GameObject guiDialogHandler;
	bool changeBGAnimation;
	float captureTimer;
	/// <summary>
	/// Stage 3 waits until captureTimer passes this many seconds before moving PlayerFocus.
	/// </summary>
	float captureTimeMax = 3f; //change this to increase time
	float doorTimer;
	/// <summary>
	/// Stage 5 counts doorTimer past this many seconds before it accepts the end of Level1_3.
	/// </summary>
	float doorTimeMax = 5f;
	/// <summary>
	/// Direction of the neck sway: true while neckTimer climbs toward 50, false while it falls back
	/// toward 0.
	/// </summary>
	bool plus = true;
	bool isMoveNeck;
	float neckTimer;
	
	GameObject player;
	bool Isrunning;
	public bool enableSummon;
	public bool enableChanting;
	public bool isFading;
	public bool grassFade;
	
	bool offCine;
	/// <summary>
	/// After dialog 4 ends, cineTimer is compared with cameraResetZoom (2 s, restore the original
	/// camera) and cineTime (3 s, leave cinematic mode).
	/// </summary>
	float cineTimer;
	float cineTime = 3f;
	
	GameObject MainCamera;
	float cameraResetZoom = 2f;

	/**
	 * 1 = yawn; 2= wake up and look around;3= siri falling;4 = siri drag to door; 5=door animation; 6 = focus animation; 7 = love anim; 8 = end;
	 */
	int animeNo = 1;
	
	// Use this for initialization
	void Start () {
		// Update reads guiDialogHandler and player without null checks in several branches, so
		// both objects must exist when Start runs.
		MainCamera = GameObject.Find ("MainCamera");
		guiDialogHandler = GameObject.Find ("GuiDialogHandler");
		player = GameObject.Find ("Player");
	}
	
	/// <summary>
	/// Fades level1_bg_1 to transparent over 5 seconds and, on completion, calls
	/// EnableNextAnimation on this object to open dialog 2. Meanwhile it shakes the camera and
	/// raises the public flags isFading and grassFade.
	/// </summary>
	void FadeLeveloneBG(){
		
		//fadeout bg1
		GameObject bg1 = GameObject.Find ("level1_bg_1");
		if(bg1){
			//fade
			iTween.FadeTo(bg1.gameObject, iTween.Hash("alpha", 0.0f, "time", 5.0f, "onCompleteTarget", gameObject , "oncomplete", "EnableNextAnimation"));
			
			if(MainCamera){
				isFading = true;
				grassFade = true;
				MainCamera.GetComponent<SmoothCamera2D>().CameraShake(0.1f,0.1f,0f,4f,0f,true);
			}
			changeBGAnimation = true;
		}else{
			print ("level 1 bg donest not exist");
		}
	}
	
	/// <summary>
	/// Every Dialog-tagged object must carry a TriggerDialog. Each one flagged dialog2 gets
	/// Level1_2.xml, and animeNo is set to 2 again.
	/// </summary>
	void EnableNextAnimation(){
		
			GameObject[] dialogs = GameObject.FindGameObjectsWithTag ("Dialog");
			foreach (GameObject dialog in dialogs) {
				if(dialog.GetComponent<TriggerDialog>().dialog2){
					dialog.GetComponent<TriggerDialog>().ActivateDialog("Data/Level1_2.xml");
					animeNo = 2;
				}
			}
				
	}
	
	/// <summary>
	/// Same search as EnableNextAnimation, but for dialog3 and Level1_3.xml, and it leaves animeNo
	/// unchanged; DragAnimation calls it on entering stage 5.
	/// </summary>
	void EnableFinalAnimation(){
		GameObject[] dialogs = GameObject.FindGameObjectsWithTag ("Dialog");
		foreach (GameObject dialog in dialogs) {
			if(dialog.GetComponent<TriggerDialog>().dialog3){
				dialog.GetComponent<TriggerDialog>().ActivateDialog("Data/Level1_3.xml");
			}
		}
	}
	
	/// <summary>
	/// Same search for dialog4 and Level1_4.xml; stage 6 calls it once and then moves straight to
	/// 7.
	/// </summary>
	void EnableDialogAnimation(){
		GameObject[] dialogs = GameObject.FindGameObjectsWithTag ("Dialog");
		foreach (GameObject dialog in dialogs) {
			if(dialog.GetComponent<TriggerDialog>().dialog4){
				dialog.GetComponent<TriggerDialog>().ActivateDialog("Data/Level1_4.xml");
			}
		}
	}
	
	/// <summary>
	/// Completion callback of the second exclamation mark's fade; it starts the continuous walk
	/// only if stage 2 set Isrunning.
	/// </summary>
	void run(){
		
		if(Isrunning){
			GameObject player = GameObject.Find("Player");
			
			if(player){
				player.GetComponent<PlayerAnimation>().StartAnimateWalkContinous(true);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// The camera trigger fires on every frame while cineTimer is between 2 and 3 seconds. Past
		// 3, cinematic mode ends and animeNo becomes 8, which stops this branch.
		if(offCine && animeNo == 7){
			cineTimer += Time.deltaTime;
			if(cineTimer > cameraResetZoom){
				GameObject thing = GameObject.Find ("CameraTrigger_to_orginal");
				if(thing){
					thing.GetComponent<CameraTrigger>().activateCamera();
				}
			}
			if(cineTimer > cineTime){
				player.GetComponent<PlayerProperties>().CinematicMode = false;
				
				animeNo = 8;
			}
		}
		
		// neckTimer rises at 30 per second until it passes 50, then falls at 40 per second until
		// it drops below 0. That gives a sway of roughly 0 to 50 lasting about 1.7 + 1.25 ≈ 3
		// seconds per cycle.
		if(isMoveNeck){
			GameObject player = GameObject.Find ("Player");
			
			if(plus){
				if(neckTimer > 50){
					plus = false;
				}
				neckTimer += (Time.deltaTime * 30);
			}else{
				
				if(neckTimer < 0){
					plus = true;
				}
				neckTimer += 0 - (Time.deltaTime * 40);
			}
			
			if(player){
				player.GetComponent<PlayerAnimation>().moveNeck(neckTimer);
			}else{
				print ("player not here");
			}
		}
		
		if(enableAnimation){

			//player enter Dialog
			if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level1_0.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded ){
				// Clearing IsEnded makes this run once per ending of Level1_0 instead of every
				// frame.
				guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded = false;
				GameObject CameraTrigger = GameObject.Find ("CameraTrigger_walking");
				if(CameraTrigger){
					CameraTrigger.GetComponent<CameraTrigger>().activateCamera();
				}
				
				if(player.GetComponent<PlayerProperties>() != null){
					GameObject PlayerFocus = GameObject.Find ("PlayerFocus");
					if(PlayerFocus){
						if(PlayerFocus.GetComponent<PlayerFocus>() != null){
							PlayerFocus.GetComponent<PlayerFocus>().Animate = true;
						}
					}
					player.GetComponent<PlayerAnimation>().StartAnimateWalkContinous(true);
				}
			}
			
			//player gotta wake up
			if(animeNo == 1){
				if(guiDialogHandler){
					if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level1_1.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
						
						GameObject snow = GameObject.Find ("snow");
						if(snow){
							Destroy(snow);
						}
						
						FadeLeveloneBG();
						animeNo = 2;
						isMoveNeck = true;
					}
				}
				
			}
			
			//trigger animation 2
			if(animeNo == 2){
				if(guiDialogHandler){
					if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level1_2.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
						//play animations
						GameObject siriObject = GameObject.Find("Siri");
						if(siriObject){
							siriObject.GetComponent<SiriAnimationScript>().CaptureAnimation = true;
						
							animeNo = 3;
							
							//EXCLAM MARK (1)
							
							GameObject exclamMark = GameObject.Find ("Exclam_Mark");
							if(exclamMark)
							{
								// Each mark pops to full alpha, gets a 90-degree punch spin over
								// 0.5 s, then fades out after a 0.5 s delay. Only the second
								// mark's fade calls run.
								iTween.FadeTo(exclamMark.gameObject, 1.0f, 0.05f);
								iTween.PunchRotation(exclamMark.gameObject, new Vector3(0,0,90f), 0.5f);
								iTween.FadeTo(exclamMark.gameObject, iTween.Hash("alpha", 0.0f, 
													"time", 0.2f,
													"delay", 0.5f));
							}
						
							//EXCLAM MARK (2)
						
							GameObject exclamMark2 = GameObject.Find ("Exclam_Mark2");
							if(exclamMark2)
							{
								iTween.FadeTo(exclamMark2.gameObject, 1.0f, 0.05f);
								iTween.PunchRotation(exclamMark2.gameObject, new Vector3(0,0,90f), 0.5f);
								iTween.FadeTo(exclamMark2.gameObject, iTween.Hash("alpha", 0.0f, 
													"time", 0.2f,
													"delay", 0.5f,
													"onCompleteTarget", gameObject, "onComplete", "run"));
							}
						//char running
							Isrunning = true;
							// Stopping the sway also pins the neck at 10.
							isMoveNeck = false;
							neckTimer = 10;
							GameObject player = GameObject.Find("Player");
							if(player){
								player.GetComponent<PlayerAnimation>().moveNeck(neckTimer);
							}
						}else{
							print ("siri obj not found");
						}
					}
				}
			}
			
			// Stage 5 needs doorTimer past 5 seconds and Level1_3 ended before moving to 6; the
			// timer keeps counting while it waits.
			if(animeNo == 5){
				if(guiDialogHandler){
					doorTimer += Time.deltaTime;
					if(doorTimer > doorTimeMax){
						
						if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level1_3.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
							
							animeNo = 6;
							
							GameObject PlayerFocus = GameObject.Find ("PlayerFocus");
							if(PlayerFocus){
								PlayerFocus.GetComponent<PlayerFocus>().Animate = true;
							}
						}
					}
				}
			}
			
			
			
			// Stage 6 lasts a single frame and only opens dialog 4.
			if(animeNo == 6){
				EnableDialogAnimation();
				animeNo = 7;
			}
			
			if(animeNo == 7){
				if(guiDialogHandler){
					
					
					if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level1_4.xml"){
					
						// When DialogLength minus CurDialogLength equals 1, the chant starts, and
						// enableChanting keeps it to a single start.
						int DialogCount = guiDialogHandler.GetComponent<GUIDialogHandler>().DialogLength - guiDialogHandler.GetComponent<GUIDialogHandler>().CurDialogLength;
						if(DialogCount == 1){
							if(enableChanting == false){
								enableChanting = true;
								player.GetComponent<PlayerAnimation>().StartChantAnimation();
							}
						}
					
						// After dialog 4 ends, this block runs on every frame while animeNo stays
						// 7. Only the summon is guarded; the fades, chapter display, health bar
						// and BGM calls repeat until the cineTimer branch moves to stage 8.
						if(guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
							
							if(enableSummon == false){
								enableSummon = true;
								player.GetComponent<PlayerAnimation>().StartSummonAnimation();
							}
							
							GameObject PlayerFocus = GameObject.Find ("PlayerFocus");
							if(PlayerFocus){
								PlayerFocus.GetComponent<PlayerFocus>().Animate = false;
							}
							
							GameObject block = GameObject.Find ("blockPlayer");
							
							if(block){
								Destroy(block);
							}
							
							GameObject Tutorial1 = GameObject.Find ("Tut_1");
							if(Tutorial1!= null)
							{
								iTween.FadeTo(Tutorial1.gameObject, 1.0f, 2.0f);
							}
							
							GameObject Tutorial2 = GameObject.Find ("Tutorial2");
							if(Tutorial2!= null)
							{
								iTween.FadeTo(Tutorial2.gameObject, 1.0f, 2.0f);
							}
							
							GameObject thing = GameObject.Find ("ChapterDisplay");
							if(thing){
								thing.GetComponent<ProgressDisplay>().DisplayChapter();
							}
							
							GameObject healthBar = GameObject.Find ("HealthBar");
							if(healthBar){
								healthBar.GetComponent<HealthBar>().ShowHealthBar();
							}
							
							if(player.GetComponent<PlayerProperties>() != null){
								offCine = true;
							}
							
							GameObject GlobalBgmPlayer = GameObject.Find ("GlobalBgmPlayer");
							if (GlobalBgmPlayer != null && GlobalBgmPlayer.GetComponent<GlobalBgmPlayer>() != null)
							{
								GlobalBgmPlayer.GetComponent<GlobalBgmPlayer>().PlayBgmSecondDelayed();
							}

						}
						
					}
					
				}
			}
			
			// This check comes after stage 2, so the frame that sets animeNo to 3 already adds to
			// captureTimer.
			if(animeNo == 3){
				//timer
				captureTimer += Time.deltaTime;
				//increase this value to make capturing animation slower
				if(captureTimer > captureTimeMax){
					
					GameObject PlayerFocus = GameObject.Find ("PlayerFocus");
					if(PlayerFocus){
						PlayerFocus.GetComponent<PlayerFocus>().Animate = false;
						// PlayerFocus glides to a fixed point over 5 seconds and calls
						// DragAnimation on arrival. If PlayerFocus is missing, the timer resets
						// and stage 3 keeps waiting.
						PlayerFocus.GetComponent<PlayerFocus>().MoveByCode(new Vector3(-103f , 9.34f ,0f), 5f,this.gameObject,"DragAnimation");
						animeNo = 4;
					}
					captureTimer = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// PlayerFocus invokes this by name when MoveByCode finishes. It enters stage 5 by starting the
	/// door cutscene and dialog 3; without a door object the sequence stays at stage 4.
	/// </summary>
	public void DragAnimation(){
		GameObject doorObj = GameObject.Find ("door");
		if(doorObj){
			doorObj.GetComponent<DoorAnimationScript>().CutScene = true;
			EnableFinalAnimation();
			animeNo = 5;
		}else{
			print ("door not found");
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Only while still in stage 1 does the player entering this trigger start Siri's holding
		// animation.
		if(other.CompareTag("Player")){
			if(animeNo == 1){
				GameObject siriObject = GameObject.Find ("Siri");
				if(siriObject){
			 		siriObject.GetComponent<SiriAnimationScript>().HoldingAnimation = true;
				}else{
					print ("siri obj not found");
				}
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
	}
}
