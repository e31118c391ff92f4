/*
 * Unity component whose Start and Update run but do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using PriraDor;

public class PopupLose : MonoBehaviour
{
	void Start()
	{
        
	}

	void Update()
	{
			
	}
}
