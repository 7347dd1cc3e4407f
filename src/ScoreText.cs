/*
 * Floating label showing the points gained, the new total and a caption. It rises at scrollSpeed
 * units per second and destroys itself once above y = 1.
 */
using UnityEngine;

public class ScoreText : MonoBehaviour {

	public int scoreNumber;
	public int scoreIncrease;
	public float scrollSpeed = 0.005f;
	public GUIText textBox;

	// Use this for initialization
	void Start () {

		if(Screen.height > 720)
		{
			textBox.fontSize = 38;
		}

		string theText = string.Empty;

		theText += "+" + scoreIncrease + "\n";
		theText += scoreNumber + "\n";
		theText += "BAKA!";

		textBox.text = theText;
	}
	
	// Update is called once per frame
	void Update () {

		MoveText();

		if(gameObject.transform.position.y > 1.0f)
		{
			gameObject.SetActive(false);
			Destroy(gameObject);
		}
	}

	void MoveText ()
	{
		// At the default 0.005 it climbs one unit in 200 seconds.
		gameObject.transform.Translate(0,scrollSpeed * Time.deltaTime,0);
	}
}
