using UnityEngine;

/// <summary>
/// Has no behaviour of its own; it only holds references set in the scene.
/// </summary>
public class FoodSpawner : MonoBehaviour {
	public GameObject[] foodItems;
	public GameObject catObject;
	public GameObject conveyorBelt;

	// Use this for initialization
	void Start () {
	}	

	// Update is called once per frame
	void Update () {

	}
}
