/*
 * Runs a scripted boss sequence as a state machine held in anime, which Update polls each frame.
 * In state 1 it waits for the orb trigger. In state 2 it waits for the Level12 dialog to end and
 * releases the chaser. In state 3 it waits until the chaser object no longer exists, then starts
 * the closing dialog. In state 4 it brings in the teleporter and waits for that dialog to end.
 * Value 5 matches no branch, so polling stops there.
 */
using UnityEngine;
using System.Collections;

public class chaserAnimationScript : MonoBehaviour {
	private GameObject guiDialogHandler;
	private bool movePortal=false;
	private int anime = 1;
	private GameObject valeriusEye;

	// Use this for initialization
	void Start () {
		guiDialogHandler = GameObject.Find("GuiDialogHandler");

		valeriusEye = GameObject.Find("valeriusEye");
		if(valeriusEye){
			// FadeTo with time 0 sets the eye's alpha to 0 at once, so it starts hidden.
			iTween.FadeTo(valeriusEye.gameObject,0,0);
		}
	}

	IEnumerator checkIfOrbIsTriggered(){
		GameObject OrbTrigger_chaser = GameObject.Find("OrbTrigger_chaser");
		if(OrbTrigger_chaser.GetComponent<OrbTrigger>().isActive){			
			// The state advances before the 0.2 s wait, so one orb hit starts this only once.
			this.anime = 2;
			yield return new WaitForSeconds(0.2f);
			GameObject EnemyGhost_wall_of_flesh = GameObject.Find("EnemyGhost_wall_of_flesh");
			EnemyGhost_wall_of_flesh.GetComponent<EnemyGhost> ().activateEye = true;
			GameObject TriggerDialog = GameObject.Find("TriggerDialog");
			TriggerDialog.GetComponent<TriggerDialog>().ActivateDialog("data/Level12.xml");
			ChangeBGM();
		}
	}

	private void ChangeBGM()
	{
		GameObject objOrganiser = GameObject.Find("GlobalBgmPlayer");
		if (objOrganiser != null) {
			if (objOrganiser.GetComponent<GlobalBgmPlayer> () != null) {

				// Only one source is faded, and main takes priority; the zero fade time cuts it at
				// once before the second track starts.
				if (objOrganiser.GetComponent<GlobalBgmPlayer>().SourceMain.isPlaying == true) {
					objOrganiser.GetComponent<GlobalBgmPlayer> ().FadeoutSourceMain (0f);
				}else if (objOrganiser.GetComponent<GlobalBgmPlayer>().SourceSecond.isPlaying == true) {
					objOrganiser.GetComponent<GlobalBgmPlayer> ().FadeoutSourceSecond (0f);
				}

				objOrganiser.GetComponent<GlobalBgmPlayer> ().PlayBgmSecond ();
			}
		}
	}

	private void EndBGM()
	{
		GameObject objOrganiser = GameObject.Find("BgmHandler");
		if (objOrganiser != null) {
			if (objOrganiser.GetComponent<BgmHandler> () != null) {
				objOrganiser.GetComponent<BgmHandler> ().playEndOnCue = true;
			}
		}
	}

	void callWallOfFlesh(){
		GameObject EnemyGhost_wall_of_flesh = GameObject.Find("EnemyGhost_wall_of_flesh");
		EnemyGhost_wall_of_flesh.GetComponent<EnemyWallChaser>().isActive = true;	

	}

	void checkedIfDialogEnded(){
		// Both checks are needed, because any other dialog that has ended would otherwise satisfy
		// IsEnded and advance the state.
		if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "data/Level12.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
			GameObject Player = GameObject.Find("Player");
			Player.GetComponent<PlayerProperties>().cinematicMode = false;
			GameObject EnemyGhost_wall_of_flesh = GameObject.Find("EnemyGhost_wall_of_flesh");
			if(EnemyGhost_wall_of_flesh){
				this.anime = 3;
				EnemyGhost_wall_of_flesh.GetComponent<EnemyWallChaser>().isActive = true;	
				EnemyGhost_wall_of_flesh.GetComponent<EnemyWallChaser>().dialogEnded = true;
				if(valeriusEye){
					iTween.FadeTo(valeriusEye.gameObject,0,1);
				}
				EnemyGhost_wall_of_flesh.GetComponent<SoundEnemy>().PlayBossSFX();
			}
		}
	}

	void checkIfChaserIsDestroyed(){
		GameObject EnemyGhost_wall_of_flesh = GameObject.Find("EnemyGhost_wall_of_flesh");
		// Find returns null once the chaser has been destroyed, which signals that this stage is
		// over.
		if(EnemyGhost_wall_of_flesh == null){
			GameObject TriggerDialog_end = GameObject.Find("TriggerDialog_end");
			TriggerDialog_end.GetComponent<TriggerDialog>().ActivateDialog("data/Level12_1.xml");
			this.anime = 4;
			EndBGM();
		}
	}

	void checkedIfLastDialogEnded(){
		if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "data/Level12_1.xml"){
			// movePortal makes the teleporter placement run once, on the first frame this dialog
			// is current, rather than restarting the tween every frame.
			if(!movePortal){
				GameObject LevelTeleporter = GameObject.Find("LevelTeleporter");
				GameObject Player = GameObject.Find("Player");
				// Example: with the player at x 10, y 2, the teleporter appears at (10, 7, 0) and
				// slides over 3 seconds to (15, 2, 0).
				LevelTeleporter.transform.position = new Vector3(Player.transform.position.x,7,0);
				movePortal = true;
				iTween.MoveTo(LevelTeleporter.gameObject,new Vector3(Player.transform.position.x+5,Player.transform.position.y,0),3);
			}
			if(guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
				GameObject Player = GameObject.Find("Player");
				Player.GetComponent<PlayerProperties>().cinematicMode = false;
				// State 5 has no branch in Update, so the sequence ends here.
				this.anime = 5;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(this.anime == 1)
		{
			// A new coroutine starts each frame in state 1; when the orb is not active it finishes
			// without waiting.
			StartCoroutine(checkIfOrbIsTriggered());
		}
		if(this.anime == 2){
			checkedIfDialogEnded();
		}
		if(this.anime == 3){
			checkIfChaserIsDestroyed();
		}
		if(this.anime == 4){
			checkedIfLastDialogEnded();
		}
	}
}
