/*
 * Keeps the cat's on-screen image and weight label in step with its fatness stage. Four stages
 * each have a plain sprite, a red-button sprite and a green-button sprite. The number keys 1–4 set
 * catState and redraw the plain sprite, and setCatSprite picks a sprite from catState and a
 * variant number. Food objects write catFatness and catState directly. Assigning catState alone
 * leaves the image unchanged until setCatSprite runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cat : MonoBehaviour {
	public Sprite normalCatRedButton;
	public Sprite normalCatGreenButton;
	public Sprite pudgyCat;
	public Sprite pudgyCatRedButton;
	public Sprite pudgyCatGreenButton;
	public Sprite fatCat;
	public Sprite fatCatRedButton;
	public Sprite fatCatGreenButton;
	public Sprite fattestCat;
	public Sprite fattestCatRedButton;
	public Sprite fattestCatGreenButton;

	/// <summary>
	/// Captured from the Image at Start, so the stage-1 plain look is whatever sprite the scene
	/// gave the Image.
	/// </summary>
	private Sprite normalCat;

	public Text fatnessText;

	/// <summary>
	/// Starting weight; each food eaten adds its value, which may be negative.
	/// </summary>
	public int catFatness = 8;
	public int catState = 1;

	// Use this for initialization
	void Start () {
		// Must run before setCatSprite(0), because case 0 of stage 1 reads normalCat.
		normalCat = GetComponent<Image>().sprite;
		setCatSprite(0);
	}
	
	// Update is called once per frame
	void Update () {
		fatnessText.text = catFatness.ToString()+" lbs";

		if (Input.GetKeyDown("1"))
        {
            catState = 1;
			setCatSprite(0);
        }
        if (Input.GetKeyDown("2"))
        {
            catState = 2;
			setCatSprite(0);
        }
		if (Input.GetKeyDown("3"))
		{
			catState = 3;
			setCatSprite(0);
		}
		if (Input.GetKeyDown("4"))
		{
			catState = 4;
			setCatSprite(0);
		}
	}

	/// <summary>
	/// num 0 selects the plain sprite, 1 the red-button sprite and 2 the green-button sprite. Any
	/// other num, or a catState outside 1–4, leaves the sprite as it is. For example, catState 3
	/// with num 2 shows fatCatGreenButton.
	/// </summary>
	public void setCatSprite(int num)
	{
		if(catState == 1)
		{
			switch(num)
			{
				case 0:
					GetComponent<Image>().sprite = normalCat;
					break;
				case 1:
					GetComponent<Image>().sprite = normalCatRedButton;
					break;
				case 2:
					GetComponent<Image>().sprite = normalCatGreenButton;
					break;
			}
		}
		else if(catState == 2)
		{
			switch(num)
			{
				case 0:
					GetComponent<Image>().sprite = pudgyCat;
					break;
				case 1:
					GetComponent<Image>().sprite = pudgyCatRedButton;
					break;
				case 2:
					GetComponent<Image>().sprite = pudgyCatGreenButton;
					break;
			}
		}
		else if(catState == 3)
		{
			switch(num)
			{
				case 0:
					GetComponent<Image>().sprite = fatCat;
					break;
				case 1:
					GetComponent<Image>().sprite = fatCatRedButton;
					break;
				case 2:
					GetComponent<Image>().sprite = fatCatGreenButton;
					break;
			}
		}
		else if(catState == 4)
		{
			switch(num)
			{
				case 0:
					GetComponent<Image>().sprite = fattestCat;
					break;
				case 1:
					GetComponent<Image>().sprite = fattestCatRedButton;
					break;
				case 2:
					GetComponent<Image>().sprite = fattestCatGreenButton;
					break;
			}
		}
	}
}
