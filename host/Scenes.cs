// The scenes Home, Ready and Main as the Unity player would load them: each builder makes the objects
// that scene's scripts reach and wires their fields. The level content is scene data that is not written:
// level1..level11 are empty placeholders.
using System.Linq;
using Prime31;
using PriraDor;
using UnityEngine;

public static class Scenes
{
	/// <summary>The layers of the level's colliders; 11 and 14 are fixed by the scripts.</summary>
	public const int Ground = 8, Brick = 9, Wall = 10, EnemyBody = 11, Plant = 12, Hero = 13, EnemyHead = 14;

	public static int Mask (params int[] layers) => layers.Aggregate (0, (mask, layer) => mask | 1 << layer);

	static string Decode (string text) => EncryptManager.getInstance ().decode (text);

	/// <summary>The names of the popups, for the host's report.</summary>
	public static readonly string[] Popups = {
		Decode ("SSEjORgEQScn"), Decode ("SSEjORgSXDonJQYm"), Decode ("SSEjORgRWDsgKQ=="), Decode ("SSEjORgWUCA="), Decode ("SSEjORgNVj02")
	};

	/// <summary>Registers the three scenes under the names the scripts load, and the SoundManager prefab.</summary>
	public static void Register ()
	{
		Engine.AddLevel (Decode ("cSE+KQ=="), BuildHome);
		Engine.AddLevel (Decode ("aysyKBE="), BuildReady);
		Engine.AddLevel (Decode ("dC86Ig=="), BuildMain);
		var sound = Prefab (Holder ()).AddComponent<SoundManager> ();
		foreach (var field in typeof(SoundManager).GetFields ().Where (f => f.FieldType == typeof(AudioSource)))
			field.SetValue (sound, sound.gameObject.AddComponent<AudioSource> ());
		Engine.AddResource (Decode ("aiEmIgwMWCAyKw0z"), sound.gameObject);
	}

	/// <summary>The ad holder with the ad unit ids that the scenes set in the inspector.</summary>
	static void Admob ()
	{
		var admob = new GameObject ().AddComponent<ShowAdmob> ();
		admob.banerUnitId = Decode ("Wi9+LRgxFD4mLkUyTS89KEUoV2ExLQYvXDw=");
		admob.interUnitId = Decode ("Wi9+LRgxFD4mLkUyTS89KEUoV2E6IhwkSz0nJRwoWCI=");
	}

	public static void BuildHome ()
	{
		Admob ();
		new GameObject ().AddComponent<HomeScene> ().popupExit = Inactive (Popups [0]);
		new GameObject ().AddComponent<HomeButton> ();
		var setting = Inactive (Popups [1]).AddComponent<PopupSetting> ();
		setting.btn_sound = SpriteButton (setting.transform);
		setting.btn_music = SpriteButton (setting.transform);
	}

	public static void BuildReady ()
	{
		Admob ();
		var ready = new GameObject ().AddComponent<ReadyScene> ();
		ready.numLifeCenter = Label ();
		ready.numLevelCenter = Label ();
		ready.numLevelTop = Label ();
		ready.numScoreTop = Label ();
		ready.numCoinTop = Label ();
	}

	public static void BuildMain ()
	{
		Admob ();
		var main = new GameObject ().AddComponent<MainScene> ();
		main.cameraObj = new GameObject ().transform;
		main.cameraObj.localPosition = new Vector3 (0, 0, -10);
		main.postLeftCamera = Child (main.cameraObj).transform;
		main.postLeftCamera.localPosition = new Vector3 (-3.2f, -1.8f);
		main.postRightCamera = Child (main.cameraObj).transform;
		main.postRightCamera.localPosition = new Vector3 (3.2f, -1.8f);
		main.textScore = Label ();
		main.textCoin = Label ();
		main.TextMap = Label ();
		main.textTime = Label ();
		main.mask_HeadTrigger = Mask (Brick);
		main.mask_DefaultMap = Mask (Ground, Brick, Wall);
		main.layerEnemy = Mask (EnemyBody, EnemyHead);

		main.popupPause = Inactive (Popups [2]);
		main.popupPause.AddComponent<PopupPause> ();
		main.popupWin = Inactive (Popups [3]);
		var win = main.popupWin.AddComponent<PopupWin> ();
		win.btn_Next = Child (win.transform);
		win.lLevelMax = Child (win.transform);
		win.lLevelMax.SetActive (false);
		main.popupLose = Inactive (Popups [4]);
		main.popupLose.AddComponent<PopupLose> ();

		main.moveButton_Parent = new GameObject ();
		main.btn_PlayerLeft = Child (main.moveButton_Parent.transform).AddComponent<ETCButton> ();
		main.btn_PlayerRight = Child (main.moveButton_Parent.transform).AddComponent<ETCButton> ();
		main.btn_PlayerJump = Child (main.moveButton_Parent.transform).AddComponent<ETCButton> ();
		main.btn_PlayerDown = Child (main.moveButton_Parent.transform).AddComponent<ETCButton> ();
		main.btn_PlayerShoot = Child (main.moveButton_Parent.transform).AddComponent<ETCButton> ();
		new GameObject ().AddComponent<MainButton> ();
		main.Ins_Obj_Parent = new GameObject ();
		main.level1 = Inactive ();
		main.level2 = Inactive ();
		main.level3 = Inactive ();
		main.level4 = Inactive ();
		main.level5 = Inactive ();
		main.level6 = Inactive ();
		main.level7 = Inactive ();
		main.level8 = Inactive ();
		main.level9 = Inactive ();
		main.level10 = Inactive ();
		main.level11 = Inactive ();

		var prefabs = Holder ();
		var text = Prefab (prefabs);
		text.AddComponent<tk2dTextMesh> ();
		text.AddComponent<Item_Coin_Controller> ().typeItem = TypeItem.text;
		main.textCoinAdd_obj = text;
		var coin = Prefab (prefabs);
		coin.AddComponent<tk2dSprite> ();
		coin.AddComponent<Item_Coin_Controller> ().typeItem = TypeItem.sprite;
		main.spriteCoinAdd_obj = coin;
		main.bulletEnemy4 = Prefab (prefabs);
		main.bulletEnemy4.tag = Decode ("ezs/IA01fCA2IRE=");
		Box (main.bulletEnemy4, 0.16f, 0.16f).isTrigger = true;
		main.bulletEnemy4.AddComponent<BulletEnemy_Controller> ();
		main.effectWinObj = Prefab (prefabs);
		main.effectAnItem = Prefab (prefabs);
		main.s1Up = Prefab (prefabs);

		var hero = new GameObject ();
		hero.tag = Decode ("aSIyNQ0z");
		hero.layer = Hero;
		hero.transform.localPosition = new Vector3 (-2, -1.3f);
		Mover (hero, 0.28f, 0.4f, Mask (Ground, Brick, Wall));
		hero.AddComponent<tk2dSprite> ();
		hero.AddComponent<tk2dSpriteAnimator> ();
		var player = hero.AddComponent<PlayerController> ();
		player.shieldObj = Child (hero.transform);
		player.shieldObj.SetActive (false);
		player.bullet_Obj = Prefab (prefabs);
		Mover (player.bullet_Obj, 0.08f, 0.08f, Mask (Ground, Brick)).GetComponent<BoxCollider2D> ().isTrigger = true;
		var bullet = player.bullet_Obj.AddComponent<BulletPlayer_Controller> ();
		bullet.bulletMask = Mask (EnemyBody, Plant);
		bullet.bulletDoiHuong = Mask (Wall);

		var floor = new GameObject ();
		floor.layer = Ground;
		floor.transform.localPosition = new Vector3 (0, -1.75f);
		Box (floor, 8, 0.5f);
	}

	/// <summary>A box collider of the given size on the object.</summary>
	public static BoxCollider2D Box (GameObject go, float width, float height)
	{
		var box = go.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (width, height);
		return box;
	}

	/// <summary>What a CharacterController2D moves: its box, a kinematic body and the controller.</summary>
	public static CharacterController2D Mover (GameObject go, float width, float height, int platformMask)
	{
		Box (go, width, height);
		go.AddComponent<Rigidbody2D> ().isKinematic = true;
		var controller = go.AddComponent<CharacterController2D> ();
		controller.platformMask = platformMask;
		return controller;
	}

	public static GameObject Child (Transform parent)
	{
		var go = new GameObject ();
		go.transform.parent = parent;
		return go;
	}

	/// <summary>An object that waits, inactive, until a script or a button shows it.</summary>
	static GameObject Inactive (string name = null)
	{
		var go = name == null ? new GameObject () : new GameObject (name);
		go.SetActive (false);
		return go;
	}

	public static GameObject Holder () => Inactive ();

	/// <summary>Prefabs are kept under an inactive holder, so they don't run and their copies do.</summary>
	static GameObject Prefab (GameObject holder) => Child (holder.transform);

	static GameObject SpriteButton (Transform parent)
	{
		var button = Child (parent);
		Child (button.transform).AddComponent<UISprite> ();
		return button;
	}

	static UILabel Label () => new GameObject ().AddComponent<UILabel> ();
}
