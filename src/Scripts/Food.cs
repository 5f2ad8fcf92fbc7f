/*
 * Moves one food item and settles its fate. At start it draws a random index that picks both its
 * sprite and its weight value. It drifts left until moveTarget is set, then heads straight for
 * that target. Trigger contacts with tagged colliders decide what happens next: it is vacuumed
 * away, redirected to the garbage, counted as garbage, or eaten, which changes the cat's weight
 * and stage. The GameController on the object named "EjectZone" sets moveTarget and receives the
 * sound and garbage callbacks.
 */
using UnityEngine;

public class Food : MonoBehaviour {
    public GameObject moveTarget = null;
    public Sprite[] foodSprites;
    public float foodSpeed = 1f;

    private GameObject controller;
    private GameObject cat;
    private int currentValue = 1;
    /// <summary>
    /// Entry i is the weight change for foodSprites[i]; the shared index keeps picture and value
    /// paired.
    /// </summary>
    private int[] foodValues = { 1, 1, -2, -1, 1, -1, -1, -1, 1, 2, 2, 2, -1, -2, -1, -2, -2, 2, 3, 4, 2, 3 };

    // Use this for initialization
    void Start()
    {
        cat = GameObject.Find("CatSprite");
        controller = GameObject.Find("EjectZone");

        // The integer Random.Range excludes its upper bound, so rnd falls in 0 to Length-1.
        var rnd = Random.Range(0, foodSprites.Length);
        currentValue = foodValues[rnd];
        GetComponent<UnityEngine.UI.Image>().sprite = foodSprites[rnd];
    }

    // Update is called once per frame
    void Update()
    {
        if (moveTarget == null)
        {
            // With no target, x falls by foodSpeed units per second of scaled time.
            transform.position -= new Vector3(foodSpeed * Time.deltaTime, 0f, 0f);
        }
        else
        {
            // MoveTowards stops exactly at the target instead of overshooting it.
            transform.position = Vector3.MoveTowards(transform.position, moveTarget.transform.position, foodSpeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider col)
	{
        if (col.tag == "Vacuum")
        {
            controller.GetComponent<GameController>().playDonkSnd();
            Debug.Log("Hit vacuum");
            Destroy(this.gameObject);
        }

        if(col.tag == "GarbageZone")
		{
            // Switches to the garbage zone as target and speeds up, so the item is carried into
            // the bin.
            moveTarget = GameObject.Find("GarbageZone");            
            foodSpeed = 4f;
            Debug.Log("Hit garbageZone");
        }

		if (col.tag == "Garbage")
		{
			controller.GetComponent<GameController>().garbageCounter ++;
            controller.GetComponent<GameController>().playGarbageSnd();
			Debug.Log("Hit garbage");
			// The 0.75-second delay keeps the item visible briefly after it lands.
			Destroy(this.gameObject, 0.75f);
		}

        if (col.tag == "Cat")
        {
            cat.GetComponent<Cat>().catFatness += currentValue;

            // Stage bands are below 20, 20–34, 35–49, and 50 or more. For example, 18 lbs plus a
            // value-3 food gives 21, which is stage 2.
            if(cat.GetComponent<Cat>().catFatness < 20)
            {
                cat.GetComponent<Cat>().catState = 1;
            }
            else if(cat.GetComponent<Cat>().catFatness >= 20 && cat.GetComponent<Cat>().catFatness < 35)
            {
                cat.GetComponent<Cat>().catState = 2;
            }
            else if(cat.GetComponent<Cat>().catFatness >= 35 && cat.GetComponent<Cat>().catFatness < 50)
            {
                cat.GetComponent<Cat>().catState = 3;
            }
            else if(cat.GetComponent<Cat>().catFatness >= 50)
            {
                cat.GetComponent<Cat>().catState = 4;
            }
            
            controller.GetComponent<GameController>().playEatingSnd();

            Debug.Log("Hit cat");
            Destroy(this.gameObject, 0.25f);
        }
    }
}
