// Stand-in for the Facebook SDK (a sign-in service, not rebuilt): Init marks it initialised and calls
// back; ActivateApp does nothing.
using System;

namespace Facebook
{
	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init (Action onInitComplete)
		{
			IsInitialized = true;
			onInitComplete ();
		}

		public static void ActivateApp () { }
	}
}
