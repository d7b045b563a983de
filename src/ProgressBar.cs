using UnityEngine;


public class ProgressBar : MonoBehaviour
{

	public float full_width_;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// progressValue is a fraction: 0.5 with full_width_ 200 gives width 100.
	/// </summary>
	public void SetProgress(float progressValue)
	{
		GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(progressValue * full_width_, GetComponent<tk2dSlicedSprite>().dimensions.y);
	}
}
