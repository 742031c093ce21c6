/*
 * Counts and shows the seconds survived and offers a retry once PlayerDead is set by another
 * class. It also turns the view upside down 150 seconds after start. Update starts TimePlay every
 * frame, but AbleToCount, held false during a one-second wait, limits the count to one per second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraScript : MonoBehaviour
{
	public bool PlayerDead = false;
	public Transform Player;
	public bool Flip = false;
	public int TimeAlive;
	public bool AbleToCount = true;

	// Use this for initialization
	public virtual void Start () {
		StartCoroutine(Level());
	}
	
	// Update is called once per frame
	public virtual void Update () {
		StartCoroutine(TimePlay());
	}

	public virtual void OnGUI () {
		if(PlayerDead) {
			GUI.Label(new Rect((Screen.width / 2) - 77, (Screen.height / 2) - 50, 200, 50), "Time Survived " + TimeAlive + " Seconds");
			 if(GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 25, 200, 50), "Retry?")) {
				Application.LoadLevel("Level");
			}
		}
		
		GUI.Box(new Rect(10, 10, 200, 25), "Time Survived " + TimeAlive);
	}
	
	public virtual IEnumerator Level () {
		yield return new WaitForSeconds(100);
		Flip = true;
		if(Flip) {
			yield return new WaitForSeconds(50);
			// Multiplying onto the current rotation turns the camera 180 degrees about its z axis
			// from wherever it faces.
			transform.rotation = transform.rotation * Quaternion.Euler(0, 0, 180);
		}
	}
	
	public virtual IEnumerator TimePlay () {
		if(AbleToCount) {
			TimeAlive = TimeAlive + 1;
			AbleToCount = false;
			yield return new WaitForSeconds(1);
			AbleToCount = true;
		}
		
		// This check runs only after the wait, so counting stops at most 1 second after death.
		if(PlayerDead)
			AbleToCount = false;
	}
}
