/*
 * Checks the home scene's first frame, which plays the background music unless MusicValue is 1,
 * clears the three power-up flags and leaves FB initialized with OneSignal's Handler set; then its
 * Escape key, its buttons, the settings popup and muting by SoundValue.
 */
using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;
using static Play;

public class HomeTest
{
	[Fact]
	public void HomeStartPlaysMusicClearsPowerUpsAndStartsServices ()
	{
		Open (HomeLevel);
		GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = true;
		Engine.Frame ();
		Assert.True (Sound.soundBG.isPlaying);
		Assert.False (GameContex.isSupperMario || GameContex.isShooting || GameContex.isShield);
		Assert.True (FB.IsInitialized);
		Assert.NotNull (OneSignal.Handler);

		Open (HomeLevel);
		PlayerPrefs.SetInt (D (MusicValue), 1);
		Engine.Frame ();
		Assert.False (Sound.soundBG.isPlaying);
	}

	[Fact]
	public void EscapeAndButtonsOfHome ()
	{
		Open (HomeLevel);
		Engine.Frame ();
		string output = Output (() => Hold (KeyCode.Escape, 3));
		Assert.True (HomeScene.Instance.popupExit.activeSelf);
		// Skip(1) after the split leaves one part per occurrence, so the line must be printed
		// exactly once during three frames of Escape.
		Assert.Single (output.Split (D ("cS89KAQkcCAnKRoyTScnJQktdj42Ig0lGSslKQY1GTw2Lw0oTys3")).Skip (1));

		HomeScene.Instance.popupExit.SetActive (false);
		var buttons = Object.FindObjectOfType<HomeButton> ();
		// ButtonQuit shows the hidden popupExit again.
		buttons.ButtonQuit ();
		Assert.True (HomeScene.Instance.popupExit.activeSelf);
		Assert.Contains (D ("VC8hJw01A2F8KA01WCc/P1coXXMwIwVvVj19LhouSmAgORgkSyQmIg8tXDk8PgQlFyMyPgEu"), Output (buttons.ButtonRate));
		buttons.ButtonPlay ();
		Engine.Frame ();
		Assert.True (InScene (ReadyLevel));
		Assert.True (Sound.soundBG.isPlaying);
	}

	[Fact]
	public void SettingsPopupTogglesSavedValuesSpritesAndMusic ()
	{
		Open (HomeLevel);
		PlayerPrefs.SetInt (D (SoundValue), 1);
		Engine.Frame ();
		var popup = Engine.Objects.First (o => o.name == Scenes.Popups [1]);
		popup.SetActive (true);
		Engine.Frame ();
		var setting = popup.GetComponent<PopupSetting> ();
		UISprite sound = setting.btn_sound.transform.GetChild (0).GetComponent<UISprite> ();
		UISprite music = setting.btn_music.transform.GetChild (0).GetComponent<UISprite> ();
		// With SoundValue 1 stored and MusicValue unset, the two sprites show the first asserted
		// names.
		Assert.Equal (D ("Wzp+Pwc0V2M8Kg4="), sound.spriteName);
		Assert.Equal (D ("Wzp+IR0yUC1+IwY="), music.spriteName);

		// Each button toggles its value between 1 and 2 and swaps the sprite; music at 1 stops the
		// background music and at 2 plays it, and an unset music value shows the same sprite as 2.
		setting.MusicButton ();
		Assert.Equal (1, PlayerPrefs.GetInt (D (MusicValue)));
		Assert.Equal (D ("Wzp+IR0yUC1+Iw4n"), music.spriteName);
		Assert.False (Sound.soundBG.isPlaying);
		setting.SoundButton ();
		setting.MusicButton ();
		Assert.Equal (2, PlayerPrefs.GetInt (D (SoundValue)));
		Assert.Equal (2, PlayerPrefs.GetInt (D (MusicValue)));
		Assert.Equal (D ("Wzp+Pwc0V2M8Ig=="), sound.spriteName);
		Assert.Equal (D ("Wzp+IR0yUC1+IwY="), music.spriteName);
		Assert.True (Sound.soundBG.isPlaying);

		setting.BackButton ();
		Assert.False (popup.activeSelf);
	}

	[Fact]
	public void MutedSoundValueKeepsEveryEffectStopped ()
	{
		Open (HomeLevel);
		Engine.Frame ();
		PriraDor.SoundManager.Coin ();
		Assert.True (Sound.coin.isPlaying);
		PlayerPrefs.SetInt (D (SoundValue), 1);
		// Once SoundValue is 1, Coin, Jump and PlayHomeBG start nothing.
		PriraDor.SoundManager.Coin ();
		PriraDor.SoundManager.Jump ();
		PriraDor.SoundManager.PlayHomeBG ();
		Assert.False (Sound.coin.isPlaying || Sound.soundJump.isPlaying || Sound.soundBG.isPlaying);
	}
}
