/*
 * Lifts an object 0.338 units above its start height. Start sets the target and starts a coroutine
 * by a decoded name. Nam_MoveUp adds 0.01 per step until y reaches the target.
 */
using UnityEngine;
using System.Collections;

public class Item_Hoa_Controller : MonoBehaviour 
{
	float posY_Idle;

	void Awake () 
	{
	
	}
	void Start () 
	{
		posY_Idle = transform.localPosition.y + 0.338f;
		StartCoroutine (EncryptManager.getInstance().decode("dy8+EyUuTysGPA=="));
	}
	void Update () 
	{
	
	}
	IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.01f;
		while (true) 
		{
			// WaitForSeconds never resumes sooner than the next frame, so each step takes at least
			// one frame.
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + posAdd,0f);
			if(transform.localPosition.y >= posY_Idle)
			{
				break;
			}
		}
	}
}
