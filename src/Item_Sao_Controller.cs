/*
 * Drives a bouncing item that rises 0.2 units from spawn, then moves sideways using Prime31's
 * CharacterController2D and is launched upward again on every grounded frame. Awake caches the
 * bottom camera limit, hooks the controller's events and starts two coroutines by decoded names.
 * Update runs ItemStartRun once startRun is set. Every frame it flips speed, facing and probe side
 * when a vertical linecast at the probe x meets groundMaskBrick. DestroyWhenOut checks every 3.6 s
 * whether the item lies left of and below the camera limits.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class Item_Sao_Controller : MonoBehaviour 
{
	[HideInInspector]
	float normalizedHorizontalSpeed;
	
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	
	public LayerMask groundMaskBrick;
	
	public float gravity = -36f;
	public float runSpeed = 8.8f;
	public float groundDamping = 20f; // how fast do we change direction? higher means faster
	public float inAirDamping = 5f;
	
	float postCamera_EnemyOutX;
	float postCamera_EnemyOutY;
	
	bool startRun = false;
	
	float posY_StartRun;
	
	/// <summary>
	/// This is the probe's x offset, subtracted from x. At -0.21 the probe sits 0.21 to the right,
	/// and it flips with each turn.
	/// </summary>
	float revertBrick = -0.21f;		
	
	void Awake ()
	{
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;

		posY_StartRun = transform.localPosition.y + 0.2f;
		
		_controller = GetComponent<CharacterController2D>();	
		// listen to some events for illustration purposes
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		// The target x speed is 0.22 × 8.8 = 1.936 units per second, to the right.
		normalizedHorizontalSpeed = 0.22f;
		
		StartCoroutine (EncryptManager.getInstance().decode("fSsgOBouQBk7KQYOTDo="));
		StartCoroutine (EncryptManager.getInstance().decode("dy8+EyUuTysGPA=="));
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

	}
	void Update ()
	{
		if (startRun) 
		{
			ItemStartRun ();
		}
		
		// The probe runs from 0.21 below to 0.211 above the position. It is checked even during
		// the rise, before startRun.
		RaycastHit2D hit = Physics2D.Linecast(new Vector3(transform.position.x - revertBrick,transform.position.y - 0.21f),new Vector3(transform.position.x - revertBrick,transform.position.y + 0.211f),groundMaskBrick);
		Debug.DrawLine(new Vector3(transform.position.x - revertBrick,transform.position.y - 0.21f),new Vector3(transform.position.x - revertBrick,transform.position.y + 0.211f),Color.blue);
		
		if (hit.collider != null) 
		{
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			transform.localScale = new Vector3 (-transform.localScale.x,transform.localScale.y,transform.localScale.z);
			revertBrick = revertBrick * (-1);
		}
	}

	IEnumerator DestroyWhenOut()
	{
		while(true)
		{
			yield return new WaitForSeconds(3.6f);
			// The x limit is the left marker's x plus the camera's x minus 3.98. Both this limit
			// and the y limit from Awake must be reached before the item is destroyed.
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
		{
			// A grounded frame gets the launch speed for a 0.6-unit jump: √(2 × 0.6 × 36) ≈ 6.57
			// units per second. Gravity is then applied in the same frame, so the item bounces on
			// each landing.
			_velocity.y = Mathf.Sqrt( 2f * 0.6f * -gravity );
		}
		
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );
		_velocity.y += gravity * Time.deltaTime;
		
		_controller.move( _velocity * Time.deltaTime );
		
		// Reads the resolved velocity back so the next frame starts from what the controller
		// allowed.
		_velocity = _controller.velocity;
	}

	IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.001f;
		while (true) 
		{
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + posAdd,0f);
			// Rising 0.001 per step to 0.2 above spawn takes about 200 steps before startRun is
			// set.
			if(transform.localPosition.y >= posY_StartRun)
			{
				startRun = true;
				break;
			}
		}
	}
}
