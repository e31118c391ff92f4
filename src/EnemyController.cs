/*
 * Runs one enemy of the kind chosen by typeEnemy. Each enemy waits until the camera's right edge
 * plus 1.88 reaches its X, then moves every frame through a CharacterController2D in
 * EnemyStartRun. It turns around when a probe in front meets groundMaskBrick, or, if enabled, when
 * a probe under its leading edge finds no ground. Enemy4 is raised and lowered between
 * posEnemy4Min and posEnemy4Max by coroutines, and fires bullets from a timed loop. Death comes
 * through EnemyDie, routed by kind, through EnemyDie_TriggerHead, a physics knock-off, or by
 * leaving the view; the shared enemyDie flag halts movement in Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class EnemyController : MonoBehaviour
{
	public TypeEnemy typeEnemy;
	/// <summary>
	/// When true, the enemy also turns back at ledges; the brick probe turns it whatever this value
	/// is.
	/// </summary>
	public bool enemyCanDoiHuong = false;

	[HideInInspector]
	public float normalizedHorizontalSpeed = 0;
	private CharacterController2D _controller;
	private tk2dSpriteAnimator _animator;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	float postCamera_StartRun;
	float postCamera_EnemyOutX, postCamera_EnemyOutY;


	public float gravity = -25f;
	public float runSpeed = 6.8f;
	public float groundDamping = 20f; 
	public float inAirDamping = 5f;  

	/// <summary>
	/// Halts the movement in Update; Enemy2Die also sets it back to false when it sends the enemy
	/// running.
	/// </summary>
	public bool enemyDie = false;
	public float numScoreEnemyDie = 0;
	/// <summary>
	/// True while Enemy2 is running after a second hit; only then does contact kill other enemies.
	/// </summary>
	private bool enemyRuaRunning;
	/// <summary>
	/// Debounce for Enemy2Die: it is cleared on each accepted hit and set to true again only by
	/// EnemyRuaReady, 0.18 seconds later.
	/// </summary>
	public bool enemyRuaReady = true;
	bool enemyRuaIsVer2 = false;

	/// <summary>
	/// Random.Range on ints excludes the upper bound, so jump factors run from 2 to posEnemy3FlyMax
	/// minus 1.
	/// </summary>
	public int posEnemy3FlyMax;
	public float posEnemy4Max, posEnemy4Min, posEnemyShootMin, posEnemyShootMax; 
	bool enemy4Up = true;

	public LayerMask groundMask;
	BoxCollider2D box2d;
	/// <summary>
	/// These are signed fractions of the collider width, and every turn flips their sign so the
	/// probes stay on the side the enemy faces. For example, a width of 0.5 at 0.38 puts the ledge
	/// probe at x - 0.19, on the leading side while moving toward negative X.
	/// </summary>
	float revert = 0.38f;

	float revertBrick = 0.56f;
	public LayerMask groundMaskBrick;
	private bool startRun = false;

	// Use this for initialization
	void Awake ()
	{
		box2d = GetComponent<BoxCollider2D> ();
		 
		postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.58f;
		 
		_animator = GetComponent<tk2dSpriteAnimator> ();
		_controller = GetComponent<CharacterController2D> ();

		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;

		// Negative, so an enemy starts moving toward negative X with a target speed of 0.12 × 6.8
		// = 0.816 units per second.
		normalizedHorizontalSpeed = -0.12f;

		StartCoroutine (EncryptManager.getInstance ().decode ("fSsgOBouQBk7KQYOTDo="));

		// Only Enemy4 gets these two extra coroutines, which are started by decoded names.
		if (typeEnemy == TypeEnemy.Enemy4) {
			StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IRF1ZgM8Og0USQ=="));
			StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IRF1Zh0nLRo1aiY8Ixw="));
		}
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
		if (col.CompareTag (EncryptManager.getInstance ().decode ("ezw6LwM="))) {
			// Records this enemy on the brick so the brick's script can reach it. OnTriggerExit2D
			// clears it only if the brick still points to this enemy, so another enemy's record is
			// not wiped.
			col.gameObject.GetComponent<Brick_Item_Controller> ().enemyOnBrick = gameObject;
		} else if (col.CompareTag (EncryptManager.getInstance ().decode ("fCA2IRE=")) || col.CompareTag (EncryptManager.getInstance ().decode ("fCA2IRFz"))) {
			// Only a running Enemy2 kills other enemies on contact, using their head-hit death.
			if (typeEnemy == TypeEnemy.Enemy2 && enemyRuaRunning) {
				PriraDor.SoundManager.EnemyDie ();
				col.GetComponent<EnemyController> ().EnemyDie_TriggerHead ();
			}
		} 
	} 

	void OnTriggerExit2D (Collider2D col)
	{  
		if (col.CompareTag (EncryptManager.getInstance ().decode ("ezw6LwM=")) && col.gameObject.GetComponent<Brick_Item_Controller> ().enemyOnBrick == gameObject) {
			col.gameObject.GetComponent<Brick_Item_Controller> ().enemyOnBrick = null;
		} 
	} 

	// Update is called once per frame
	void Update ()
	{
		if (!enemyDie) {
			if (!startRun) {
				// The start threshold follows the camera: with the right marker at 3 and the
				// camera at 10, it is 14.88, so an enemy at x 14.5 starts.
				postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 1.88f;

				if (postCamera_StartRun >= transform.localPosition.x) {
					// EnemyStartRun is also called in the frame that starts the run, so movement
					// begins at once.
					EnemyStartRun ();
					startRun = true;
				}
			} else {
				EnemyStartRun ();

				if (enemyCanDoiHuong) {
					// The ledge probe drops 0.28 from the leading edge. A null collider means
					// there is no ground ahead, so the direction, the sprite's X scale and both
					// probe signs flip together.
					RaycastHit2D hit = Physics2D.Linecast (new Vector3 (transform.position.x - box2d.size.x * revert, transform.position.y), new Vector3 (transform.position.x - box2d.size.x * revert, transform.position.y - 0.28f), groundMask); 
					if (hit.collider == null) { 
						normalizedHorizontalSpeed = -normalizedHorizontalSpeed;

						transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
						revertBrick = revertBrick * -1;
						revert = revert * -1;
					}
				}

				// The wall probe spans from 0.28 below to 0.1 above at the brick offset, and it
				// runs for every kind, not only when enemyCanDoiHuong is set.
				RaycastHit2D hit1 = Physics2D.Linecast (new Vector3 (transform.position.x - box2d.size.x * revertBrick, transform.position.y - 0.28f), new Vector3 (transform.position.x - box2d.size.x * revertBrick, transform.position.y + 0.1f), groundMaskBrick); 
				if (hit1.collider != null) { 
					normalizedHorizontalSpeed = -normalizedHorizontalSpeed;

					transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
					revertBrick = revertBrick * -1;
					revert = revert * -1;
				}
			}
		}
	}

	IEnumerator DestroyWhenOut ()
	{
		while (true) {
			yield return new WaitForSeconds (3.6f);
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
			// Either test alone is enough here: being at or left of the left edge minus 4.38, or
			// being at or below the camera's Y.
			postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
			// Like the bullets, an enemy that leaves the view is marked dead and destroyed.
			if (postCamera_EnemyOutX >= transform.localPosition.x || postCamera_EnemyOutY >= transform.localPosition.y) {
				enemyDie = true;
				Destroy (gameObject);
				yield break;
			}
		} 
	}


	private void EnemyStartRun ()
	{
		// Enemy3 gets a new random upward speed each time it is grounded, so it hops, while Enemy
		// and Enemy2 zero their Y speed on the ground and only walk. Enemy4 matches no branch, so
		// the controller never moves it here.
		if (typeEnemy == TypeEnemy.Enemy3) {
			if (_controller.isGrounded) {
				int jumpbig = UnityEngine.Random.Range (2, posEnemy3FlyMax);
				// For example, gravity -25 with jumpbig 3 gives sqrt(75) ≈ 8.66 units per second
				// of upward speed.
				_velocity.y = Mathf.Sqrt (jumpbig * 1f * -gravity);
			}
			var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
			_velocity.x = Mathf.Lerp (_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
			_velocity.y += gravity * Time.deltaTime;
			_controller.move (_velocity * Time.deltaTime);
			_velocity = _controller.velocity;
		} else if (typeEnemy == TypeEnemy.Enemy) {
			if (_controller.isGrounded) {
				_velocity.y = 0;
			}
			var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
			_velocity.x = Mathf.Lerp (_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
			_velocity.y += gravity * Time.deltaTime;
			_controller.move (_velocity * Time.deltaTime);
			_velocity = _controller.velocity;
		} else if (typeEnemy == TypeEnemy.Enemy2) {
			if (_controller.isGrounded) {
				_velocity.y = 0;
			}
			var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
			_velocity.x = Mathf.Lerp (_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
			_velocity.y += gravity * Time.deltaTime;
			_controller.move (_velocity * Time.deltaTime);
			_velocity = _controller.velocity;
		}
	} 

	IEnumerator EnemyStartDestroy ()
	{
		yield return new WaitForSeconds (1.1f);
		Destroy (gameObject);
	}

	public void EnemyDie_TriggerHead ()
	{
		// Scores by kind, then takes the enemy out of collision and hands it to Rigidbody2D
		// physics with a push and a spin; for Enemy4 it also stops its movement coroutines by
		// name.
		enemyDie = true; 
		PriraDor.SoundManager.EnemyFly_Die ();
		if (typeEnemy == TypeEnemy.Enemy) {
			MainScene.Instance.InstanceTextScore (100, transform.position);
		} else if (typeEnemy == TypeEnemy.Enemy2) {
			MainScene.Instance.InstanceTextScore (200, transform.position);
		} else if (typeEnemy == TypeEnemy.Enemy3) {
			MainScene.Instance.InstanceTextScore (300, transform.position);
			_animator.Play (EncryptManager.getInstance ().decode ("fCA2IRFyZgo6KQ=="));
		} else if (typeEnemy == TypeEnemy.Enemy4) {
			StopCoroutine (EncryptManager.getInstance ().decode ("fCA2IRF1ZgM8Og0USQ=="));
			StopCoroutine (EncryptManager.getInstance ().decode ("fCA2IRF1ZgM8Og0FVjk9"));
			MainScene.Instance.InstanceTextScore (300, transform.position);
			_animator.Play (EncryptManager.getInstance ().decode ("fCA2IRF1Zgo6KQ=="));
		}
			
		// int.MinValue sets only the highest bit of the mask, leaving the controller with just
		// layer 31 as a platform before it is destroyed.
		_controller.platformMask = int.MinValue; 

		// EnemyDie_TriggerHead, Enemy1Die, Enemy3Die and Enemy4Die all switch off child 0, so
		// these enemies need at least one child.
		transform.GetChild (0).gameObject.SetActive (false); 
		GetComponent<BoxCollider2D> ().enabled = false; 

		GetComponent<tk2dSprite> ().SortingOrder = 5;
		Destroy (_controller); 
		// The object must already have a Rigidbody2D; making it non-kinematic with a gravity scale
		// of 1 lets Unity physics move it from here on.
		GetComponent<Rigidbody2D> ().isKinematic = false;
		GetComponent<Rigidbody2D> ().gravityScale = 1;
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (15, 26));
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 1f);
		GetComponent<Rigidbody2D> ().AddTorque (-126f);  
		StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IRESTS8hOCwkSjohIxE="));
	}

	public void EnemyDie (bool enemy2Left)
	{
		// Routes a hit to the death for this kind; only Enemy2 uses enemy2Left, to choose the
		// direction it is sent.
		if (typeEnemy == TypeEnemy.Enemy) {
			Enemy1Die ();
		} else if (typeEnemy == TypeEnemy.Enemy2) { 
			Enemy2Die (enemy2Left);
		} else if (typeEnemy == TypeEnemy.Enemy3) {
			Enemy3Die ();
		} else if (typeEnemy == TypeEnemy.Enemy4) {
			Enemy4Die ();
		}
	} 

	public void Enemy1Die ()
	{
		PriraDor.SoundManager.EnemyDie (); 
		GetComponent<BoxCollider2D> ().enabled = false; 
		transform.GetChild (0).gameObject.SetActive (false);  
		enemyDie = true;
		MainScene.Instance.InstanceTextScore (100, transform.position);
		_animator.Play (EncryptManager.getInstance ().decode ("XCA2IRFwZiMyPFkeXSc2"));
		StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IRESTS8hOCwkSjohIxE="));
	}

	public void Enemy3Die ()
	{
		PriraDor.SoundManager.EnemyFly_Die ();
		GetComponent<BoxCollider2D> ().enabled = false;
		transform.GetChild (0).gameObject.SetActive (false);
		enemyDie = true;
		MainScene.Instance.InstanceTextScore (300, transform.position);
		_animator.Play (EncryptManager.getInstance ().decode ("fCA2IRFyZgo6KQ=="));
		StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IRESTS8hOCwkSjohIxE="));
	}

	public void Enemy2Die (bool enemy2Left)
	{
		PriraDor.SoundManager.EnemyDie ();
		_animator.Play (EncryptManager.getInstance ().decode ("XCA2IRFzZiMyPFkeXSc2"));
		// Hits within 0.18 seconds of an accepted one are ignored, apart from the sound and
		// animation above.
		if (enemyRuaReady) {
			enemyRuaReady = false;
			// An accepted hit on a moving Enemy2 stops it, since enemyDie halts Update, and
			// reshapes child 0's collider to a 0.48 square set 0.1 lower.
			if (!enemyDie) {
				transform.GetChild (0).GetComponent<BoxCollider2D> ().offset = new Vector2 (0, -0.1f);
				transform.GetChild (0).GetComponent<BoxCollider2D> ().size = new Vector2 (0.48f, 0.48f);
				enemyDie = true;

				enemyRuaRunning = false;
				enemyRuaIsVer2 = true;
			} else if (enemyDie) {
				// An accepted hit on a stopped Enemy2 sends it running at runSpeed 32. When
				// enemy2Left is true it ends up moving toward negative X; otherwise toward
				// positive X. The turn flips the same four values as a wall turn, and alternating
				// accepted hits toggle the enemy between stopped and running.
				StartCoroutine (EncryptManager.getInstance ().decode ("eiYyIg8keyErDwctVSc3KRo="));
				enemyDie = false;
				enemyRuaRunning = true;

				runSpeed = 32;
				if (enemy2Left) {
					if (normalizedHorizontalSpeed > 0) {
						normalizedHorizontalSpeed = -normalizedHorizontalSpeed; 
						transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
						revertBrick = revertBrick * -1;
						revert = revert * -1;
					}
				} else {
					if (normalizedHorizontalSpeed < 0) {
						normalizedHorizontalSpeed = -normalizedHorizontalSpeed; 
						transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
						revertBrick = revertBrick * -1;
						revert = revert * -1;
					}
				}
			}
			StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IRETTC8BKQklQA=="));
		}
	}

	IEnumerator EnemyRuaReady ()
	{
		yield return new WaitForSeconds (0.18f);
		enemyRuaReady = true;
	}

	IEnumerator ChangeBoxCollider ()
	{
		yield return new WaitForSeconds (0.31f);
		// After 0.31 seconds, child 0's collider becomes a flat 0.4 × 0.1 box set 0.128 up.
		transform.GetChild (0).GetComponent<BoxCollider2D> ().offset = new Vector2 (0, 0.128f);
		transform.GetChild (0).GetComponent<BoxCollider2D> ().size = new Vector2 (0.4f, 0.1f);
	}


	IEnumerator Enemy4_MoveUp ()
	{
		// Moves 0.012 every 0.008 seconds, so a range of 1.2 units takes 100 steps each way.
		float posAdd = 0.012f;
		enemy4Up = true;
		while (true) { 
			yield return new WaitForSeconds (0.008f);
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			// MoveUp and MoveDown start each other, so Enemy4 moves up and down in a loop until
			// Enemy4Die or EnemyDie_TriggerHead stops both by name.
			if (transform.localPosition.y >= posEnemy4Max) {
				StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IRF1ZgM8Og0FVjk9"));
				yield break;
			}
		}
	}

	IEnumerator Enemy4_MoveDown ()
	{
		// Records the current direction of travel, which Enemy4_Shoot reads.
		enemy4Up = false;

		float posAdd = 0.012f;
		while (true) { 
			yield return new WaitForSeconds (0.008f);
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - posAdd, 0);
			if (transform.localPosition.y <= posEnemy4Min) {
				StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IRF1ZgM8Og0USQ=="));
				yield break;
			}
		}
	}

	public void Enemy4Die ()
	{
		GetComponent<BoxCollider2D> ().enabled = false;
		// Coroutines started by a string can be stopped with the same string, which is why the
		// decoded names must match those used to start them.
		StopCoroutine (EncryptManager.getInstance ().decode ("fCA2IRF1ZgM8Og0USQ=="));
		StopCoroutine (EncryptManager.getInstance ().decode ("fCA2IRF1ZgM8Og0FVjk9"));
		transform.GetChild (0).gameObject.SetActive (false);
		enemyDie = true;
		PriraDor.SoundManager.EnemyFly_Die ();
		MainScene.Instance.InstanceTextScore (300, transform.position);
		_animator.Play (EncryptManager.getInstance ().decode ("fCA2IRF1Zgo6KQ=="));
		StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IRESTS8hOCwkSjohIxE="));
	}

	IEnumerator Enemy4_StartShoot ()
	{
		while (true) {
			yield return new WaitForSeconds (2.2f);
			// Every 2.2 seconds it shoots, but only while inside the shooting band, after it
			// has started running and while it is alive.
			if (transform.localPosition.y >= posEnemyShootMin) {
				if (transform.localPosition.y <= posEnemyShootMax) {
					if (startRun && !enemyDie) {
						// The same decoded string names both a coroutine and an animation clip.
						StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IRF1Zh07Iwc1"));
						_animator.Play (EncryptManager.getInstance ().decode ("fCA2IRF1Zh07Iwc1"));

						StartCoroutine (EncryptManager.getInstance ().decode ("fCA2IRF1Zg89JQUgTSc8Ii4tQA=="));
					}
				}
			}
		}

	}

	IEnumerator Enemy4_Shoot ()
	{
		yield return new WaitForSeconds (0.26f);

		PriraDor.SoundManager.EnemyShoot ();
		// Position is set before parenting, while the bullet has no parent, so the enemy's local
		// coordinates are applied as world coordinates. The later parent assignment keeps that
		// world position.
		GameObject bullet_ins = (GameObject)Instantiate (MainScene.Instance.bulletEnemy4, Vector3.zero, Quaternion.identity);
		Transform bullet_ins_trans = bullet_ins.transform;
		if (enemy4Up) {
			bullet_ins_trans.localPosition = new Vector3 (transform.localPosition.x - 0.6f, transform.localPosition.y - 0.18f, 0);
		} else {
			bullet_ins_trans.localPosition = new Vector3 (transform.localPosition.x - 0.6f, transform.localPosition.y - 0.18f, 0);
		}
		bullet_ins_trans.parent = MainScene.Instance.Ins_Obj_Parent.transform; 
	}

	IEnumerator Enemy4_AnimationFly ()
	{
		yield return new WaitForSeconds (0.526f);

		// Plays a clip by decoded name 0.526 seconds after the shot sequence begins.
		_animator.Play (EncryptManager.getInstance ().decode ("fCA2IRF1Zgg/NQ=="));
	}
}
