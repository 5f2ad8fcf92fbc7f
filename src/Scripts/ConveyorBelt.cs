using UnityEngine;

public class ConveyorBelt : MonoBehaviour {
	public Vector2 Scroll = new Vector2(0.5f, 0.0f);

    private Vector2 Offset = new Vector2(0.0f, 0.0f);
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Scaled by deltaTime, so the texture moves Scroll units per second and stops when
        // timeScale is 0.
        Offset -= (Scroll * Time.deltaTime);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", Offset);
	}
}
