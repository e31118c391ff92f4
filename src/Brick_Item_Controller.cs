using UnityEngine;

/// <summary>
/// A brick the hero bumps from below. While numItem is above 0 each bump gives one thing: a coin
/// when item_Obj is empty, else a copy of item_Obj. A plain brick (numItem 0) breaks under a big
/// hero and only knocks under a small one.
/// </summary>
public class Brick_Item_Controller : MonoBehaviour
{
	public GameObject item_Obj;
	public int numItem;

	public GameObject enemyOnBrick;
	public GameObject namOnBrick;
	public bool het_item = false;

	public void TriggerHead ()
	{
		if (het_item) {
			PriraDor.SoundManager.Not_Trigger_Brick ();
		} else if (numItem > 0) {
			numItem--;
			if (item_Obj == null) {
				PriraDor.SoundManager.Coin ();
				InstanceAtBrick (MainScene.Instance.spriteCoinAdd_obj);
				MainScene.Instance.ChangeCoin (1);
			} else {
				PriraDor.SoundManager.ItemShow ();
				InstanceAtBrick (item_Obj);
			}
			het_item = numItem == 0;
		} else if (GameContex.isSupperMario) {
			PriraDor.SoundManager.Brick_Break ();
			Destroy (gameObject);
		} else {
			PriraDor.SoundManager.Not_Trigger_Brick ();
		}
	}

	void InstanceAtBrick (GameObject prefab)
	{
		// The position goes to Instantiate, so an item that reads it in Awake starts from the brick.
		GameObject go = (GameObject)Instantiate (prefab, transform.position, Quaternion.identity);
		go.transform.parent = MainScene.Instance.Ins_Obj_Parent.transform;
	}
}
