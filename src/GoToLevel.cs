using UnityEngine;

public class GoToLevel : MonoBehaviour {
	
	public string levelToGo = string.Empty;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.anyKeyDown)
		{
			// Any key press loads levelToGo at once, without a fade.
			Application.LoadLevel(levelToGo);
		}
	}
}
