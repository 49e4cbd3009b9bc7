// Purchases, ads, cross-promotion, the lite interstitial and the joystick alert, from the Player's scenes.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlatformTests : IDisposable
{
	static AndroidActivityStandIn activity => AndroidActivityStandIn.Instance;

	/// <summary>
	/// isLite is static and set by Start, so it is cleared after each test.
	/// </summary>
	public void Dispose() => GlobalData.isLite = false;

	// A new run of the game on a fresh data folder (its banner server keeping banner 7 if asked),
	// installed long ago, past the first-session cap; isLite is set before the first scene.
	static PlayerConsole Start(bool lite, bool banner = false, params string[] before)
	{
		// Banner and interstitial state is static and outlives a test, so it is reset before each
		// new console.
		Banners.initialized = Banners.bannerHidden = false;
		Interstitial.show_counter = 0;
		string data = Path.Combine(Path.GetTempPath(), "platform-" + Guid.NewGuid().ToString("N"));
		// The banner folder is made even when no banner is asked for; 7.txt holds a title line and
		// a description line, and banner7.png a small image.
		Directory.CreateDirectory(data + "/server/banners");
		if (banner) {
			File.WriteAllText(data + "/server/banners/7.txt", "Penalty Party\nShoot penalties with friends");
			File.WriteAllBytes(data + "/server/banners/banner7.png", new Texture2D(4, 2).EncodeToPNG());
		}
		var p = new PlayerConsole(data);
		// An old install time, written after the console takes the folder and before Start, puts
		// the run past the first-session cap.
		PlayerPrefs.SetString("first_install_time", "2020/01/01 10:00:00");
		GlobalData.isLite = lite;
		foreach (string c in before) p.Execute(c);
		Assert.Contains("== scene main_menu", p.Start());
		return p;
	}

	[Fact]
	public void PurchaseIsCancelledUntilTheTestApprovesIt()
	{
		using var p = Start(true);
		GlobalData.isEditorOpen = false;
		p.Execute("click EDIT TEAMS");
		p.Execute("click " + LocaleManager.getLiteral("EDIT YOUR TEAM SET"));
		p.Execute("frames 60");
		Assert.Contains("startPurchaseInApp team_editor", activity.Calls);
		// Until approved, the purchase stays pending and the editor stays closed; after Approve
		// the same click opens it.
		Assert.Equal(InAppPayments.STATE_PENDING, InAppPayments.responseCode);
		Assert.False(GlobalData.isEditorOpen);
		activity.Approve("team_editor");
		p.Execute("click " + LocaleManager.getLiteral("EDIT YOUR TEAM SET"));
		p.Execute("frames 60");
		Assert.True(GlobalData.isEditorOpen);
	}

	[Fact]
	public void LiteMatchSetsUpAdsHidesTheBannerAndShowsInterstitialsAtPauseResumeAndExit()
	{
		using var p = Start(true);
		Assert.Equal("setupAds", activity.Calls[0]);
		// Zeroed again after the main menu, so interstitials are counted from this point.
		Interstitial.show_counter = 0;
		foreach (string c in new[] { "click FRIENDLY", "click FRIENDLY MATCH", "click boton_next", "click boton_next", "click boton_next", "click boton_next", "click boton_next" })
			p.Execute(c);
		Assert.Contains("== scene dayStadiumLevel", p.Execute("touch 480 320"));
		p.Execute("frames 300");
		// The banner is hidden exactly once during the match.
		Assert.Single(activity.Calls, "hideAd");
		// Escape in the match shows the RESUME interstitial, play the PLAY one, and exit, after a
		// second Escape, the EXIT one.
		Assert.Contains("== activity showInterstitial RESUME", p.Execute("key Escape"));
		Assert.Contains("== activity showInterstitial PLAY", p.Execute("click boto_play"));
		p.Execute("key Escape");
		Assert.Contains("== activity showInterstitial EXIT", p.Execute("click boto_exit"));
	}

	[Fact]
	public void CrossPromotionBannerShownThenOkMarksItSeen()
	{
		MainMenu.fistTime = true;
		using var p = Start(false, true);
		string screen = p.Execute("screen");
		// Title and description are joined with " /  / " on the promo label.
		Assert.Contains("[label] Penalty Party /  / Shoot penalties with friends", screen);
		Assert.Contains("[image] PromoImage", screen);
		Assert.Contains("accion=click&id_banner=7", p.Execute("click boton_cargar"));
		Assert.Contains("http://www.banners.example/banner_server.php?id_producto=1&accion=click&id_banner=7&platform=android", p.Execute("click OK"));
		// OK records banner 7 as seen, and the promo image leaves the screen.
		Assert.Equal("7", PlayerPrefs.GetString("CrossPromoBannersSeen"));
		Assert.DoesNotContain("[image] PromoImage", p.Execute("screen"));
	}

	[Fact]
	public void LiteInterstitialOffersTheUpgradeOnItsSecondVisitOnly()
	{
		using var p = Start(true);
		GlobalData.goToInterstital("main_menu", "Well played");
		// The first visit passes straight back to the menu within three frames.
		Assert.Contains("== scene interstitial\n== scene main_menu", p.Execute("frames 3"));
		GlobalData.goToInterstital("main_menu", "Well played");
		// The second visit stays past 200 frames, showing the message and the upgrade offer until
		// SKIP.
		Assert.DoesNotContain("== scene main_menu", p.Execute("frames 200"));
		Assert.Contains("[label] Well played / " + LocaleManager.getLiteral("UPGRADE GAME"), p.Execute("screen"));
		Assert.Contains("== scene main_menu", p.Execute("click " + LocaleManager.getLiteral("SKIP")));
		// A third visit passes straight through again.
		GlobalData.goToInterstital("main_menu", string.Empty);
		Assert.Contains("== scene interstitial\n== scene main_menu", p.Execute("frames 3"));
	}

	[Fact]
	public void UnpluggedJoystickRaisesTheAlert()
	{
		// One pad is connected at start; removing it raises the alert and shows its message.
		using var p = Start(false, false, "joysticks Pad A");
		Assert.False(CustomInputManager.alert_showing);
		p.Execute("joysticks none");
		Assert.True(CustomInputManager.alert_showing);
		Assert.Contains(LocaleManager.getLiteral("JOYSTICK DISCONNECTED"), p.Execute("screen"));
	}
}
