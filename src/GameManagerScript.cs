/*
 * Spawns random prefabs in endless waves at a fixed x and random height. Start launches a
 * coroutine that waits startWait once, then spawns pipeCount objects spaced by spawnWait and
 * pauses waveWait between waves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManagerScript : MonoBehaviour {
	
	public List<GameObject> Prefabs;
	public GameObject fab;
	
	public Vector2 spawnValues;
	public int pipeCount;
	public float spawnWait;
	public float startWait;
	public float waveWait;
	
	void Start ()
	{
		StartCoroutine(SpawnWaves());
	}
	
	IEnumerator SpawnWaves ()
	{
		yield return new WaitForSeconds (startWait);
		while (true) 
		{
			for (int i = 0; i < pipeCount; i++) 
			{
				// Height is drawn between -spawnValues.y and spawnValues.y, so y = 3 gives -3 to
				// 3.
				Vector2 spawnPosition = new Vector2 (spawnValues.x, Random.Range(-spawnValues.y,spawnValues.y));
				Quaternion spawnRotation = Quaternion.identity;
				// Integer Random.Range never returns Count, so the index is always valid.
				fab = Prefabs[Random.Range(0, Prefabs.Count)];
				Instantiate (fab, spawnPosition, spawnRotation);
				yield return new WaitForSeconds (spawnWait);
			}
			yield return new WaitForSeconds (waveWait);
		}
	}
}
