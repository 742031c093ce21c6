/*
 * Each frame rerolls random numbers and starts a coroutine for each spawner whose flag is set.
 * Each coroutine may instantiate a prefab at this object's position, then clears its flag for a
 * cooldown, which is all that stops a new coroutine every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BlockSpawnScript : MonoBehaviour
{
	public Transform B10x1;
	public Transform B1x1;
	public Transform B1x5;
	public Transform SpikePlatform;
	public int SpawnSeed;
	public int BadBlockSeed;
	public int SpikePlatformSeed;
	public bool AbleToFloor = true;
	public bool AbleToBad = true;
	public float SpawnTime;
	public int SpikeBlock = 50;
	public bool AbleToPlatform = true;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(AbleToPlatform)
			StartCoroutine(Platform());
		
		if(AbleToBad)
			StartCoroutine(SpawnBad());
		
		// Integer Random.Range excludes its maximum, so these give 2–3, 1–5 and 1–99. Platform and
		// SpawnBad above already ran to their first yield, so they used the previous frame's
		// values.
		SpikePlatformSeed = Random.Range(2,4);
		BadBlockSeed = Random.Range(1,6);
		SpawnSeed = Random.Range(1,100);
		
		if(AbleToFloor)
			StartCoroutine(SpawnBlocks());
	
	}
	
	public virtual IEnumerator SpawnBlocks () {
		if(SpawnSeed >= 80)
			Instantiate(B1x5, transform.position, transform.rotation);
		
		if(AbleToFloor)
			Instantiate(B10x1, transform.position, transform.rotation);
		
		AbleToFloor = false;
		yield return new WaitForSeconds(5);
		AbleToFloor = true;
	}
	
	public virtual IEnumerator SpawnBad () {
		// With SpawnSeed in 1–99, a limit of 50 gives about a half chance, rising to about 80%
		// once SpikeBlock becomes 80.
		if(SpawnSeed <= SpikeBlock)
			Instantiate(B1x1, transform.position + new Vector3(0, BadBlockSeed, 0), transform.rotation);
		
		AbleToBad = false;
		yield return new WaitForSeconds(5);
		AbleToBad = true;
		// This wait counts from the end of the 5-second cooldown, so SpikeBlock goes to 80 about
		// 105 seconds after the first spawn attempt.
		yield return new WaitForSeconds(100);
		SpikeBlock = 80;
	}
	
	public virtual IEnumerator Platform () {
		if(SpawnSeed <= 20)
			Instantiate(SpikePlatform, transform.position + new Vector3(0, SpikePlatformSeed, 0), transform.rotation);
		
		AbleToPlatform = false;
		yield return new WaitForSeconds(7);
		AbleToPlatform = true;
	}
}
