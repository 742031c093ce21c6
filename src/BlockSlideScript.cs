/*
 * Moves the attached object left at Speed units per second and removes it LifeTime seconds after
 * its first frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BlockSlideScript : MonoBehaviour
{
	public float Speed = 2;
	public int LifeTime = 25;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	public virtual void Awake () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Scaling by Time.deltaTime makes Speed a per-second rate, so a Speed of 2 moves 2 units
		// each second at any frame rate.
		transform.position = transform.position + new Vector3(-1,0,0) * Speed * Time.deltaTime;
		StartCoroutine(Destroy());
	}
	
	public virtual IEnumerator Destroy () {
		yield return new WaitForSeconds(LifeTime);
		Destroy (gameObject);
	}
}
