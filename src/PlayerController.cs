/*
 * Runs a 2D platformer player. Each frame it reads the arrow keys and the on-screen button flags,
 * eases horizontal velocity toward a target, applies gravity and moves through the Prime31
 * CharacterController2D, then clamps the player and scrolls the camera. Power-up, damage and
 * level-exit state is kept in static GameContex flags and MainScene.Instance fields. Update reads
 * them to pick animations, while trigger handlers and line casts change them. The buttons
 * registered in Start only set flags or velocity, and Update acts on them on its next frame.
 * Deaths and level exits hand control to coroutines that block input through
 * MainScene.Instance.isStopClick and then reload or advance the level. Tags, animation clips and
 * coroutine names are all strings passed through EncryptManager decode.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using PriraDor;

public class PlayerController : MonoBehaviour
{

	#region Exposed members

	/// <summary>
	/// Target horizontal direction: 0.66 for right, -0.66 for left, 0 for idle. Update multiplies
	/// it by runSpeed to get the velocity it eases toward, e.g. 0.66 * 6 = 3.96 units per second.
	/// </summary>
	[HideInInspector]
		private float
		normalizedHorizontalSpeed;
		/// <summary>
		/// Must stay negative, because every jump formula takes Mathf.Sqrt of a product with
		/// -gravity and would give NaN for a positive value.
		/// </summary>
		public float gravity = -25f;

		public float runSpeed = 6f;
		/// <summary>
		/// Lerp rates per second used by Update: groundDamping while grounded, inAirDamping while
		/// airborne.
		/// </summary>
		public float groundDamping = 2f;
		public float inAirDamping = 5f;
		/// <summary>
		/// Jump speed is Mathf.Sqrt(1.8 * jumpHeight * -gravity), e.g. sqrt(1.8 * 2 * 25) ≈ 9.49 at
		/// the default and sqrt(54) ≈ 7.35 once a pickup or hit sets it to 1.2.
		/// </summary>
		public float jumpHeight = 2f;
		/// <summary>
		/// Destroyed on death and on pipe entry, so Update stops using it once playerDie or
		/// isTriggerMatCong is set.
		/// </summary>
		public Prime31.CharacterController2D _controller;
		private tk2dSpriteAnimator _animator;
		private RaycastHit2D _lastControllerColliderHit;
		/// <summary>
		/// Per-frame velocity. Update overwrites it with the controller's resolved velocity after
		/// each move, and the jump buttons write its y directly between frames.
		/// </summary>
		public Vector3 _velocity;
		/// <summary>
		/// Leftmost x the player may reach; Update clamps to it and raises it only as the camera
		/// scrolls right.
		/// </summary>
		private float postLeftCamera_Cache;

		/// <summary>
		/// Falling below this y kills the player.
		/// </summary>
		private float postPlayer_DieY;
		/// <summary>
		/// Short invulnerability after losing a power-up; enemy contact is ignored until
		/// Finish_BaoVe clears it.
		/// </summary>
		private bool baovePlayer = false;

		public bool playerDie = false;
		public GameObject bullet_Obj;
		/// <summary>
		/// Shot cooldown gate, reopened by ReadyShootAgain after 0.268 s.
		/// </summary>
		bool readyShootAgain = true;
		private float yLineCastChange = 0;

		/// <summary>
		/// True while the shoot button is held; it overrides Update's movement animation.
		/// </summary>
		private bool isShoot = false;
		private bool isPlayerJumpX2 = false;
		/// <summary>
		/// Set by a grounded jump press; allows one boosted jump, either from holding
		/// (Btn_PlayerJumpPress) or from a second press.
		/// </summary>
		public bool isOkPressX2 = false;
		private int timePressJump = 0;

		/// <summary>
		/// When not null, the right and down buttons ask its MatCongController whether they may
		/// enter it.
		/// </summary>
		public GameObject matCongTrigger;

		/// <summary>
		/// Once set, Update no longer drives movement, so the pipe coroutines alone move the
		/// player.
		/// </summary>
		private bool isTriggerMatCong = false;
		public GameObject shieldObj;
		/// <summary>
		/// Open for 0.268 s after a grounded jump press; a second press inside it gives the boosted
		/// jump.
		/// </summary>
		private bool jumpX2ClickDup = false;

		#endregion
		#region Properties

		#endregion
		#region MonoBehaviour lifecycle

		void Awake ()
		{
				// Death height is the camera's left post y plus the camera y, minus 0.5;
				// MainScene.Instance must already exist during Awake.
				postPlayer_DieY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y - 0.5f;
				_animator = GetComponent<tk2dSpriteAnimator> ();
		
		
				// listen to some events for illustration purposes
				_controller = GetComponent<Prime31.CharacterController2D> ();
				// The controller reports collisions and triggers through these events, which are
				// handled below.
				_controller.onControllerCollidedEvent += onControllerCollider;
				_controller.onTriggerEnterEvent += onTriggerEnterEvent;
				_controller.onTriggerExitEvent += onTriggerExitEvent;

		}

		void Start ()
		{
				// Initial left limit is the left post x plus the camera x plus 0.198; Update
				// recomputes it later with an offset of 0.1.
				postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.198f;
				// Down listeners set flags or velocity that Update reads; up listeners clear them.
				MainScene.Instance.btn_PlayerLeft.onDown.AddListener (Btn_PlayerLeftDown); 
				MainScene.Instance.btn_PlayerRight.onDown.AddListener (Btn_PlayerRightDown); 
				MainScene.Instance.btn_PlayerJump.onDown.AddListener (Btn_PlayerJumpDown); 
				MainScene.Instance.btn_PlayerDown.onDown.AddListener (Btn_PlayerDownDown); 
				MainScene.Instance.btn_PlayerShoot.onDown.AddListener (Btn_PlayerShootDown); 

				MainScene.Instance.btn_PlayerLeft.onUp.AddListener (Btn_PlayerLeftUp); 
				MainScene.Instance.btn_PlayerRight.onUp.AddListener (Btn_PlayerRightUp); 
				MainScene.Instance.btn_PlayerJump.onUp.AddListener (Btn_PlayerJumptUp); 
				// Each onPressed call adds one to timePressJump, and the boosted jump fires on the
				// twelfth call.
				MainScene.Instance.btn_PlayerJump.onPressed.AddListener (Btn_PlayerJumpPress); 
				MainScene.Instance.btn_PlayerDown.onUp.AddListener (Btn_PlayerDownUp); 
				MainScene.Instance.btn_PlayerShoot.onUp.AddListener (Btn_PlayerShootUp); 
		}


		/// <summary>
		/// Flat ground (normal.y == 1) returns at once, and any other hit falls through with no
		/// effect.
		/// </summary>
		void onControllerCollider (RaycastHit2D hit)
		{
				// bail out on plain old ground hits cause they arent very interesting
				if (hit.normal.y == 1f)
						return;
		}

		void onTriggerEnterEvent (Collider2D col)
		{
		}
		
		
		void onTriggerExitEvent (Collider2D col)
		{
		}

		/// <summary>
		/// Chooses a reaction from the collider's tag. Each pickup branch shows 1000 score text at
		/// the item's position, destroys the item and parents a fresh effect at the player's
		/// origin.
		/// </summary>
		void OnTriggerEnter2D (Collider2D col)
		{
				if (col.tag == EncryptManager.getInstance ().decode ("dy8+EzgpViA0OAc=")) {//Trigger Nam  
						PriraDor.SoundManager.ToSupper ();
						GameContex.isSupperMario = true;
						// Lifts the player 0.06 units as it switches to the super state and plays
						// the matching clip.
						transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + 0.06f, 0);
						MainScene.Instance.InstanceTextScore (1000, col.transform.position);
						_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZj0mPBgkSxE5OQUx"));
						jumpHeight = 1.2f;

						Destroy (col.gameObject);
						GameObject go = (GameObject)Instantiate (MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
						Transform ts = go.transform;
						ts.parent = transform;
						ts.localPosition = Vector3.zero;
						
				} else if (col.tag == EncryptManager.getInstance ().decode ("cSEy")) { //Trigger Ban Ngoi Sao
						// A pickup while already super grants shooting; otherwise it acts like the
						// previous pickup but lifts by 0.05.
						if (GameContex.isSupperMario) {
								PriraDor.SoundManager.Trigger_Item ();
								GameContex.isShooting = true;
								MainScene.Instance.InstanceTextScore (1000, col.transform.position);
								_animator.Play (EncryptManager.getInstance ().decode ("Wzs/IA01ZiQmIRg="));
						} else {
								PriraDor.SoundManager.ToSupper ();
								GameContex.isSupperMario = true;
								transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + 0.05f, 0);
								MainScene.Instance.InstanceTextScore (1000, col.transform.position);
								_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZj0mPBgkSxE5OQUx"));
								jumpHeight = 1.2f;
						}
						Destroy (col.gameObject);
						GameObject go = (GameObject)Instantiate (MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
						Transform ts = go.transform;
						ts.parent = transform;
						ts.localPosition = Vector3.zero;
				} else if (col.tag == EncryptManager.getInstance ().decode ("ai88")) {//Trigger Lahoa
						PriraDor.SoundManager.Trigger_Item ();
						// Turns on the shield flag, and Update's animation choice then favours the
						// shield clips first.
						GameContex.isShield = true;
						MainScene.Instance.InstanceTextScore (1000, col.transform.position);
						_animator.Play (EncryptManager.getInstance ().decode ("SjoyPjcrTCMj"));
						Destroy (col.gameObject);
						transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + 0.05f, 0);
						StartCoroutine (EncryptManager.getInstance ().decode ("ays+Ix4kaiY6KQQlajoyPg==")); //Khoi tao hieu ung chan cho player
						GameObject go = (GameObject)Instantiate (MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
						Transform ts = go.transform;
						ts.parent = transform;
						ts.localPosition = Vector3.zero;
				} else if (col.tag == EncryptManager.getInstance ().decode ("eiEnDwc=")) { //Trigger CoTray
						PriraDor.SoundManager.KeoCo ();
						// Looks up a scene object by a decoded prefix plus the current level
						// number, so that object's name must end with the level number, or go is
						// null.
						GameObject go = GameObject.Find (EncryptManager.getInstance ().decode ("dS8QIyQkTys/") + GameContex.curLevel);
						go.GetComponent<CotCoControler> ().LaCo_MoveDown ();
		
						StartCoroutine (EncryptManager.getInstance ().decode ("aSIyNQ0zbic9"));			
						// Sets the level to load next as one above the current one.
						GameContex.nextLevel = GameContex.curLevel + 1;

			
				} else if (col.tag == EncryptManager.getInstance ().decode ("cSEyDQYVUScn") || col.tag == EncryptManager.getInstance ().decode ("ezs/IA01fCA2IRE=")) {//Trigger  Enemy
						// Contact with an enemy tag does nothing while the short invulnerability
						// lasts.
						if (!baovePlayer) {
								if (GameContex.isShield) {// Neu nhan vat co Bao Ve
										// With a shield, the enemy's EnemyHoaController is killed
										// instead of the player being hurt.
										col.gameObject.GetComponent<EnemyHoaController> ().EnemyHoa_Die ();
								} else {
										GameContex.isShooting = false;
										// A super player drops to small, loses shooting and gets 1
										// s of invulnerability with shieldObj shown; a small
										// player dies.
										if (GameContex.isSupperMario) { //Neu la Super Man
												_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZiM6IgEeUCo/KQ=="));
												GameContex.isSupperMario = false;
												transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + 0.05f, 0);
												PriraDor.SoundManager.ToSmall ();
												jumpHeight = 1.2f;
												baovePlayer = true;
												shieldObj.SetActive (true);
												StartCoroutine (EncryptManager.getInstance ().decode ("fyc9JRspZgwyIz4k"));
										} else {
												// Death turns off the collider and the controller
												// and hands the body to Rigidbody2D physics with a
												// push and spin, so it tumbles off screen.
												GetComponent<BoxCollider2D> ().enabled = false;
												GetComponent<tk2dSprite> ().SortingOrder = 5;
												playerDie = true;
												Destroy (_controller);
												GetComponent<Rigidbody2D> ().isKinematic = false;
												GetComponent<Rigidbody2D> ().gravityScale = 1.0f;
												GetComponent<Rigidbody2D> ().AddForce (new Vector2 (5.0f, 6.0f)); 	
												GetComponent<Rigidbody2D> ().velocity = new Vector2 (1.0f, 3.0f);
												GetComponent<Rigidbody2D> ().AddTorque (-26.0f);
										}
								}
						}
				}
		}

	
		/// <summary>
		/// Ends the post-hit invulnerability after 1 s and hides the shield visual.
		/// </summary>
		IEnumerator Finish_BaoVe ()
		{
				yield return new WaitForSeconds (1.0f);
				shieldObj.SetActive (false);
				baovePlayer = false;
		}
		
		/// <summary>
		/// Normal movement runs only while alive and outside a pipe. Once dead, each frame replays
		/// the death clip and restarts the death coroutine, which does its work only while
		/// isStopClick is still false.
		/// </summary>
		void Update ()
		{

				if (!playerDie && !isTriggerMatCong) {
						// Zeroes y on the ground so gravity does not keep adding speed while
						// standing.
						if (_controller.isGrounded)
								_velocity.y = 0;
						
						// Keyboard and on-screen flags are combined; right wins when both
						// directions are held.
						if (Input.GetKey (KeyCode.RightArrow) || MainScene.Instance.isPlayerRight) {
								normalizedHorizontalSpeed = 0.66f;
								// Facing is the sign of localScale.x, flipped here; shooting and
								// stomp-kill direction read it later.
								if (transform.localScale.x < 0f)
										transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				
								// Animation priority is shield, then shooting, then super, then
								// small; the same order is repeated for left, idle and jump.
								if (_controller.isGrounded) {
										if (GameContex.isShield) {
												_animator.Play (EncryptManager.getInstance ().decode ("SjoyPjczTCA="));
										} else if (GameContex.isShooting) {
												_animator.Play (EncryptManager.getInstance ().decode ("Wzs/IA01ZjwmIg=="));
										} else if (GameContex.isSupperMario) {
												_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZj0mPBgkSxEhOQY="));
										} else {
												_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZiM6IgEeSzs9"));		
										}
								}
						} else if (Input.GetKey (KeyCode.LeftArrow) || MainScene.Instance.isPlayerLeft) {
								normalizedHorizontalSpeed = -0.66f;
								if (transform.localScale.x > 0f)
										transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				
								if (_controller.isGrounded) {
										if (GameContex.isShield) {
												_animator.Play (EncryptManager.getInstance ().decode ("SjoyPjczTCA="));
										} else if (GameContex.isShooting) {
												_animator.Play (EncryptManager.getInstance ().decode ("Wzs/IA01ZjwmIg=="));
										} else if (GameContex.isSupperMario) {
												_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZj0mPBgkSxEhOQY="));
										} else {
												_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZiM6IgEeSzs9"));		
										}
								}
						} else {
								normalizedHorizontalSpeed = 0;
								if (_controller.isGrounded) {
										// When idle on the ground, x velocity is set to zero at
										// once instead of easing to a stop.
										_velocity.x = 0;
										if (GameContex.isShield) {
												_animator.Play (EncryptManager.getInstance ().decode ("SjoyPjcoXSI2"));
										} else if (GameContex.isShooting) {
												_animator.Play (EncryptManager.getInstance ().decode ("Wzs/IA01Zic3IA0="));
										} else if (GameContex.isSupperMario) {
												_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZj0mPBgkSxE6KAQk"));
										} else {
												_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZiM6IgEeUCo/KQ=="));		
										}
								}
						}

						if (isShoot) { 
								_animator.Play (EncryptManager.getInstance ().decode ("Wzs/IA01Zj07Iwc1"));
						}

						// we can only jump whilst grounded
						if ((_controller.isGrounded && Input.GetKeyDown (KeyCode.UpArrow)) || (_controller.isGrounded && MainScene.Instance.isPlayerJump)) {
								_velocity.y = Mathf.Sqrt (1.8f * jumpHeight * -gravity);
								if (GameContex.isShield) {
										_animator.Play (EncryptManager.getInstance ().decode ("SjoyPjcrTCMj"));
								} else if (GameContex.isShooting) {
										_animator.Play (EncryptManager.getInstance ().decode ("Wzs/IA01ZiQmIRg="));
								} else if (GameContex.isSupperMario) {
										_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZj0mPBgkSxE5OQUx"));
								} else {
										_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZiM6IgEeUzs+PA=="));		
								}
								MainScene.Instance.isPlayerJump = false;
						}

						// apply gravity before moving
						float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
						_velocity.x = Mathf.Lerp (_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
						// Gravity acts at 80% strength, so the default -25 adds -20 units per
						// second each second.
						_velocity.y += gravity * 0.8f * Time.deltaTime;
						
						// Holding down on the ground triples the downward speed and lets the
						// controller drop through one-way platforms for this frame.
						if (_controller.isGrounded && Input.GetKey (KeyCode.DownArrow)) {
								_velocity.y *= 3f;
								_controller.ignoreOneWayPlatformsThisFrame = true;
						}

						// The controller takes a displacement, so velocity is scaled by the frame
						// time.
						_controller.move (_velocity * Time.deltaTime);


			
						// The camera follows only when not moving left and only once the player
						// passes its x, so it never scrolls back; the left limit moves with it.
						if (normalizedHorizontalSpeed >= 0) {//Neu dang chay sang phai
								// after moving, adjust camera position if the player is within the region
								if (gameObject.transform.localPosition.x >= MainScene.Instance.cameraObj.localPosition.x) {
										MainScene.Instance.cameraObj.localPosition = new Vector3 (gameObject.transform.localPosition.x, MainScene.Instance.cameraObj.localPosition.y, -10);
										postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.1f;
								}
						}

						// Stops the player going past the left limit, so it cannot go behind the
						// camera.
						if (gameObject.transform.localPosition.x < postLeftCamera_Cache) {//Neu bi bat ra khoi camera
								gameObject.transform.localPosition = new Vector3 (postLeftCamera_Cache, gameObject.transform.localPosition.y, 0);
						}

						// grab our current _velocity to use as a base for all calculations
						_velocity = _controller.velocity;


			
			
						if (transform.localPosition.y < postPlayer_DieY && !isTriggerMatCong) { //Roi xuong vuc play bi die
								playerDie = true;
						}
			
						//Check va cham Enemy
						for (int i = -1; i < 2; i++) {
								RaycastHit2D hitCastPlayer = Physics2D.Linecast (new Vector2 (transform.position.x - 0.126f * i, transform.position.y + 0.21f), new Vector2 (transform.position.x - 0.126f * i, transform.position.y - 0.438f), MainScene.Instance.layerEnemy);
								Debug.DrawLine (new Vector2 (transform.position.x - 0.126f * i, transform.position.y + 0.21f), new Vector2 (transform.position.x - 0.126f * i, transform.position.y - 0.438f), Color.blue);
								if (hitCastPlayer) {
										if (hitCastPlayer.collider != null) {
												if (hitCastPlayer.collider.transform.gameObject.layer == 14 && hitCastPlayer.collider.transform.gameObject.tag == EncryptManager.getInstance ().decode ("USsyKDckVys+NQ==")) {//Va cham voi Enemy san duoc
														// The && binds before ||, so this is true when the
														// player is airborne over a live enemy or touching
														// an already dead one.
														if (!_controller.isGrounded && !hitCastPlayer.collider.transform.parent.GetComponent<EnemyController> ().enemyDie || hitCastPlayer.collider.transform.parent.GetComponent<EnemyController> ().enemyDie) {//Player ngieng nguoi chet
																if (!GameContex.isShield && !baovePlayer) {
																		if (hitCastPlayer) {
																				if (hitCastPlayer.collider != null) {
																						if (!_controller.isGrounded && !hitCastPlayer.collider.transform.parent.GetComponent<EnemyController> ().enemyDie || hitCastPlayer.collider.transform.parent.GetComponent<EnemyController> ().enemyDie) {//Player ngieng nguoi chet
																								// Stomp bounce: sqrt(0.268 * 2 * 25) ≈ 3.66 at the
																								// default jumpHeight. It is applied with an
																								// immediate extra move, then the enemy is killed
																								// with a direction taken from facing.
																								_velocity.y = Mathf.Sqrt (0.268f * jumpHeight * -gravity);
																								_controller.move (_velocity * Time.deltaTime);
																								if (!playerDie) {
																										if (transform.localScale.x < 0f)
																												hitCastPlayer.collider.transform.parent.GetComponent<EnemyController> ().EnemyDie (true);
																										else
																												hitCastPlayer.collider.transform.parent.GetComponent<EnemyController> ().EnemyDie (false);
																								}
																						}
																				}
																		}
																} else if (GameContex.isShield) {//tru nguoi nam la danh trung Enemy_Nam
																		// A shielded player kills the enemy through its
																		// head-hit path instead of stomping.
																		hitCastPlayer.collider.transform.parent.GetComponent<EnemyController> ().EnemyDie_TriggerHead ();
																}
														} 
												} else if (hitCastPlayer.collider.transform.gameObject.layer == 11) {
														// On layer 11 with one of two tags, a shield kills
														// the enemy. A live enemy then costs the super
														// state, or the player's life when small, unless the
														// player is invulnerable.
														if (hitCastPlayer.collider.transform.gameObject.tag == EncryptManager.getInstance ().decode ("fCA2IRE=") || hitCastPlayer.collider.transform.gameObject.tag == EncryptManager.getInstance ().decode ("fCA2IRFz")) {
																if (GameContex.isShield) {// Neu nhan vat co Bao Ve
																		hitCastPlayer.collider.transform.gameObject.GetComponent<EnemyController> ().EnemyDie_TriggerHead ();
																}
																if (!baovePlayer && !hitCastPlayer.collider.transform.gameObject.GetComponent<EnemyController> ().enemyDie) { // Player khong bao ve y thay ket queue game
																		GameContex.isShooting = false;
																		if (GameContex.isSupperMario) { //Neu la Super Man
																				_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZiM6IgEeUCo/KQ=="));
																				PriraDor.SoundManager.ToSmall ();
																				GameContex.isSupperMario = false;
																				jumpHeight = 1.2f;
																				baovePlayer = true;
																				shieldObj.SetActive (true);
																				StartCoroutine (EncryptManager.getInstance ().decode ("fyc9JRspZgwyIz4k"));
																		} else if (!hitCastPlayer.collider.transform.gameObject.GetComponent<EnemyController> ().enemyDie) { 
																				playerDie = true;
																				GetComponent<BoxCollider2D> ().enabled = false;
																				GetComponent<tk2dSprite> ().SortingOrder = 5;
																				Destroy (_controller);
																				GetComponent<Rigidbody2D> ().isKinematic = false;
																				GetComponent<Rigidbody2D> ().gravityScale = 1.0f;
																				GetComponent<Rigidbody2D> ().AddForce (new Vector2 (5.0f, 6.0f)); 	
																				GetComponent<Rigidbody2D> ().velocity = new Vector2 (1.0f, 3.0f);
																				GetComponent<Rigidbody2D> ().AddTorque (-26.0f);
																		}
																}
														}
												}
										}
								}
						} 
			

			
			
						// Three upward head casts. i = -1 starts 0.31 above at x offset 0, and i =
						// 0 and 1 start 0.2898 above at +0.155 and -0.155. All run down to 0.11
						// above, against mask_HeadTrigger.
						for (int i = -1; i < 2; i++) {
								float yLineCast;
								// The cast start height depends only on whether i is -1.
								if (i == -1) {
										yLineCast = 0.31f;		
								} else {
										yLineCast = 0.2898f;		
								}
								float yLineCast2;
								if (i == -1) {
										yLineCast2 = 0;		
								} else if (i == 0) {
										yLineCast2 = 0.155f;		
								} else {
										yLineCast2 = -0.155f;		
								}
				
								Debug.DrawLine (new Vector3 (transform.position.x + yLineCast2, transform.position.y + yLineCast), new Vector3 (transform.position.x + yLineCast2, transform.position.y + 0.18f), Color.white);
								RaycastHit2D hitCast = Physics2D.Linecast (new Vector3 (transform.position.x + yLineCast2, transform.position.y + yLineCast), new Vector3 (transform.position.x + yLineCast2, transform.position.y + 0.11f), MainScene.Instance.mask_HeadTrigger);
				
								if (hitCast.collider != null) {
										if (hitCast.collider.transform.tag == EncryptManager.getInstance ().decode ("ezw6LwM=")) {//Trigger ben Duoi dong su kien Head
												// Hitting a block from below cancels any pending
												// boosted jump.
												isOkPressX2 = false;
												jumpX2ClickDup = false;
												// readyHead lets only one of the three casts trigger
												// a block, then blocks head hits for 0.38 s until
												// ReadyHead reopens it.
												if (MainScene.Instance.readyHead) {
														_velocity.x = 0;
														hitCast.collider.transform.gameObject.GetComponent<Brick_Item_Controller> ().TriggerHead ();
														// While the block's het_item is false, an enemy
														// standing on it is killed and an item on it has its
														// direction changed.
														if (!hitCast.collider.transform.gameObject.GetComponent<Brick_Item_Controller> ().het_item) {
																if (hitCast.collider.transform.gameObject.GetComponent<Brick_Item_Controller> ().enemyOnBrick != null) {
																		hitCast.collider.transform.gameObject.GetComponent<Brick_Item_Controller> ().enemyOnBrick.GetComponent<EnemyController> ().EnemyDie_TriggerHead ();
																} 
																if (hitCast.collider.transform.gameObject.GetComponent<Brick_Item_Controller> ().namOnBrick != null) {
																		hitCast.collider.transform.gameObject.GetComponent<Brick_Item_Controller> ().namOnBrick.GetComponent<Item_Nam_Controller> ().Change_normalizedHorizontalSpeed ();
																}
														}
														MainScene.Instance.readyHead = false;
														StartCoroutine (EncryptManager.getInstance ().decode ("aysyKBEJXC83")); 
												}
										}
								}
						}
						
				} else if (playerDie) { //Player playerDie--
						// Both calls repeat every frame while dead; the coroutine's isStopClick
						// check keeps its effects to a single run.
						_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZiM6IgEeXSc2"));
						StartCoroutine (EncryptManager.getInstance ().decode ("aSIyNQ0zfSc2"));
				}
		}
		
		/// <summary>
		/// Reopens head hits on blocks after 0.38 s.
		/// </summary>
		IEnumerator ReadyHead ()
		{
				yield return new WaitForSeconds (0.38f);
				MainScene.Instance.readyHead = true;
		}
		
		/// <summary>
		/// After 15 s, starts a decoded-name coroutine and restores the clip from the remaining
		/// flags; shield is left out of this choice.
		/// </summary>
		IEnumerator RemoveShieldStar ()
		{
				yield return new WaitForSeconds (15.0f); 
				StartCoroutine (EncryptManager.getInstance ().decode ("aiY6KQQlajoyPjcVVggyIBsk")); 
				if (GameContex.isShooting) {
						_animator.Play (EncryptManager.getInstance ().decode ("Wzs/IA01Zic3IA0="));
				} else if (GameContex.isSupperMario) {
						_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZj0mPBgkSxE6KAQk"));
				} else {
						_animator.Play (EncryptManager.getInstance ().decode ("SSIyNQ0zZiM6IgEeUCo/KQ=="));		
				}
		}

		/// <summary>
		/// Clears the shield flag after a 1 s delay.
		/// </summary>
		IEnumerator ShieldStar_ToFalse ()
		{
				yield return new WaitForSeconds (1f);
				GameContex.isShield = false;
		}

		/// <summary>
		/// Every movement button is ignored while isStopClick is set, such as during death or a
		/// pipe.
		/// </summary>
		public void Btn_PlayerLeftDown ()
		{
				if (!MainScene.Instance.isStopClick) {
						MainScene.Instance.isPlayerLeft = true;
						PriraDor.SoundManager.PlayClickButton ();
				}
		}
		public void Btn_PlayerLeftUp ()
		{
				MainScene.Instance.isPlayerLeft = false;
		}
		
		public void Btn_PlayerRightDown ()
		{
				if (!MainScene.Instance.isStopClick) {
						PriraDor.SoundManager.PlayClickButton ();
						MainScene.Instance.isPlayerRight = true;
						// If a pipe trigger is set and its isNgang is true, the right button
						// enters it sideways, takes the target level from it and locks input.
						if (matCongTrigger != null) {
								if (matCongTrigger.GetComponent<MatCongController> ().isNgang) {
										PlayerTrigger_CongNgang ();
										GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController> ().numLevelNext;
										MainScene.Instance.isStopClick = true;
								}
						}
				}
		}
		public void Btn_PlayerRightUp ()
		{
				MainScene.Instance.isPlayerRight = false;
		}

		public void Btn_PlayerDownDown ()
		{
				if (!MainScene.Instance.isStopClick) {
						PriraDor.SoundManager.PlayClickButton ();
						// The same for pipes with isDoc true, entered with the down button.
						if (matCongTrigger != null) {
								if (matCongTrigger.GetComponent<MatCongController> ().isDoc) {
										PlayerTrigger_CongDoc ();
										GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController> ().numLevelNext;
										MainScene.Instance.isStopClick = true;
								}
						}
				}
		}
		public void Btn_PlayerDownUp ()
		{
		}
	
		
		/// <summary>
		/// A second press inside the window gives the boosted jump, sqrt(2 * 1.0692 * 25) ≈ 7.31
		/// minus one frame of gravity. This check comes before the grounded check, so the press
		/// that opens the window cannot also use it.
		/// </summary>
		public void Btn_PlayerJumpDown ()
		{
				if (!MainScene.Instance.isStopClick) {
						if (jumpX2ClickDup) {
								_velocity.y = Mathf.Sqrt (2f * 1.0692f * -gravity);
								_velocity.y += gravity * 0.8f * Time.deltaTime;
								isPlayerJumpX2 = true;
								isOkPressX2 = false;
								PriraDor.SoundManager.BigJump ();
								jumpX2ClickDup = false;
						}
						if (_controller.isGrounded) {
								isOkPressX2 = true; //lan dau cham dat kich hoat nhay X2
								jumpX2ClickDup = true;
								StartCoroutine (EncryptManager.getInstance ().decode ("aysyKBELTCMjFFoAXi86Ig=="));	
								PriraDor.SoundManager.Jump ();
						}
						// Update turns this flag into the normal jump on its next grounded frame.
						MainScene.Instance.isPlayerJump = true;
				}
		}

		/// <summary>
		/// Closes the double-press window 0.268 s after a grounded press.
		/// </summary>
		IEnumerator ReadyJumpX2Again ()
		{
				yield return new WaitForSeconds (0.268f);
				jumpX2ClickDup = false;
		}

		public void Btn_PlayerJumpPress ()
		{
				timePressJump++;
				// Fires only when the count is exactly 12, so at most once per hold until release
				// resets it. The boost is sqrt(2 * 1.0242 * 25) ≈ 7.16.
				if (!MainScene.Instance.isStopClick && timePressJump == 12) {
						if (!isPlayerJumpX2 && isOkPressX2) {
								_velocity.y = Mathf.Sqrt (2f * 1.0242f * -gravity);
								_velocity.y += gravity * 0.8f * Time.deltaTime;
								isPlayerJumpX2 = true;
								isOkPressX2 = false;
								PriraDor.SoundManager.BigJump ();
						}
				} 
		}

		/// <summary>
		/// Release clears every jump flag and the hold count, ready for the next press.
		/// </summary>
		public void Btn_PlayerJumptUp ()
		{
				isOkPressX2 = false;
				MainScene.Instance.isPlayerJump = false;
				isPlayerJumpX2 = false;
				timePressJump = 0;
		}

		public void Btn_PlayerShootDown ()
		{
				// Shooting needs the shooting power-up and an elapsed cooldown.
				if (!MainScene.Instance.isStopClick && GameContex.isShooting) {
						if (readyShootAgain) {
								GameObject go = (GameObject)Instantiate (bullet_Obj, Vector3.zero, Quaternion.identity);
								Transform ts = go.transform;
								PriraDor.SoundManager.PlayerShoot ();
								isShoot = true;
								// The bullet spawns 0.2 units ahead on the facing side and 0.16
								// below, moving at ±0.68.
								if (transform.localScale.x < 0f) {
										go.GetComponent<BulletPlayer_Controller> ().normalizedHorizontalSpeed = -0.68f;
										ts.localPosition = new Vector3 (transform.localPosition.x - 0.2f, transform.localPosition.y - 0.16f, 0);
								} else {
										go.GetComponent<BulletPlayer_Controller> ().normalizedHorizontalSpeed = 0.68f;
										ts.localPosition = new Vector3 (transform.localPosition.x + 0.2f, transform.localPosition.y - 0.16f, 0);
								}
								// Setting the parent keeps the world position set while the bullet
								// had no parent.
								ts.parent = MainScene.Instance.Ins_Obj_Parent.transform;
								// Locks further shots until the cooldown coroutine reopens them.
								readyShootAgain = false;
								StartCoroutine (EncryptManager.getInstance ().decode ("aysyKBESUSE8OCkmWCc9"));
						}
				}
		}
	
		public void Btn_PlayerShootUp ()
		{
				isShoot = false;
		}


		/// <summary>
		/// Shot cooldown of 0.268 s.
		/// </summary>
		IEnumerator ReadyShootAgain ()
		{
				yield return new WaitForSeconds (0.268f);
				readyShootAgain = true;
		}

		IEnumerator PlayerDie ()
		{
				// Setting isStopClick first makes repeated starts from Update do nothing after the
				// first.
				if (!MainScene.Instance.isStopClick) {
						MainScene.Instance.isStopClick = true;
						StartCoroutine (EncryptManager.getInstance ().decode ("aiY8OyooXgwyIgYkSw83IQcl"));	
			
						// Example: with 0 lives left, this gives -1, which triggers the game-over
						// reset to level 1, zero coins and score, and 6 lives.
						GameContex.numLifes -= 1;
						GameContex.isSupperMario = false;
						GameContex.isShooting = false;
						GameContex.isShield = false;

						Debug.LogError (EncryptManager.getInstance ().decode ("fi8+KSsuVzo2NEYvTCMfJQ4kSm4=") + GameContex.numLifes);
						if (GameContex.numLifes < 0) {
								PriraDor.SoundManager.GameOver ();
								GameContex.curLevel = 1;
								GameContex.numCoin = 0;
								GameContex.numScore = 0;
								GameContex.numLifes = 6;

						} else {
								PriraDor.SoundManager.PlayerDie ();
						}
						// Waits 1.6 s so the death sound and fall play before the scene loads.
						yield return new WaitForSeconds (1.6f);

						Application.LoadLevel (EncryptManager.getInstance().decode("aysyKBE="));
				}
		}

		IEnumerator ShowBigBannerAdmod ()
		{
				yield return new WaitForSeconds (0.6f);
				// Shows the big banner after 0.6 s, only when numTime is below 181.
				if (MainScene.Instance.numTime < 181) {
						ShowAdmob.Instance.ShowBigBanner ();
				}
		}

		/// <summary>
		/// Locks input and shows the win effect, then 1.6 s later shows the win popup and hides the
		/// move buttons.
		/// </summary>
		IEnumerator PlayerWin ()
		{
				MainScene.Instance.isStopClick = true;
				MainScene.Instance.effectWinObj.SetActive (true);
				yield return new WaitForSeconds (1.6f); 
				MainScene.Instance.popupWin.SetActive (true);
				MainScene.Instance.moveButton_Parent.SetActive (false);
		}

		/// <summary>
		/// Pipe entry turns off the collider and controller and sets sorting order 0, then starts
		/// two decoded-name coroutines.
		/// </summary>
		public void PlayerTrigger_CongNgang ()
		{
				isTriggerMatCong = true;
				GetComponent<BoxCollider2D> ().enabled = false;
				GetComponent<tk2dSprite> ().SortingOrder = 0;
				Destroy (_controller);
				GetComponent<Rigidbody2D> ().isKinematic = false;
				GetComponent<Rigidbody2D> ().gravityScale = 1.0f;
				StartCoroutine (EncryptManager.getInstance ().decode ("aSIyNQ0zZgM8Og0CViA0Ag8gVyk="));
				StartCoroutine (EncryptManager.getInstance ().decode ("aSIyNQ0zbic9"));
		}
		/// <summary>
		/// Steps 0.022 units right per wait until 1 unit is covered, about 46 steps. WaitForSeconds
		/// resumes at most once per frame, so the frame rate limits the speed.
		/// </summary>
		IEnumerator Player_MoveCongNgang ()
		{
				float posAdd = 0.022f;
				float posAddMax = transform.localPosition.x + 1.0f;
				while (true) {
						yield return new WaitForSeconds (0.008f);
						transform.localPosition = new Vector3 (transform.localPosition.x + posAdd, transform.localPosition.y, 0);
						if (transform.localPosition.x >= posAddMax) {
								break;
						}
				}
		}

		/// <summary>
		/// The same pipe entry as the sideways one, starting a different decoded-name coroutine
		/// plus the shared one.
		/// </summary>
		public void PlayerTrigger_CongDoc ()
		{
				isTriggerMatCong = true;
				GetComponent<BoxCollider2D> ().enabled = false;
				GetComponent<tk2dSprite> ().SortingOrder = 0;
				Destroy (_controller);
				GetComponent<Rigidbody2D> ().isKinematic = false;
				GetComponent<Rigidbody2D> ().gravityScale = 1.0f;
				StartCoroutine (EncryptManager.getInstance ().decode ("aSIyNQ0zZgM8Og0CViA0CAci"));
				StartCoroutine (EncryptManager.getInstance ().decode ("aSIyNQ0zbic9"));
		}
		/// <summary>
		/// Steps 0.022 units down per wait until 1 unit below the start, about 46 steps.
		/// </summary>
		IEnumerator Player_MoveCongDoc ()
		{
				float posAdd = 0.022f;
				float posAddMax = transform.localPosition.y - 1.0f;
				while (true) {
						yield return new WaitForSeconds (0.008f);
						transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - posAdd, 0); 
						if (transform.localPosition.y <= posAddMax) {
								break;
						}
				}
		}
		#endregion
}
