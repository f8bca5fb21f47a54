/*
 * Lays out a carousel of game buttons when a named trigger is entered. The trigger's name, "1" to
 * "8", chooses the first of up to six array entries. Each chosen entry is tweened over 0.3 seconds
 * into a fixed slot position and scale. The entries also get a reset button color and a resized
 * collider.
 */
using UnityEngine;
using System;

public class SelectGameCollection : MonoBehaviour
{
	/// <summary>
	/// Each entry must carry TweenScale, TweenPosition, UIButton and BoxCollider components, since
	/// they are fetched without null checks; an empty slot within range throws.
	/// </summary>
	public GameObject[] arrGames = new GameObject[9]; 
    // Use this for initialization
	void Start ()
	{
	}

    void OnTriggerEnter(Collider myTrigger)
    {
        // Triggers with any other name, including "0" or "9", cause no change.
        if (myTrigger.gameObject.name.Equals("1")
            || myTrigger.gameObject.name.Equals("2")
            || myTrigger.gameObject.name.Equals("3")
            || myTrigger.gameObject.name.Equals("4")
            || myTrigger.gameObject.name.Equals("5")
            || myTrigger.gameObject.name.Equals("6")
            || myTrigger.gameObject.name.Equals("7")
            || myTrigger.gameObject.name.Equals("8"))
        {
            // The name gives the first index as number - 1, so trigger "3" covers entries 2
            // through 7.
            int number = Convert.ToInt32(myTrigger.gameObject.name);
            for (int i = 0; i < 6; i++)
            {
                Debug.Log("cdsds" + myTrigger.gameObject.name);
                // Skips indices past the array end; with 9 entries, trigger "8" handles only i = 0
                // and 1, which are indices 7 and 8.
                if (number + i - 1 < arrGames.Length)
                {
                    GameObject currentObject = arrGames[number + i - 1];

                    currentObject.GetComponent<TweenScale>().enabled = false;

                    // Starts the new scale tween from the entry's current scale, so an interrupted
                    // tween resumes smoothly.
                    currentObject.GetComponent<TweenScale>().from = currentObject.transform.localScale;

                    int x = 0;
                    float y = 0;
                    // Six mirrored slots: outer slots sit at x = ±80, y = -95; inner ones at ±80,
                    // -80; and the center pair at ±50, 0.
                    if (i == 0)
                    {
                        x = -80;
                        y = -95f;
                    }
                    else if (i == 1)
                    {
                        x = -80;
                        y = -80f;
                    }
                    else if (i == 2)
                    {
                        x = -50;
                        y = 0;
                    }
                    else if (i == 3)
                    {
                        x = 50;
                        y = 0;
                    }
                    else if (i == 4)
                    {
                        x = 80;
                        y = -80f;
                    }
                    else if (i == 5)
                    {
                        x = 80;
                        y = -95f;
                    }

                    // Scale follows the same mirror: 0.5 at the edges, 0.7 next in, and 1.4 at the
                    // center pair.
                    if (i == 0 || i == 5)
                    {
                        currentObject.GetComponent<TweenScale>().to = new Vector3(0.5f, 0.5f, 1);
                    }
                    if (i == 1 || i == 4)
                    {
                        currentObject.GetComponent<TweenScale>().to = new Vector3(0.7f, 0.7f, 1);
                    }
                    if (i == 2 || i == 3)
                    {
                        currentObject.GetComponent<TweenScale>().to = new Vector3(1.4f, 1.4f, 1);
                    }

                    currentObject.GetComponent<TweenScale>().style = UITweener.Style.Once;
                    currentObject.GetComponent<TweenScale>().duration = 0.3f;

                    // Resets the button's default color to opaque white.
                    currentObject.GetComponent<UIButton>().defaultColor = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
                    TweenScale.Begin(currentObject, 0.3f, currentObject.GetComponent<TweenScale>().to);

                    // tween position
                    currentObject.GetComponent<TweenPosition>().enabled = true;
                    // Each entry starts moving from the trigger object's local position, not from
                    // where the entry itself was.
                    currentObject.GetComponent<TweenPosition>().from = myTrigger.gameObject.transform.localPosition;
                    currentObject.GetComponent<TweenPosition>().to = new Vector3(x, y, 0);
                    currentObject.GetComponent<TweenPosition>().style = UITweener.Style.Once;
                    currentObject.GetComponent<TweenPosition>().duration = 0.3f;
                    TweenPosition.Begin(currentObject, 0.3f, currentObject.GetComponent<TweenPosition>().to);

                    // Keeps the collider width, sets its height to 142.85715, and the Vector2
                    // converts to a Vector3 with z set to 0.
                    currentObject.GetComponent<BoxCollider>().size = new Vector2(currentObject.GetComponent<BoxCollider>().size.x, 142.85715f);
                }
            }
        }
    }
    // Update is called once per frame
    void Update ()
	{

	}
}
