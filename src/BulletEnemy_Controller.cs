/*
 * Moves an enemy bullet toward negative X at a fixed 1.56 units per second and destroys it as soon
 * as a short vertical linecast through its centre touches the map layer held by MainScene. Start
 * launches a coroutine whose name is produced by decode at run time. DestroyWhenOut polls every
 * 3.6 seconds and removes the bullet once it lies 4.38 units or more left of the camera's left
 * marker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletEnemy_Controller : MonoBehaviour
{
	Transform tranform_Cache;
	float pos_BulletEnemyOutX;

	// Use this for initialization

	void Awake ()
	{
		tranform_Cache = gameObject.transform;
	}

	void Start ()
	{
		StartCoroutine (EncryptManager.getInstance ().decode ("fSsgOBouQBk7KQYOTDo="));
	}

	// Update is called once per frame
	void Update ()
	{
		tranform_Cache.Translate (Vector3.left * 1.56f * Time.deltaTime); 


		// The segment runs from 0.028 above to 0.028 below the centre, so only map colliders
		// crossing that 0.056-tall line count as a hit.
		RaycastHit2D hit1 = Physics2D.Linecast (new Vector2 (transform.position.x, transform.position.y + 0.028f), new Vector2 (transform.position.x, transform.position.y - 0.028f), MainScene.Instance.mask_DefaultMap); 
		if (hit1 && hit1.collider != null) { 
			Destroy (gameObject); 
		}
		Debug.DrawLine (new Vector2 (transform.position.x, transform.position.y + 0.028f), new Vector2 (transform.position.x, transform.position.y - 0.028f), Color.green);
	}

	IEnumerator DestroyWhenOut ()
	{
		while (true) {
			yield return new WaitForSeconds (3.6f);
			// The edge follows the camera: with the left marker at -2 and the camera at 10, the
			// edge is 3.62, so a bullet at x 3.62 or less is destroyed.
			pos_BulletEnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
			if (pos_BulletEnemyOutX >= transform.localPosition.x) {
				Destroy (gameObject);
				yield break;
			}
		} 
	}
}
