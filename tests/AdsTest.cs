/*
 * Checks that ShowAdmob is kept as a single instance across a level load and that its big-banner,
 * small-banner and reward-based video calls print the expected log lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class AdsTest
{
	[Fact]
	public void ShowAdmobKeepsOneInstanceAndRunsTheAds ()
	{
		Open (HomeLevel);
		Engine.Frame ();
		var admob = ShowAdmob.Instance;
		Application.LoadLevel (D (ReadyLevel));
		Engine.Frames (2);
		Assert.True (ShowAdmob.Instance == admob);
		Assert.Single (Engine.Objects, o => o.GetComponent<ShowAdmob> () != null);

		string closed = D ("cS89KAQkcCAnKRoyTScnJQkteiI8Pw0lGSslKQY1GTw2Lw0oTys3");
		admob.RequestShowBigBanner ();
		// The same line must appear again on a second ShowBigBanner call.
		Assert.Contains (closed, Output (admob.ShowBigBanner));
		Assert.Contains (closed, Output (admob.ShowBigBanner));
		// With interUnitId cleared, the same request leads ShowBigBanner to print a different
		// line.
		admob.interUnitId = null;
		admob.RequestShowBigBanner ();
		Assert.Contains (D ("cCAnKRoyTScnJQktGScgbAYuTW4hKQklQG4qKRxv"), Output (admob.ShowBigBanner));

		string banner = Output (() => { admob.RequestShowSmallBanner (); admob.ShowSmallBanner (); });
		Assert.Contains (D ("cS89KAQkeCofIwklXCpzKR4kVzpzPg0iXCclKQxv"), banner);
		Assert.Contains (D ("cS89KAQkeCoQIAcyXCpzKR4kVzpzPg0iXCclKQw="), banner);

		// Showing the video before any request prints its own line, and after a request the last
		// asserted line must not appear.
		Assert.Contains (D ("ayskLRolGSwyPw0lGTg6KA0uGS83bAEyGSA8OEgzXC83NUg4XDp9"), Output (admob.ShowRewardBasedVideo));
		string video = Output (() => { admob.RequestRewardBasedVideo (); admob.ShowRewardBasedVideo (); });
		Assert.Contains (D ("cS89KAQkayskLRoley8gKQwXUCo2IyQuWCo2KEgkTys9OEgzXC02JR4kXWA="), video);
		Assert.Contains (D ("cS89KAQkayskLRoley8gKQwXUCo2Izs1WDwnKQxhXDg2IhxhSyswKQE3XCo="), video);
		Assert.DoesNotContain (D ("cS89KAQkayskLRoley8gKQwXUCo2IzokTi8hKA0lGSslKQY1GTw2Lw0oTys3bA4uS24="), video);
	}
}
