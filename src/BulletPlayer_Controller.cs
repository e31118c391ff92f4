/*
 * Drives a bouncing bullet that kills enemies, moved through a CharacterController2D. Each frame,
 * ItemStartRun gives it a fixed upward speed whenever it is grounded, adds gravity and pulls its X
 * speed toward a fixed positive target. Update then casts a vertical line through the bullet
 * against bulletMask, which kills tagged enemies through EnemyController or EnemyHoaController. It
 * also casts a horizontal line against bulletDoiHuong that ends the bullet on any contact.
 * OnTriggerEnter2D destroys it on certain tags or on repeated contact with brick-tagged objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class BulletPlayer_Controller : MonoBehaviour
{
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	[HideInInspector]
	public float normalizedHorizontalSpeed = 0;
	float postCamera_EnemyOutX, postCamera_EnemyOutY;
	float posY_StartRun;

	public float gravity = -36f;
	public float runSpeed = 8.8f;
	public float groundDamping = 20f; 
	public float inAirDamping = 5f;
	public LayerMask bulletMask;
	public LayerMask bulletDoiHuong;

	/// <summary>
	/// Holds the names of brick-tagged objects already touched; a name seen again counts toward
	/// numTrigger.
	/// </summary>
	private List<string> listNameBrickTrigger = new List<string> (); 
	private int numTrigger;

	// Use this for initialization
	void Awake ()
	{
		// The Y bound for leaving the view is read only once, here, while DestroyWhenOut
		// recomputes the X bound on each poll.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		posY_StartRun = transform.localPosition.y + 0.2f;

		_controller = GetComponent<CharacterController2D> ();

		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		 
		// The target speed is 0.45 × 8.8 = 3.96 units per second, and it is positive, so the
		// bullet travels toward positive X.
		normalizedHorizontalSpeed = 0.45f;

		// Starts a coroutine whose name is produced by decode at run time.
		StartCoroutine (EncryptManager.getInstance ().decode ("fSsgOBouQBk7KQYOTDo="));
	}

	void start ()
	{
	}

	void onControllerCollider (RaycastHit2D hit)
	{ 
		if (hit.normal.y == 1f) {
			return;
		}  
	}

	void onTriggerEnterEvent (Collider2D col)
	{  
	}

	void onTriggerExitEvent (Collider2D col)
	{ 
	}

	void OnTriggerEnter2D (Collider2D col)
	{   
		// Tag names are decoded on every call before the comparison; any of these three tags ends
		// the bullet at once.
		if (col.CompareTag (EncryptManager.getInstance ().decode ("fSE6BB0uVykMBAElXBEBKQUuTys=")) || col.CompareTag (EncryptManager.getInstance ().decode ("fSE6BB0uVyk=")) || col.CompareTag (EncryptManager.getInstance ().decode ("ays+Ix4kezs/IA01"))) {
			Destroy (gameObject);
		} else  if (col.CompareTag (EncryptManager.getInstance ().decode ("ezw6LwM="))) {
			// The counter is shared by all names. A new name is only recorded, while a repeated
			// name raises numTrigger, and the bullet is destroyed once numTrigger passes 1. For
			// example, touching A, then B, then A (count 1), then B (count 2) destroys it. Names
			// are compared, so different objects that share a name count as the same brick.
			bool checkBrickTrigger = false;
			for (int i = 0; i < listNameBrickTrigger.Count; i++) {
				if (listNameBrickTrigger [i] == col.gameObject.name) {
					checkBrickTrigger = true;
				}
			}
			if (checkBrickTrigger) {
				numTrigger++;
				if (numTrigger > 1) {
					Destroy (gameObject);
				} 
			} else {
				listNameBrickTrigger.Add (col.gameObject.name);
			} 
		}
	}

	// Update is called once per frame
	void Update ()
	{
		ItemStartRun ();

		// Probes from 0.1 above to 0.18 below the centre, the part of the bullet that lands on
		// enemies.
		RaycastHit2D hit1 = Physics2D.Linecast (new Vector2 (transform.position.x, transform.position.y + 0.1f), new Vector2 (transform.position.x, transform.position.y - 0.18f), bulletMask); 
		if (hit1 && hit1.collider != null) { 
			// For these two tags, the hit object must carry an EnemyController for GetComponent to
			// find the death method.
			if (hit1.transform.gameObject.tag == EncryptManager.getInstance ().decode ("fCA2IRE=") || hit1.transform.gameObject.tag == EncryptManager.getInstance ().decode ("fCA2IRFz")) {
				hit1.transform.GetComponent<EnemyController> ().EnemyDie_TriggerHead (); 
				Destroy (gameObject);
			} 
		}
		// This is tested separately from the block above, so the third tag sends the kill to
		// EnemyHoaController instead.
		if (hit1 && hit1.collider != null) { 
			if (hit1.transform.gameObject.tag == EncryptManager.getInstance ().decode ("cSEyDQYVUScn")) {
				hit1.transform.GetComponent<EnemyHoaController> ().EnemyHoa_Die (); 
				Destroy (gameObject);
			} 
		}

		RaycastHit2D hit2 = Physics2D.Linecast (new Vector2 (transform.position.x - 0.151f, transform.position.y - 0.1f), new Vector2 (transform.position.x + 0.151f, transform.position.y - 0.1f), bulletDoiHuong); 
		Debug.DrawLine (new Vector2 (transform.position.x - 0.151f, transform.position.y - 0.1f), new Vector2 (transform.position.x + 0.151f, transform.position.y - 0.1f), Color.yellow);
		if (hit2 && hit2.collider != null) {  
			Destroy (gameObject);
		}
	}

	IEnumerator DestroyWhenOut ()
	{
		while (true) {
			yield return new WaitForSeconds (3.6f);
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
			// Both tests must hold: the bullet is at or left of the moving edge, and not above the
			// Y bound fixed in Awake.
			if (postCamera_EnemyOutX >= transform.localPosition.x && postCamera_EnemyOutY >= transform.localPosition.y) {
				Destroy (gameObject);
				yield break;
			}
		} 
	}

	private void ItemStartRun ()
	{
		if (_controller.isGrounded) {
			// Each ground touch resets the upward speed to sqrt(0.398 × 36) ≈ 3.79 units per
			// second, which makes the bullet keep bouncing.
			_velocity.y = Mathf.Sqrt (0.398f * -gravity);
		} 
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
		// The Lerp factor is deltaTime times damping, so with groundDamping 20 at 60 frames per
		// second, about a third of the gap to the target speed closes each frame.
		_velocity.x = Mathf.Lerp (_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
		_velocity.y += gravity * Time.deltaTime;
		_controller.move (_velocity * Time.deltaTime);
		// Takes back the velocity the controller reports after the move, so the next frame starts
		// from the motion it actually made.
		_velocity = _controller.velocity;
	}


	/// <summary>
	/// Raises the object by 0.001 every 0.005 seconds until it reaches posY_StartRun, 0.2 above its
	/// height in Awake; that takes about 200 steps.
	/// </summary>
	IEnumerator Nam_MoveUp ()
	{
		float posAdd = 0.001f;
		while (true) { 
			yield return new WaitForSeconds (0.005f);
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			if (transform.localPosition.y >= posY_StartRun) {
				yield break;
			}
		}
	}
}
