using UnityEngine;

[System.Serializable]
public class StartScript : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void OnGUI () {
		// The button and the retry button on death load the same scene by name, so a scene called
		// Level must be in the build.
		if(GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 25, 200, 50), "Play")) {
				Application.LoadLevel("Level");
		}
		GUI.Label(new Rect((Screen.width / 2) - 55, (Screen.height / 2) + 25, 200, 25), "By Sample Studio");
	}
}
