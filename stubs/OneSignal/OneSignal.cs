// Stand-in for the OneSignal push service (not rebuilt): Init keeps the handler; no notification ever
// arrives.
using System.Collections.Generic;

public class OneSignal
{
	public delegate void NotificationReceived (string message, Dictionary<string, object> additionalData, bool isActive);

	/// <summary>The handler given to the last Init.</summary>
	public static NotificationReceived Handler { get; private set; }

	public static void Init (string appId, string googleProjectNumber, NotificationReceived handler) => Handler = handler;
}
