using UnityEngine;

public class PlaneScaler : MonoBehaviour {

	public float height;
	public float width;

	public float scaleCorrection = 10f;

	// Use this for initialization
	void Start () {
		
		CalculateSize ();

		// Unity's default plane mesh spans scaleCorrection units per side, so this fills the view.
		transform.localScale = new Vector3(width/scaleCorrection,0.1f,height/scaleCorrection);

	}

	private void CalculateSize () {
		height = Camera.main.orthographicSize * 2.0f;
		width = height * ((float)Screen.width / Screen.height);
	}
}
