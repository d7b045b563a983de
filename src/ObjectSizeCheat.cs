using UnityEngine;

/// <summary>
/// Holds an inspector-set width, height and alignment, with no behaviour.
/// </summary>
public class ObjectSizeCheat : MonoBehaviour
{
    public float width;
    public float height;
    public string align = "center";

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
