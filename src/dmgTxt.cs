/*
 * Floating damage number. setEnemy supplies the target and value, and Start shows the value, moves
 * the text 20 units down over 0.8 s and fades it out over one second before destroying it.
 * Meanwhile, Update puts it 5 units above the enemy at z -0.2.
 */
using UnityEngine;

public class dmgTxt : MonoBehaviour {
	private GameObject enemy;
	private int health;
	

	// Use this for initialization
	void Start () {
	
		Vector3 pos = transform.position;
		pos = new Vector3 (0, -20, 0);

		this.gameObject.GetComponent<TextMesh>().text = health.ToString ();
		iTween.MoveBy (this.gameObject, iTween.Hash ("amount", pos, "time", 0.8f, "easetype", iTween.EaseType.easeOutQuint));
		iTween.FadeTo (this.gameObject, iTween.Hash ("alpha", 0, "time", 1.0f, "oncomplete", "destroyItweenAnimation"));
	}

	void destroyItweenAnimation ()
	{
		Destroy (this.gameObject);
	}

	// Update is called once per frame
	void Update () {
		if(enemy){
		Vector3 pos = enemy.transform.position;
		pos.y += 5f;
		pos.z =  -0.2f;
		transform.position = pos;}
	}

	/// <summary>
	/// Start reads health once, so this must be called before Start runs, or the text shows 0.
	/// </summary>
	public void setEnemy(GameObject myEnemy, int myHealth)
	{
		enemy = myEnemy;
		health = myHealth;
	}


}
