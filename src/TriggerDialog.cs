/*
 * When the player first enters, the PlayerFocus object's position is reset if it exists, and
 * dialogPath is passed to the GuiDialogHandler object. This happens only if the handler is not
 * already active, and it sets the handler's Cinematic flag from this trigger before setting
 * Activate. A trigger marked lastDialog checks the handler every frame and turns off the player's
 * CinematicMode once the handler reports IsEnded.
 */
using UnityEngine;

public class TriggerDialog : MonoBehaviour
{
	public string dialogPath = string.Empty;
	public bool dialog1;
	public bool dialog2;
	public bool dialog3;
	public bool dialog4;
	public bool lastDialog;
	public bool cinematic;

	/// <summary>
	/// Latches on the first player entry, so later entries do nothing; isActivated exposes it
	/// read-only.
	/// </summary>
	bool activate;
	bool activeLastDialog;
	GameObject playerFocus;
	
	void Start ()
	{
		playerFocus = GameObject.Find ("PlayerFocus");
	}
	
	public bool isActivated
	{
		get{ return activate; }
	}
	
	void Update ()
	{
		// Runs every frame whether or not this trigger has fired. It assumes both the
		// GuiDialogHandler and Player objects exist.
		if (lastDialog)
		{
			GameObject GUIDialogHandler = GameObject.Find ("GuiDialogHandler");

			if (GUIDialogHandler.GetComponent<GUIDialogHandler>().IsEnded)
			{
				GameObject player = GameObject.Find ("Player");
				player.GetComponent<PlayerProperties>().CinematicMode = false;
			}
		}
	}
	
	public void ActivateDialog (string path)
	{
		GameObject GUIDialogHandler = GameObject.Find ("GuiDialogHandler");

		// Only runs if the handler exists and is not active
		if (GUIDialogHandler != null && !GUIDialogHandler.GetComponent<GUIDialogHandler>().Activate)
		{
			GUIDialogHandler.GetComponent<GUIDialogHandler>().DialogPath = path;
			activeLastDialog = true;

			if (cinematic)
			{
				GUIDialogHandler.GetComponent<GUIDialogHandler>().Cinematic = true;
			}
			else
			{
				GUIDialogHandler.GetComponent<GUIDialogHandler>().Cinematic = false;
			}

			GUIDialogHandler.GetComponent<GUIDialogHandler>().Activate = true;

		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player"))
		{
			if (!activate)
			{
				activate = true;
				
				if (playerFocus != null)
				{
					if (playerFocus.GetComponent<PlayerFocus>() != null)
						playerFocus.GetComponent<PlayerFocus>().ResetPosition();
				}

				ActivateDialog (dialogPath);
			}
		}
	}
}
