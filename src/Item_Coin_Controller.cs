/*
 * Animates a floating score item, either a tk2d sprite or a tk2d text mesh as selected by
 * typeItem. Start records two peak heights and, depending on typeItem, starts a coroutine whose
 * name is decoded at run time. TextScoreInsMove and CoinInsMove each step the object up every 0.01
 * s until it reaches its peak, then down, and destroy it a set distance below the peak.
 * ChangeOrderLayer raises the matching component's sorting order to 5 after 0.06 s.
 */
using UnityEngine;
using System.Collections;

public class Item_Coin_Controller : MonoBehaviour 
{
	public TypeItem typeItem;
	
	private float posY_CoinMax;
	private float posY_ScoreTextMax;

	private Transform gameObj_trans;
	// Use this for initialization
	void Start () 
	{
		gameObj_trans = gameObject.transform;

		// Peaks are relative to the spawn height: CoinInsMove turns 1.6 units up, TextScoreInsMove
		// 1.2.
		posY_CoinMax = gameObj_trans.localPosition.y + 1.6f;
		posY_ScoreTextMax = gameObj_trans.localPosition.y + 1.2f;

		if (typeItem == TypeItem.sprite) 
		{
			StartCoroutine (EncryptManager.getInstance().decode("eiE6IiEvSgM8Og0="));
		}
		else if (typeItem == TypeItem.text) {
			StartCoroutine (EncryptManager.getInstance().decode("bSsrODsiVjw2BQYydCElKQ=="));
		}
	}
	IEnumerator TextScoreInsMove()
	{
		float posAdd = 0.038f;

		StartCoroutine(EncryptManager.getInstance().decode("eiYyIg8kdjw3KRoNWDc2Pg=="));

		while (true) 
		{
			yield return new WaitForSeconds(0.01f);
			gameObj_trans.localPosition = new Vector3(gameObj_trans.localPosition.x,gameObj_trans.localPosition.y + posAdd,0);
			if(gameObj_trans.localPosition.y >= posY_ScoreTextMax)
			{
				posAdd = -0.01f;
			}
			// The posAdd < 0 test keeps this from firing on the way up. Falling at 0.01 per step,
			// the text is destroyed 0.056 below the peak, after about six steps down.
			if(gameObj_trans.localPosition.y <= (posY_ScoreTextMax - 0.056f) && posAdd < 0)
			{
				Destroy(gameObject);
				break;
			}
		}
	}
	IEnumerator CoinInsMove()
	{
		float posAdd = 0.08f;
		
		StartCoroutine(EncryptManager.getInstance().decode("eiYyIg8kdjw3KRoNWDc2Pg=="));
		
		while (true) 
		{
			yield return new WaitForSeconds(0.01f);
			gameObj_trans.localPosition = new Vector3(gameObj_trans.localPosition.x,gameObj_trans.localPosition.y + posAdd,0);
			if(gameObj_trans.localPosition.y >= posY_CoinMax)
			{
				posAdd = -0.068f;
			}
			// The coin rises 0.08 per step and falls 0.068. It is destroyed 0.66 below the peak,
			// after about ten steps down, since 0.66 / 0.068 ≈ 9.7.
			if(gameObj_trans.localPosition.y <= (posY_CoinMax - 0.66f) && posAdd < 0)
			{
				Destroy(gameObject);
				break;
			}
		}
	}
	IEnumerator ChangeOrderLayer()
	{
		yield return new WaitForSeconds(0.06f);
		if (typeItem == TypeItem.sprite) 
		{
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 5;
		}
		else if (typeItem == TypeItem.text) {
			gameObject.GetComponent<tk2dTextMesh>().SortingOrder = 5;
		}
	}
}
