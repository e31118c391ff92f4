/*
 * Slides its object downward on request: LaCo_MoveDown starts a coroutine by a decoded name, and
 * MoveDown lowers the local Y by 0.01 every 0.005 seconds, stopping once Y is at or below -1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CotCoControler : MonoBehaviour
{ 
	void Start ()
	{
	}

	void Update ()
	{
	}

	public void LaCo_MoveDown ()
	{
		StartCoroutine (EncryptManager.getInstance ().decode ("dCElKSwuTiA="));
	}

	IEnumerator MoveDown ()
	{
		float posAdd = 0.01f;
		while (true) { 
			yield return new WaitForSeconds (0.005f);
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - posAdd, 0);
			if (transform.localPosition.y <= -1f) { 
				yield break;
			}
		}
	}
}
