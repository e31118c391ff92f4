// Stand-in for UnityEngine.Events (UnityEvent, UnityAction), and the empty UnityEngine.UI and
// UnityEngine.SocialPlatforms namespaces that the scripts' using lines name.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) => listeners.Add (call);
		public void Invoke ()
		{
			foreach (var call in listeners.ToArray ())
				call ();
		}
	}
}

namespace UnityEngine.UI { }

namespace UnityEngine.SocialPlatforms { }
