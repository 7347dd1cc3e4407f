/*
 * Shows the saved high score and reloads the game scene when a left click hits anything with a
 * collider.
 */
using UnityEngine;

public class DisplayScore : MonoBehaviour {

	public GUIText scoreText;

	// Use this for initialization
	void Start () {

		if(Screen.height > 720)
		{
			scoreText.fontSize = 38;
		}

		displayHighScore();

	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetMouseButtonDown(0))
		{
			GameObject go = NoticeMeSenpai.getRaycastedObject(Input.mousePosition);
			
			// Any object the ray hits triggers the reload, not only a particular button.
			if(go != null)
			{
				Application.LoadLevel("game");
			}
		}
	}

	void displayHighScore ()
	{
		scoreText.text = "Score\n" + ScoreManager.getHighestSugoi();
	}
}
