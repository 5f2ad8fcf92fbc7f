/*
 * Runs one round of play. It spawns food at the screen's right edge on an interval that shrinks
 * with each spawn, and counts down a 160-second clock. Food held in the ejector zone goes to the
 * vacuum or the cat when the matching button is pressed. Time.timeScale is shared by pause and the
 * speed toggle, and lastTimeScale carries the chosen speed across a pause. Each frame, Update ends
 * the game when garbage reaches six, the clock runs out, or the cat's weight drops to zero or
 * below.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
    public Button eject;
    public Button feed;
    public GameObject[] foodItems;
    public GameObject vacuumObject;
    public GameObject catObject;
    public GameObject conveyorBelt;
    public GameObject garbageZone;
    public Sprite[] gameOverScreens;
    public GameObject gameOverImage;
    public GameObject gameOverWeight;
    public Text gameSpeedText;
    public GameObject pausePanel;
    public GameObject gameoverPanel;
    public GameObject canvas;
    public GameObject gameSpeedSprite;
    public GameObject menuSprite;
    public Sprite[] gameSpeedSprites;
    public Sprite[] menuSprites;
    public Text clockText;
    public AudioClip[] buttonClick;
    public AudioClip eatingSnd;
    public AudioClip vacuumSnd;
    public AudioClip donkSnd;
    
    public float foodSpawnTimer = 3f;
    /// <summary>
    /// The interval the spawn timer resets to. It drops 0.05 per spawn with a floor of 0.75, so
    /// starting from 3 it bottoms out after 45 spawns.
    /// </summary>
    public float foodSpawnTimerValue;
    private float foodSpeedIncrease;
    private bool gameOver = false;
    private bool paused = false;
    private string minutesStr, secondsStr;

    private float lastTimeScale = 1f;
    private float clockTimer = 160f;
    public int garbageCounter = 0;
    public Sprite[] garbageSprites;
    public GameObject garbageSprite;
    public AudioClip[] garbageSnds;
    public GameObject ejectorZoneFood = null;

    // Use this for initialization
    void Start () {
        spawnFood();

        // This runs after spawnFood, so it overwrites the decrement that spawnFood just made and
        // the interval starts at foodSpawnTimer.
        foodSpawnTimerValue = foodSpawnTimer;
    }
	
	// Update is called once per frame
	void Update () {
        if (Time.timeScale != 0f)
        {
            // deltaTime is scaled, so at 2x speed the clock drains twice as fast in real time.
            clockTimer -= Time.deltaTime;
        }
		// The cast truncates, so 12.7 shows as "12 secs".
		clockText.text = ((int)clockTimer).ToString()+" secs";

        // Scaled deltaTime is zero while paused, so no food spawns then.
        foodSpawnTimer -= Time.deltaTime;
        if(foodSpawnTimer <= 0)
        {
            foodSpawnTimer = foodSpawnTimerValue;
            spawnFood();
        }

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			pauseMenu();
		}

		if(garbageCounter > 0 && garbageCounter <= 6)
		{
			garbageSprite.SetActive(true);
			// Counts 1–6 map to garbageSprites entries 0–5.
			garbageSprite.GetComponent<UnityEngine.UI.Image>().sprite = garbageSprites[garbageCounter - 1];
		}

		if(garbageCounter >= 6 || clockTimer <= 0f)
		{
			paused = true;
			Time.timeScale = 0f;
			gameoverPanel.SetActive(true);
			gameOverImage.GetComponent<UnityEngine.UI.Image>().sprite = gameOverScreens[0];
            gameOverWeight.SetActive(true);
            gameOverWeight.GetComponent<UnityEngine.UI.Text>().text = "You weighed\r\n " + catObject.GetComponent<Cat>().catFatness + " lbs!";
		}
		// This check runs after the one above. When both conditions hold in a frame, screen 1 wins
		// and the weight text is hidden.
		if(catObject.GetComponent<Cat>().catFatness <= 0)
		{
			paused = true;
			Time.timeScale = 0f;
			gameoverPanel.SetActive(true);
			gameOverImage.GetComponent<UnityEngine.UI.Image>().sprite = gameOverScreens[1];
            gameOverWeight.SetActive(false);
        }
	}

    /// <summary>
    /// Each spawn adds 0.03 to a running speed bonus, so the tenth spawn moves 0.3 faster than its
    /// prefab speed.
    /// </summary>
    public void spawnFood()
    {
        if (!(gameOver))
        {
            Vector3 rightEdgeScreen = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
            GameObject food = Instantiate(foodItems[Random.Range(0, foodItems.Length)],
                new Vector3(rightEdgeScreen.x, conveyorBelt.transform.position.y, -1), Quaternion.identity) as GameObject;

            food.transform.SetParent(canvas.transform.FindChild("FoodContainer"));

            foodSpeedIncrease += 0.03f;

            foodSpawnTimerValue -= 0.05f;
            if (foodSpawnTimerValue < .75f)
            {
                foodSpawnTimerValue = .75f;
            }

            food.GetComponent<Food>().foodSpeed += foodSpeedIncrease;

            // Appends a number from 0 to 49 to the name.
            food.name += Random.Range(0, 50);
        }
    }

    public void ejectFood()
    {
        // The click and vacuum sounds play even while paused, because they come before the paused
        // check.
        GetComponent<AudioSource>().PlayOneShot(buttonClick[Random.Range(0, buttonClick.Length)]);
        playVacuumSnd();

        if (paused == true)
        {
            return;
        }

        if (ejectorZoneFood)
        {
            Debug.Log("Sending food to " + vacuumObject.name);
            ejectorZoneFood.GetComponent<Food>().moveTarget = vacuumObject;

            // Clearing the field means a second press does nothing until another food enters the
            // zone.
            ejectorZoneFood = null;
        }
    }

    public void feedFood()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonClick[Random.Range(0, buttonClick.Length)]);
        if (paused == true)
        {
            return;
        }

        if (ejectorZoneFood)
        {
            Debug.Log("Sending food to " + catObject.name);
            // Fed food moves at a fixed speed of 3, replacing any spawn speed bonus.
            ejectorZoneFood.GetComponent<Food>().foodSpeed = 3f;
            ejectorZoneFood.GetComponent<Food>().moveTarget = catObject;

            ejectorZoneFood = null;
        }
    }

    public void pauseMenu()
	{
		if(paused == false)
		{
			menuSprite.GetComponent<UnityEngine.UI.Image>().sprite = menuSprites[1];
			paused = true;
			Time.timeScale = 0f;
			pausePanel.SetActive(true);
		}
		else
		{
			resumeButton();
		}
	}
	public void resumeButton()
	{
		menuSprite.GetComponent<UnityEngine.UI.Image>().sprite = menuSprites[0];
        paused = false;
        // Restores 2x or 4x speed rather than always returning to 1x.
        Time.timeScale = lastTimeScale;
        pausePanel.SetActive(false);
    }
	public void quitButton()
	{
		// timeScale is global and outlives the scene load, so it is reset before leaving.
		Time.timeScale = 1f;
        paused = false;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Cycles the speed 1x → 2x → 4x → 1x. A timeScale outside these three values is left
    /// unchanged.
    /// </summary>
    public void gameSpeed()
	{
		if (paused == true)
        {
            return;
        }

		if(Time.timeScale == 1f)
		{
			gameSpeedSprite.GetComponent<UnityEngine.UI.Image>().sprite = gameSpeedSprites[1];
			Time.timeScale = 2f;
		}
		else if(Time.timeScale == 2f)
		{
			gameSpeedSprite.GetComponent<UnityEngine.UI.Image>().sprite = gameSpeedSprites[2];
			Time.timeScale = 4f;
		}
		else if(Time.timeScale == 4f)
		{
			gameSpeedSprite.GetComponent<UnityEngine.UI.Image>().sprite = gameSpeedSprites[0];
			Time.timeScale = 1f;
		}

        lastTimeScale = Time.timeScale;
    }

	void OnTriggerEnter(Collider col)
	{
        if (col.tag == "Food")
        {
            Debug.Log("Food in the Ejector zone!");
            // A later food entering the zone replaces the one held before.
            ejectorZoneFood = col.gameObject;
        }
    }

    public void playClickSnd()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonClick[0]);
    }

    public void playEatingSnd()
    {
        GetComponent<AudioSource>().PlayOneShot(eatingSnd);
    }

    public void playVacuumSnd()
    {
        GetComponent<AudioSource>().PlayOneShot(vacuumSnd);
    }

    public void playDonkSnd()
    {
        GetComponent<AudioSource>().PlayOneShot(donkSnd);
    }

    public void playGarbageSnd()
    {
        GetComponent<AudioSource>().PlayOneShot(garbageSnds[Random.Range(0, garbageSnds.Length)]);
    }
}
