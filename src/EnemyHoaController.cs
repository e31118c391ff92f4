/*
 * Moves an object up and down between its starting height and 0.98 above it, at 0.008 every 0.01
 * seconds, and each end of travel starts another coroutine by a decoded name. In Start, rnd takes
 * one of the values 0.1 to 1.5, so the first rise is scheduled in 10 of 15 cases, after a delay of
 * 0.1 to 3.5 seconds. EnemyHoa_Die awards 300 points and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHoaController : MonoBehaviour
{  
	bool isRun;
	float posDown, posUp;

	// Use this for initialization
	void Start ()
	{
		posDown = transform.localPosition.y;
		posUp = posDown + 0.98f;

		float rnd = UnityEngine.Random.Range (1, 16) / 10f;
		float timeStart = UnityEngine.Random.Range (1, 36) / 10f;
		if (rnd <= 1f) {
			StartCoroutine (Start_MoveUp_First (timeStart)); 
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	IEnumerator Start_MoveUp_First (float time)
	{
		yield return new WaitForSeconds (time);
		StartCoroutine (EncryptManager.getInstance().decode("fCA2IREedCElKT0x"));
	} 

	IEnumerator Start_MoveUp ()
	{
		// Waits 2.68 seconds before starting a coroutine by decoded name; Start_MoveDown does the
		// same after 2 seconds.
		yield return new WaitForSeconds (2.68f);
		StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IREedCElKT0x"));
	} 

	IEnumerator Enemy_MoveUp ()
	{
		// 0.98 / 0.008 rounds up to 123 steps, so a full rise takes at least about 1.23 seconds.
		float posAdd = 0.008f;
		while (true) { 
			yield return new WaitForSeconds (0.01f);
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			if (transform.localPosition.y >= posUp) { 
				StartCoroutine (EncryptManager.getInstance ().decode ("ajoyPhwedCElKSwuTiA="));
				yield break;
			}
		} 
	}

	IEnumerator Start_MoveDown ()
	{
		yield return new WaitForSeconds (2f);
		StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IREedCElKSwuTiA="));
	} 

	IEnumerator Enemy_MoveDown ()
	{
		float posAdd = 0.008f;
		while (true) { 
			yield return new WaitForSeconds (0.01f);
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - posAdd, 0);
			if (transform.localPosition.y <= posDown) { 
				StartCoroutine (EncryptManager.getInstance ().decode ("ajoyPhwedCElKT0x"));
				yield break;
			}
		} 
	}

	public void EnemyHoa_Die ()
	{  
		MainScene.Instance.InstanceTextScore (300, transform.position);
		Destroy (gameObject);
	}
}
