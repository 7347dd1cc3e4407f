using UnityEngine;

public class PlaneScaler : MonoBehaviour {

	public float height;
	public float width;

	public float scaleCorrection = 10f;

	// Use this for initialization
	void Start () {
		
		CalculateSize ();

		// Unity's default plane mesh spans 10 units per side, so dividing by 10 makes it fill the
		// camera view exactly.
		transform.localScale = new Vector3(width/10f,0.1f,height/10f);

	}

	private void CalculateSize () {
		height = Camera.main.orthographicSize * 2.0f;
		width = height * ((float)Screen.width / Screen.height);
	}
}
