/*
 * Shows a dialog box with a speaker name and a line read from an XML file. Lines advance either by
 * a click on the next button or, in cinematic mode, after each line's own duration. Setting
 * Activate loads the file and puts the player's PlayerProperties into cinematic mode; if Cinematic
 * was already set, it also starts the timer coroutine. OnGUI draws from textName, textString and
 * curDialogLength, which LoadDialog, the click handler and StartDialogTimer all rewrite. On some
 * level names it also draws a skip-cinematic hint.
 */
using System.IO;
using UnityEngine;
using System.Collections;

public class GUIDialogHandler : MonoBehaviour {
	public bool BlinkSkipText = false;
	public bool ShowSkipTextForAwhile = true;
	
	public Vector2 boxTopLeftPosition = new Vector2 (10,10);
	public int boxWidth = 100;
	public int boxHeight = 90;
	
	public Vector2 textNameTopLeftPosition = new Vector2 (50,50);
	public int textNameWidth = 100;
	public int textNameHeight = 90;
	
	public Vector2 textTopLeftPosition = new Vector2 (50,50);
	public int textWidth = 100;
	public int textHeight = 90;

	public Vector2 buttonNextTopLeftPosition = new Vector2 (10,10);
	public int buttonNextWidth = 100;
	public int buttonNextHeight = 90;

	public GUISkin guiSkin;
	public bool IrisTalk = false;
	public bool SiriTalk = false;
	
	GameObject GUI_DialogSkinTexture;
	GameObject Gui_DialogSkinTextureObj;
	
	GameObject player;
	
	/// <summary>
	/// Relative to Application.dataPath; the standalone branch of LoadDialog drops its first five
	/// characters.
	/// </summary>
	string dialogPath = "Data/DialogTest.xml";
	string textString = "Hello World\nI've got 2 lines...";
	string textName = "default";
	
	public bool activate = false;

	/// <summary>
	/// The reference resolution all layout fields are written in; ResizeGUI scales them to the real
	/// screen.
	/// </summary>
	int optimalWidth = 1280;
	int optimalHeight = 720;

	int dialogLength = 0;
	int curDialogLength = 0;
	Dialog[] dialogs;

	public float textDuration = 5.0f;

	bool ended = false;

	//flicker string if click
	float redTimer = 0;
	float redTime = 1;
	bool red = false;
	bool click = false;
	bool cinematic = false;

	/// <summary>
	/// Alpha of the skip hint, shared with bFadeUp by BlinkingSkipText and ShowSkipText.
	/// </summary>
	float fadeValue = 0f;
	bool bFadeUp = false;

	float timer;
	bool loadingDialog = false;

	public bool Cinematic
	{
		get { return cinematic; }
		set { cinematic = value; }
	}

	public bool Click
	{
		get { return click; }
		set { click = value; }
	}

	public bool IsEnded
	{
		get { return ended; }
		set { ended = value; }
	}

	public string TextName
	{
		get { return textName; }
	}
	
	public bool Activate
	{
		get { return activate; }
		set {
				activate = value;
				if(activate)
				{
					ended = false;
					// Cinematic must be set before this, because LoadDialog reads the first
					// duration only in cinematic mode and the timer starts only here. player must
					// already have been found by Start.
					LoadDialog();

					if(player.GetComponent<PlayerProperties>() != null)
					{
						player.GetComponent<PlayerProperties>().CinematicMode = true;
						
						if(cinematic == true)
							StartCoroutine("StartDialogTimer");
					}
				}
			}
	}
	
	public string DialogPath
	{
		get { return dialogPath; }
		set { dialogPath = value; }
	}
	
	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");

		//Start GUI for DialogSkinTexture
		GUI_DialogSkinTexture = Resources.Load("GUI_dialog_skin") as GameObject;
		if(Gui_DialogSkinTextureObj == null)
		{
			Gui_DialogSkinTextureObj = Instantiate(GUI_DialogSkinTexture, GUI_DialogSkinTexture.transform.position, Quaternion.identity) as GameObject;
			Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color = new Vector4(1,1,1,1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		//flicker string if click
		redTimer += Time.deltaTime;
		if(redTimer > redTime) 
		{
			if(red == true)
			{
				red = false;
			}
			else
			{
				red = true;
			}
			redTimer = 0;
		}
	}
	
	public int CurDialogLength
	{
		get { return curDialogLength; }
	}

	public int DialogLength
	{
		get { return dialogLength; }
	}
	
	void OnGUI() 
	{
		Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color = new Vector4(0,0,0,0);
		GUI.skin = guiSkin;

		//start showing
		if(activate)
		{
			if(Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color.a == 0)
			{
				Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color = new Vector4(0,0,0,0);
			}

			// The clickable next button is drawn only outside cinematic mode; GUI.Button returns
			// true on the pass where it is clicked.
			if(cinematic == false && GUI.Button(
				ResizeGUI(new Rect (buttonNextTopLeftPosition.x, buttonNextTopLeftPosition.y, buttonNextWidth, buttonNextHeight)), " "))
			{	
				click = true;
				// Advances while a later line exists. With 3 lines, clicks move the index from 0
				// to 1 to 2, and the third click ends the dialog.
				if (curDialogLength < dialogLength - 1) 
				{
					curDialogLength++;
					textString = dialogs[curDialogLength].description;
					textName = dialogs[curDialogLength].name;
					TalkChecker();
				}
				else
				{
					ended = true;
					textString = string.Empty;
					textName = "default";
					
					curDialogLength = 0;
					// Clearing the field directly skips the Activate setter, so nothing is
					// reloaded and the player's cinematic mode is left as it is.
					activate = false;

					Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color = new Vector4(1,1,1,1);
					
				}
			}
			GUI.Box(
				ResizeGUI(new Rect (boxTopLeftPosition.x, boxTopLeftPosition.y, boxWidth, boxHeight)), string.Empty, "box");

			// On these level names the next button rect is drawn again without reading its result,
			// so it shows even in cinematic mode.
			if(Application.loadedLevelName == "Alpha_Level9" || Application.loadedLevelName == "Alpha_Level2" || Application.loadedLevelName == "Alpha_Level5" || 
				Application.loadedLevelName == "Alpha_Level10" || Application.loadedLevelName == "Alpha_Level12")
			{
				if(textName != null)
				{
					GUI.Button(ResizeGUI(new Rect (buttonNextTopLeftPosition.x, buttonNextTopLeftPosition.y, buttonNextWidth, buttonNextHeight)), " ");
				}
			}
			
			if(textString != null)
			{
				GUI.contentColor = Color.white;
				GUI.Label(
				ResizeGUI(new Rect (textTopLeftPosition.x, textTopLeftPosition.y, textWidth, textHeight)),
				textString);
			}
			
			if(textName != null)
			{
				// Each listed speaker name gets its own label colour; any other name is drawn
				// white.
				if(textName == "Iris")
				{
					GUI.contentColor = new Vector4(0.28235295f, 0.81960785f, 0.8f, 1f);
				}
				else if(textName == "Siri")
				{
					GUI.contentColor = new Vector4(0.93333334f, 0.63529414f, 0.6784314f, 1f);
				}
				else if(textName == "Valerius")
				{
					GUI.contentColor = new Vector4(0.7490196f, 0.24313726f, 1f, 1f);
				}
				else if(textName == "Misha")
				{
					GUI.contentColor = new Vector4(1f, 0.84313726f, 0f, 1f);
				}
				else if(textName == "Ayga")
				{
					GUI.contentColor = new Vector4(0.93333334f, 0.8117647f, 0.6313726f, 1f);
				}
				else
				{
					GUI.contentColor = Color.white;
				}

				GUI.Label(
				ResizeGUI(new Rect (textNameTopLeftPosition.x, textNameTopLeftPosition.y, textNameWidth, textNameHeight)),
				textName);
			}
			
			if(Application.loadedLevelName == "Alpha_Level3")
			{
			//NOTE: this part calling Skipping Cinematic Text on the necessary level
			if(BlinkSkipText == true)
				BlinkingSkipText(365f);

			if(ShowSkipTextForAwhile == true)
				ShowSkipText(5f);
			}
		}

		// This sits outside the activate check, so on these levels the hint is drawn even while no
		// dialog is shown.
		if(Application.loadedLevelName == "Alpha_Level8" || Application.loadedLevelName == "Alpha_Level11")
		{
			//NOTE: this part calling Skipping Cinematic Text on the necessary level
			if(BlinkSkipText == true)
				BlinkingSkipText(150f);

			if(ShowSkipTextForAwhile == true)
				ShowSkipText(5f);
		}
	}
	
	public void LoadDialog()
	{
		// Every branch indexes dialogs[0], so the file needs at least one entry, and each branch
		// leaves curDialogLength at 0.
		if(Application.isEditor == true)
		{
			DialogContainer dialogCollection = DialogContainer.Load(Path.Combine( Application.dataPath , dialogPath ));	
			dialogs = dialogCollection.Dialogs;
			dialogLength  = dialogCollection.Dialogs.Length;
			curDialogLength = 0;
			textName = dialogs[curDialogLength].name;
			textString = dialogs[curDialogLength].description;

			if(cinematic == true)
			{
				TalkChecker();
				textDuration = dialogs[curDialogLength].duration;
			}
		}
		else if(Application.isWebPlayer)
		{
			// Asynchronous: the last file's lines stay until the download finishes; the timer waits for it.
			loadingDialog = true;
			StartCoroutine(LoadDialogFromWeb());
		}
		else if(Application.isPlaying)
		{
			string dummy;
			// Drops the first five characters, so the default Data/DialogTest.xml becomes
			// DialogTest.xml under the data folder.
			dummy = dialogPath.Substring(5);
			DialogContainer dialogCollection = DialogContainer.Load(Path.Combine( Application.dataPath , dummy ));	
			dialogs = dialogCollection.Dialogs;
			dialogLength  = dialogCollection.Dialogs.Length;
			curDialogLength = 0;
			textString = dialogs[curDialogLength].description;
			textName = dialogs[curDialogLength].name;
			if(cinematic == true)
			{
				TalkChecker();
				textDuration = dialogs[curDialogLength].duration;
			}
		}
	}
	
	Rect ResizeGUI(Rect _rect)
	{
		// Scales from the 1280x720 layout. On a 1920x1080 screen, a rect at x 640 with width 100
		// lands at x 960 with width 150.
		float widthScale = _rect.width / (float)optimalWidth;
		float FinalWidth = widthScale * Screen.width;
		
		float heightScale = _rect.height / (float)optimalHeight;
		float FinalHeight = heightScale * Screen.height;
		
		float x = _rect.x / (float)optimalWidth * Screen.width;
		float y = _rect.y / (float)optimalHeight * Screen.height;
		
		return new Rect (x, y, FinalWidth, FinalHeight);
	}

	IEnumerator StartDialogTimer()
	{
		while(loadingDialog)
			yield return null;
		// Each pass shows the current line for textDuration, then moves on. With 3 lines it shows
		// 0, 1 and 2 in turn and leaves when the index reaches 3, which the bounds check keeps
		// from being read.
		while(curDialogLength <= dialogLength-1)
		{
			yield return new WaitForSeconds(textDuration);

			curDialogLength ++;
			
			if(curDialogLength < dialogs.Length)
			{
				textString = dialogs[curDialogLength].description;
				textName = dialogs[curDialogLength].name;
				textDuration = dialogs[curDialogLength].duration;
				TalkChecker();
			}
		}
		
		ended = true;
		textString = string.Empty;
		textName = "default";	

		curDialogLength = 0;

		// As with a clicked end, the field is set directly, so the file is not reloaded and
		// PlayerProperties is not touched.
		activate = false;
		Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color = new Vector4(1,1,1,0);
	}

	void TalkChecker()
	{
		// Only sets the talk flags; this class never clears them.
		if(textName == "Iris")
		{
			IrisTalk = true;
		}
		if(textName == "Siri")
		{
			SiriTalk = true;
		}
	}
	
	IEnumerator LoadDialogFromWeb()
	{
		// yield returns once the download finishes, then the text is parsed and the first line is
		// shown as in the other branches.
		WWW www = new WWW(Path.Combine( Application.dataPath , dialogPath ));
		yield return www;
		DialogContainer dialogCollection = DialogContainer.LoadFromText(www.text);	
		dialogs = dialogCollection.Dialogs;
		dialogLength  = dialogCollection.Dialogs.Length;
		curDialogLength = 0;
		textString = dialogs[curDialogLength].description;
		textName = dialogs[curDialogLength].name;

		if(cinematic == true)
		{
			TalkChecker();
			textDuration = dialogs[curDialogLength].duration;
		}
		loadingDialog = false;
	}

	void BlinkingSkipText(float PosX)
	{
		// Moves the alpha by 0.005 per GUI call, turning above 0.95 and below 0.05, so one rise
		// from 0 takes about 190 calls.
		if(!bFadeUp)
		{
			if(fadeValue < 1.0f)
			{
				fadeValue += 0.005f;
				if(fadeValue > 0.95f)
				{
					bFadeUp = true;
				}
			}
		}
		else
		{
			if(fadeValue > 0.0f)
			{
				fadeValue -= 0.005f;
				if(fadeValue < 0.05f)
				{
					bFadeUp = false;
				}
			}
		}

		GUI.contentColor = new Vector4(0.0f, 0.9137255f, 1.0f, fadeValue);

		GUI.Label(
		ResizeGUI(new Rect (textTopLeftPosition.x + PosX, textTopLeftPosition.y + 50, 350.0f, 50.0f)),
		"Press Enter to Skip Cinematic");
	}
	
	void ShowSkipText(float duration)
	{
		// Timer units are 200 calls each. With duration 5, the alpha rises while timer is between
		// 0 and 1, holds at 1 until 6 and falls until 7. Then bFadeUp stops timer, and the alpha
		// stays where it ended.
		if(bFadeUp == false)
		{
			timer += 0.005f;

			if(timer > 0.0f && timer < 1.0f)
			{
				fadeValue += 0.005f;
			}

			if(timer > 1.0f && timer < duration + 1.0f)
			{
				fadeValue = 1f;
			}

			if(timer > duration + 1.0f)
			{
				fadeValue -= 0.005f;
			}

			if(timer > duration + 2.0f)
			{
				bFadeUp = true;
			}
		}
		
		GUI.contentColor = new Vector4(0.0f, 0.9137255f, 1.0f, fadeValue);

		GUI.Label(
			ResizeGUI(new Rect (textTopLeftPosition.x + 195, textTopLeftPosition.y + 50, 350.0f, 50.0f)),
			"Press Enter to Skip Cinematic");
	}

}
