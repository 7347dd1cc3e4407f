/*
 * Runs the main game scene. A click on the ignore button asks the voice modulator for a random
 * clip and adds pointIncrease points when one starts. A click on the notice button clears the
 * saved current score, stores the run as the high score if it beats it, and loads the win scene.
 * The current score is saved to PlayerPrefs every two seconds so a reload resumes it. Both scores
 * are redrawn every frame.
 */
using UnityEngine;

public class NoticeMeSenpai : MonoBehaviour {

	public BimboVoiceModulator bimboBaka;
	public GUIText currScoreText;
	public GUIText highestScoreText;

	public int sugoiPoints;
	public int pointIncrease;

	public GameObject pointsTextPrefab;
	
	public GameObject noticeButton;
	public GameObject ignoreButton;

	public int highestSugoiPoints;

	public float autoSaveTimer = 2.0f;

	// Use this for initialization
	void Start () {
	
		// Must run before the reads below so both keys exist, starting at 0.
		ScoreManager.createSave();

		highestSugoiPoints = ScoreManager.getHighestSugoi();
		sugoiPoints = ScoreManager.getCurrentSugoi();
	}
	
	// Update is called once per frame
	void Update () {

		autoSaveCurrentSugoi();

		mouseControls();

		drawSugoiPoints();
	}

	public void autoSaveCurrentSugoi ()
	{
		autoSaveTimer -= Time.deltaTime;

		if(autoSaveTimer < 0)
		{
			autoSaveTimer = 2.0f;

			ScoreManager.saveScore(sugoiPoints);
		}
	}

	public void addSugoi ()
	{
		GameObject go = Instantiate(pointsTextPrefab) as GameObject;

		ScoreText pointsText = go.GetComponent<ScoreText>();

		sugoiPoints += pointIncrease;

		if(pointsText != null)
		{
			pointsText.scoreIncrease = pointIncrease;
			pointsText.scoreNumber = sugoiPoints;
		}
	}

	public void drawSugoiPoints ()
	{
		currScoreText.text = "Sugoi Points: " + sugoiPoints;

		highestScoreText.text = "Highest Sugoi: " + highestSugoiPoints;
	}
	
	public void mouseControls ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			checkForButtonPresses(Input.mousePosition);
		}
	}
	
	public void checkForButtonPresses (Vector3 screenPos)
	{
		GameObject go = getRaycastedObject(screenPos);

		if(go != null)
		{
			if(ignoreButtonClicked(go.name))
			{
				print("Please senpai notice me!");

				// This is false when allowSoundFinish is set and a clip is still playing, so
				// points only rise when a clip actually starts.
				if(bimboBaka.playRandomBaka())
				{
					addSugoi();
				}
			}
			else if(noticeButtonClicked(go.name))
			{
				print("YES SENPAI!");

				// The current score is zeroed first because saveHighScore writes nothing unless
				// the run beats the stored best.
				ScoreManager.saveScore(0);
				ScoreManager.saveHighScore(sugoiPoints);

				Application.LoadLevel("win");
			}
		}
	}

	public bool noticeButtonClicked (string name)
	{
		return name == noticeButton.name;
	}

	public bool ignoreButtonClicked (string name)
	{
		return name == ignoreButton.name;
	}

	public static GameObject getRaycastedObject(Vector3 screenPosition)
	{
		
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);

		RaycastHit hit;

		if(Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject;
		}
		
		return null;
	}
}
