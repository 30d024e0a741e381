/*
 * Drives Menu1 through Player and checks that the sound choice round-trips through a PlayerPrefs
 * file, that Play loads BT 2 three seconds later, and that MoreGames and Quit work.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static bool Icon(int index)
	{
		return GameObject.Find("sound").transform.GetChild(index).gameObject.activeSelf;
	}

	[Fact]
	public void Sound_choice_is_restored_toggled_and_kept_across_a_restart()
	{
		// A random temp file means the first Start finds no prefs.
		string prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Player.Start(prefs, RuntimePlatform.Android);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.True(Icon(0) && !Icon(1) && AudioListener.volume == 1f);
		// SoundOn mutes: the volume goes to 0, the Muted Icon shows, and Vol is stored as 1.
		Assert.EndsWith("sound muted, volume 0", Player.Do("SoundOn"));
		Assert.True(!Icon(0) && Icon(1) && PlayerPrefs.GetInt("Vol") == 1);
		PlayerPrefs.Save();

		Player.Start(prefs, RuntimePlatform.Android);
		// Load has already read the file into memory, so deleting it leaves the restored choice in
		// place.
		File.Delete(prefs);
		Assert.True(!Icon(0) && Icon(1) && AudioListener.volume == 0f);
		Assert.EndsWith("sound on, volume 1", Player.Do("SoundOff"));
		Assert.True(Icon(0) && !Icon(1) && PlayerPrefs.GetInt("Vol") == 0);
	}

	[Fact]
	public void Play_shows_Loading_and_loads_the_ride_3_seconds_later()
	{
		Player.Start(null, RuntimePlatform.Android);
		Assert.StartsWith("Menu1 | panels: Loading", Player.Do("Play"));
		Assert.StartsWith("Menu1 | panels: Loading", Player.Do("wait 2.9"));
		// 2.9 s in, the menu is still loading; by 3.1 s, BT 2 is up.
		Assert.StartsWith("BT 2 | panels: none", Player.Do("wait 0.2"));
	}

	[Fact]
	public void MoreGames_opens_the_store_and_Quit_ends_the_game()
	{
		Player.Start(null, RuntimePlatform.Android);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Game.Log(() => Player.Do("MoreGames")));
		Assert.False(Engine.quit);
		Player.Do("Quit");
		Assert.True(Engine.quit);
	}
}
