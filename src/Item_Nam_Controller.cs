/*
 * Drives an item that rises 0.56 units out of its spawn point and then walks sideways under
 * gravity using Prime31's CharacterController2D. Awake caches a bottom limit from the camera
 * transforms, hooks the controller's events and starts three coroutines by decoded names. Once
 * Nam_MoveUp sets startRun, Update calls ItemStartRun every frame. Each frame it also casts a
 * short vertical line ahead and turns around when that line meets groundMaskBrick. While the item
 * overlaps a brick whose tag matches a decoded string, it registers itself in that brick's
 * namOnBrick. DestroyWhenOut removes the item once it lies left of and below the camera limits.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class Item_Nam_Controller : MonoBehaviour 
{
	[HideInInspector]
	public float normalizedHorizontalSpeed;
	
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	
	public LayerMask groundMaskBrick;
	
	public float gravity = -25f;
	public float runSpeed = 6f;
	public float groundDamping = 20f; // how fast do we change direction? higher means faster
	public float inAirDamping = 5f;

	float postCamera_EnemyOutX;
	float postCamera_EnemyOutY;

	bool startRun = false;
	bool readyTriggerHead = false;

	float posY_StartRun;

	/// <summary>
	/// This is the x offset of the turn probe and is subtracted from x. Starting at -0.21 places
	/// the probe 0.21 to the right, matching the positive starting speed. It changes sign on every
	/// turn.
	/// </summary>
	float revertBrick = -0.21f;
	
	void Awake ()
	{
		// The bottom limit is computed once here. DestroyWhenOut later refreshes only the x limit.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;

		posY_StartRun = transform.localPosition.y + 0.56f;

		
		_controller = GetComponent<CharacterController2D>();	
		// listen to some events for illustration purposes
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		// The target x speed is normalizedHorizontalSpeed × runSpeed, here 0.12 × 6 = 0.72 units
		// per second, moving right.
		normalizedHorizontalSpeed = 0.12f;

		StartCoroutine (EncryptManager.getInstance().decode("fSsgOBouQBk7KQYOTDo="));
		StartCoroutine (EncryptManager.getInstance().decode("dy8+EyUuTysGPA=="));
		StartCoroutine (EncryptManager.getInstance().decode("aysyKBEVSyc0Kw0zcSsyKA=="));
	}
	void start()
	{

	}
	void onControllerCollider( RaycastHit2D hit )
	{
		if( hit.normal.y == 1f )
			return;
	}
	void onTriggerEnterEvent( Collider2D col )
	{

	}
	
	void onTriggerExitEvent( Collider2D col )
	{

	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag(EncryptManager.getInstance().decode("ezw6LwM=")))
		{
			// Registers this item on the brick it enters. The exit handler clears the field only
			// while it still points at this item, so a later item's registration is kept.
			col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick = gameObject;
		}
	}
	/// <summary>
	/// Reverses speed, facing and probe side together. Before the rise ends, calls are ignored.
	/// </summary>
	public void Change_normalizedHorizontalSpeed()
	{
		if (startRun) 
		{
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			transform.localScale = new Vector3 (-transform.localScale.x,transform.localScale.y,transform.localScale.z);
			revertBrick = revertBrick * (-1);
		}
	}
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.CompareTag(EncryptManager.getInstance().decode("ezw6LwM=")) && col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick == gameObject)
		{
			col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick = null;
		}
	}
	void Update ()
	{
		if (startRun) 
		{
			ItemStartRun ();
		}

		// The probe spans from 0.21 below to 0.211 above the position at the probe x. This check
		// runs even before running starts. A hit flips speed, scale and probe side together, which
		// moves the probe to the new front.
		RaycastHit2D hit = Physics2D.Linecast(new Vector3(transform.position.x - revertBrick,transform.position.y - 0.21f),new Vector3(transform.position.x - revertBrick,transform.position.y + 0.211f),groundMaskBrick);
		Debug.DrawLine(new Vector3(transform.position.x - revertBrick,transform.position.y - 0.21f),new Vector3(transform.position.x - revertBrick,transform.position.y + 0.211f),Color.blue);

		if (hit.collider != null) 
		{
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			transform.localScale = new Vector3 (-transform.localScale.x,transform.localScale.y,transform.localScale.z);
			revertBrick = revertBrick * (-1);
		}
	}
	IEnumerator ReadyTriggerHead()
	{
		yield return new WaitForSeconds (1.16f);
		// The flag turns true 1.16 s after the coroutine starts.
		readyTriggerHead = true;
	}
	IEnumerator DestroyWhenOut()
	{
		while(true)
		{
			yield return new WaitForSeconds(3.6f);
			// Every 3.6 s the x limit is the left camera marker's x plus the camera's x minus
			// 3.98. For example, a marker at -5 and a camera at 20 give 11.02. The item is
			// destroyed only when it is at or left of this limit and also at or below the y limit
			// taken in Awake.
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
			if(postCamera_EnemyOutX >= transform.localPosition.x)
			{
				if(postCamera_EnemyOutY >= transform.localPosition.y)
				{
					Destroy(gameObject);
					break;
				}
			}
		}
	}
	void ItemStartRun()
	{
		// grab our current _velocity to use as a base for all calculations
		if( _controller.isGrounded )
			_velocity.y = 0;
		
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// Eases x speed toward the target. At 0.02 s per frame, t is 0.4 on the ground and 0.1 in
		// the air, so the item turns faster while grounded.
		_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );
		_velocity.y += gravity * Time.deltaTime;

		_controller.move( _velocity * Time.deltaTime );

		// Takes the velocity back from the controller so the motion it resolved against colliders
		// carries into the next frame.
		_velocity = _controller.velocity;
	}
	IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.001f;
		while (true) 
		{
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + posAdd,0f);
			// Rising 0.001 per step, the item needs about 560 steps to reach 0.56 above spawn, and
			// at least one frame each. Only then does running start.
			if(transform.localPosition.y >= posY_StartRun)
			{
				startRun = true;
				break;
			}
		}
	}
}
