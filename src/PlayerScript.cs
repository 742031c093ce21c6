/*
 * Lets the player jump while standing on something and ends the run on falling below y = -10 or
 * touching a trigger tagged Death. Before destroying itself, it sets PlayerDead on the
 * CameraScript of the object named Main Camera.
 */
using UnityEngine;

[System.Serializable]
public class PlayerScript : MonoBehaviour
{
	public float JumpPower = 5;
	public bool Grounded;
	public bool Dead = false;
	public CameraScript Spawn;
	public Transform Explosion;

	// Use this for initialization
	public virtual void Start () {
		Spawn = GameObject.Find("Main Camera").GetComponent<CameraScript>();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		Spawn = GameObject.Find("Main Camera").GetComponent<CameraScript>();
		if(transform.position.y <= -10) {
			Dead = true;
			Spawn.PlayerDead = true;
			Destroy(gameObject);
		}
		
		if(Input.GetButtonDown("Jump") && Grounded) {
			rigidbody.AddForce(Vector3.up * JumpPower);
			animation.Play("Flip");
		}
		
		if(Dead) {
			// Destroy takes effect only after this frame. A fall, which also sets Dead above,
			// reaches this branch too and spawns the explosion.
			Instantiate(Explosion, transform.position, transform.rotation);
			Spawn.PlayerDead = true;
			Destroy(gameObject);
		}
	}
	
	public virtual void OnCollisionStay (Collision collision ) {
		foreach(ContactPoint contact in collision.contacts) {
			// A normal with y over 0.5 points within 60 degrees of straight up, so only surfaces
			// flatter than that count as ground.
			if(contact.normal.y > 0.5f)
				Grounded = true;
		}
	}
	
	public virtual void OnCollisionExit () {
		Grounded = false;
	}
	
	public virtual void OnTriggerStay ( Collider col ) {
		if(col.gameObject.CompareTag("Death"))
			Dead = true;
	}
	
	public virtual void OnTriggerEnter ( Collider col ) {
		if(col.gameObject.CompareTag("Death"))
			Dead = true;
	}
}
