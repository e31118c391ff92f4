using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Drives the game the way the host does: its scene builders, frames and input.</summary>
static class Play
{
	public const string HomeLevel = "cSE+KQ==", ReadyLevel = "aysyKBE=", MainLevel = "dC86Ig==";
	public const string SoundValue = "aiEmIgwXWCImKQ==", MusicValue = "dDsgJQsXWCImKQ==";

	public static string D (string text) => EncryptManager.getInstance ().decode (text);

	/// <summary>A new game: the engine and GameContex reset, the host's scenes registered, the scene loaded.</summary>
	public static void Open (string scene)
	{
		Engine.Reset ();
		GameContex.numScore = GameContex.numCoin = 0;
		GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = false;
		GameContex.numLifes = 6;
		GameContex.curLevel = 1;
		GameContex.nextLevel = 2;
		GameContex.admodShowReadyScene = true;
		Scenes.Register ();
		Application.LoadLevel (D (scene));
		Engine.Frame ();
	}

	public static bool InScene (string scene) => Engine.LoadedLevel == D (scene);

	public static MainScene Main => MainScene.Instance;
	public static PlayerController Hero => UnityEngine.Object.FindObjectOfType<PlayerController> ();
	public static PriraDor.SoundManager Sound => PriraDor.SoundManager.Instance;
	public static string Clip (Component c) => c.GetComponent<tk2dSpriteAnimator> ().clipName;

	public static void Hold (KeyCode key, int frames)
	{
		Engine.KeyDown (key);
		Engine.Frames (frames);
		Engine.KeyUp (key);
	}

	/// <summary>What the game prints, and the errors it logs, while the action runs.</summary>
	public static string Output (Action action)
	{
		var before = Console.Out;
		var beforeError = Console.Error;
		var writer = new StringWriter ();
		Console.SetOut (writer);
		Console.SetError (writer);
		try {
			action ();
		} finally {
			Console.SetOut (before);
			Console.SetError (beforeError);
		}
		return writer.ToString ();
	}

	/// <summary>A level object under the parent (the current level's placeholder, before its first frame).</summary>
	public static GameObject Thing (GameObject parent, float x, float y, int layer = 0, string tag = null)
	{
		var go = Scenes.Child (parent.transform);
		go.transform.localPosition = new Vector3 (x, y);
		go.layer = layer;
		go.tag = tag == null ? go.tag : D (tag);
		return go;
	}

	/// <summary>A trigger box of the level, tagged as the scripts look for it.</summary>
	public static GameObject Trigger (GameObject parent, float x, float y, string tag, float size = 0.3f)
	{
		var go = Thing (parent, x, y, 0, tag);
		Scenes.Box (go, size, size).isTrigger = true;
		return go;
	}

	/// <summary>An enemy: a trigger body on layer 11 and, as child 0, a narrower head strip on layer 14.</summary>
	public static EnemyController Enemy (GameObject parent, TypeEnemy type, float x, float y)
	{
		var go = Thing (parent, x, y, Scenes.EnemyBody, type == TypeEnemy.Enemy2 ? "fCA2IRFz" : "fCA2IRE=");
		var head = Thing (go, 0, 0.2f, Scenes.EnemyHead, "USsyKDckVys+NQ==");
		Scenes.Box (head, 0.2f, 0.06f).isTrigger = true;
		Scenes.Mover (go, 0.4f, 0.4f, Scenes.Mask (Scenes.Ground, Scenes.Brick)).GetComponent<BoxCollider2D> ().isTrigger = true;
		go.AddComponent<tk2dSprite> ();
		go.AddComponent<tk2dSpriteAnimator> ();
		var enemy = go.AddComponent<EnemyController> ();
		enemy.typeEnemy = type;
		enemy.groundMask = Scenes.Mask (Scenes.Ground, Scenes.Brick);
		enemy.groundMaskBrick = Scenes.Mask (Scenes.Wall);
		return enemy;
	}

	/// <summary>A brick: a solid box and a tagged trigger box reaching a little above it.</summary>
	public static Brick_Item_Controller Brick (GameObject parent, float x, float y, int numItem = 0, GameObject item = null, float width = 0.5f)
	{
		var go = Thing (parent, x, y, Scenes.Brick, "ezw6LwM=");
		Scenes.Box (go, width, 0.5f);
		var above = Scenes.Box (go, width, 0.6f);
		above.offset = new Vector2 (0, 0.05f);
		above.isTrigger = true;
		var brick = go.AddComponent<Brick_Item_Controller> ();
		brick.numItem = numItem;
		brick.item_Obj = item;
		return brick;
	}

	/// <summary>An item as it leaves a brick: a trigger box that a CharacterController2D moves.</summary>
	public static T Item<T> (GameObject parent, float x, float y, string tag) where T : MonoBehaviour
	{
		var go = Thing (parent, x, y, 0, tag);
		Scenes.Mover (go, 0.3f, 0.3f, Scenes.Mask (Scenes.Ground, Scenes.Brick)).GetComponent<BoxCollider2D> ().isTrigger = true;
		return go.AddComponent<T> ();
	}

	public static GameObject Wall (GameObject parent, float x, float y, float height)
	{
		var go = Thing (parent, x, y, Scenes.Wall);
		Scenes.Box (go, 0.1f, height);
		return go;
	}

	/// <summary>Floor under the level: the plain ground the tests stand things on.</summary>
	public static GameObject Ground (GameObject parent, float x, float y, float width)
	{
		var go = Thing (parent, x, y, Scenes.Ground);
		Scenes.Box (go, width, 0.5f);
		return go;
	}

	/// <summary>The component of that type on one of the parent's children.</summary>
	public static T GetComponentInChild<T> (this GameObject parent) where T : Component =>
		Enumerable.Range (0, parent.transform.childCount).Select (i => parent.transform.GetChild (i).GetComponent<T> ()).First (c => c != null);
}
