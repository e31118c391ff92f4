// Stand-in for Easy Touch Controls' ETCButton: the host raises its events as a touch would.
using UnityEngine;
using UnityEngine.Events;

public class ETCButton : MonoBehaviour
{
	public UnityEvent onDown = new UnityEvent ();
	public UnityEvent onUp = new UnityEvent ();
	public UnityEvent onPressed = new UnityEvent ();
}
