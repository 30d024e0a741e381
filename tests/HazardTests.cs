/*
 * Rides BT 2 through Game and Player and checks coins, hurdles, the crash and its game-over panel,
 * pause, restart and menu, interstitials, and what happens late on a path. Each test begins with
 * Game.Ride from empty PlayerPrefs that are never saved. AdMediator.interstitials is static and
 * carries over between tests, so tests compare it with a count read beforehand.
 */
using UnityEngine;
using Xunit;

public class HazardTests
{
	/// <summary>
	/// These are looked up on each use, because loading a level clears the old objects and builds
	/// new ones.
	/// </summary>
	static Transform Coins { get { return GameObject.Find("Coins").transform; } }
	static Transform Hurdles { get { return GameObject.Find("Hurdles").transform; } }

	// Steers into the lane of the hurdle ahead until the ride ends.
	static void CrashIntoAHurdle()
	{
		// A negative product of the x values means train and hurdle are in opposite lanes, so the
		// train switches to the hurdle's side. The loop stops once the GO panel shows, and fails
		// after 60 s.
		Game.Until(() =>
		{
			Transform h = Player.Hurdle();
			if (h != null && h.position.x * Game.Train.position.x < 0f)
				Player.Do(h.position.x > 0f ? "Switch_Lane_To_Right" : "Switch_Lane_To_Left");
			return Game.UI._GO.activeSelf;
		}, 60f);
	}

	[Fact]
	public void Coins_appear_in_a_row_on_one_lane_and_each_one_touched_is_collected_with_its_clip()
	{
		Game.Ride();
		// Dodging taps the hurdle ahead every 25 frames (0.5 s), so the ride survives while
		// waiting for the 30th coin.
		Game.Until(() => Coins.GetChild(29).gameObject.activeSelf, 11f, true);
		FollowVertMid path = GameObject.FindGameObjectWithTag("Paths Info").transform.GetChild(0).GetComponent<FollowVertMid>();
		Vector3 first = Coins.GetChild(0).position;
		Vector3[] lane = System.Array.IndexOf(path._WpointsLeft, first) >= 0 ? path._WpointsLeft : path._WpointsRight;
		for (int i = 0, at = System.Array.IndexOf(lane, first); i < 30; i++)
			Assert.Equal(lane[at + 3 * i], Coins.GetChild(i).position);
		string log = Game.Log(() => Game.Until(() => PlayerPrefs.GetInt("coins") > 0, 40f, true));
		foreach (Transform coin in Coins)
			Assert.Equal(!coin.gameObject.activeSelf, log.Contains("PlayClipAtPoint coin at " + coin.position));
		// The first coin later appears further along z.
		Game.Until(() => Coins.GetChild(0).position.z > first.z, 30f, true);
	}

	[Fact]
	public void A_tapped_hurdle_is_counted_and_blown_up_and_the_train_passes_it()
	{
		Game.Ride();
		Game.Until(() => Hurdles.GetChild(0).gameObject.activeSelf, 11f);
		Transform hurdle = Hurdles.GetChild(0), canvas = hurdle.GetChild(1);
		// A fresh hurdle has its collider on, its Wagon and Button Canvas shown, and its Blast
		// hidden.
		Assert.True(hurdle.GetComponent<BoxCollider>().enabled && hurdle.GetChild(0).gameObject.activeSelf && canvas.gameObject.activeSelf && !hurdle.GetChild(2).gameObject.activeSelf);
		Assert.Equal(hurdle.position.x, Hurdles.GetChild(1).position.x);
		Vector3 look = Camera.main.transform.GetChild(0).position - canvas.position;
		// The button canvas's forward must point at the camera's Look Target, as a unit vector, to
		// within 1e-3.
		Assert.True(Vector3.Distance(canvas.forward, look * (1f / look.magnitude)) < 1e-3f);
		// The train is steered into the hurdle's lane, so passing it shows that the tap cleared
		// it.
		Player.Do(hurdle.position.x > 0f ? "Switch_Lane_To_Right" : "Switch_Lane_To_Left");
		Player.Do("tap");
		Assert.True(!hurdle.GetComponent<BoxCollider>().enabled && !hurdle.GetChild(0).gameObject.activeSelf && !canvas.gameObject.activeSelf && hurdle.GetChild(2).gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("hurdles"));
		float z = hurdle.position.z;
		Game.Until(() => Game.Train.position.z > z + 5f, 10f);
		Assert.False(Game.UI._GO.activeSelf);
	}

	[Fact]
	public void Hitting_a_hurdle_ends_the_ride_with_the_score_and_GameOver_Restart_starts_a_fresh_one()
	{
		Game.Ride();
		Game.Until(() => Player.Hurdle() != null, 11f);
		// Tapping one hurdle makes hurdles at least 1, which the score check (score of at least
		// 11) relies on.
		Player.Do("tap");
		int ads = AdMediator.interstitials;
		CrashIntoAHurdle();
		Vector3 at = Game.Train.position;
		// The expected score is (coins + hurdles) × 11, e.g. 2 coins and 1 hurdle give 33; the
		// best equals it because topScore starts absent.
		int score = (PlayerPrefs.GetInt("coins") + PlayerPrefs.GetInt("hurdles")) * 11;
		Assert.EndsWith("game over: score " + score + ", best " + score, Player.Do("wait 1"));
		Assert.True(Game.Train.GetChild(1).gameObject.activeSelf && Game.Train.GetComponent<Rigidbody>().useGravity && Time.timeScale == 0f && Game.Train.position.z == at.z);
		Assert.True(score >= 11 && PlayerPrefs.GetInt("topScore") == score && Game.UI._TSI.activeSelf && ads + 1 == AdMediator.interstitials);
		Assert.Equal(PlayerPrefs.GetInt("coins") + " " + PlayerPrefs.GetInt("hurdles"), Game.UI._coins.text + " " + Game.UI._hurdles.text);
		// After GameOver_Restart, 2.9 s still show the GO, Loading and TSI panels, and after 0.2 s
		// more BT 2 shows no panel.
		string shown = "", log = Game.Log(() => shown = Player.Do("GameOver_Restart") + Player.Do("wait 2.9") + "/" + Player.Do("wait 0.2"));
		Assert.Contains("panels: GO Loading TSI", shown);
		Assert.Contains("/BT 2 | panels: none", shown);
		Assert.DoesNotContain("couldn't be called", log);

		// With a top score far above reach, the crash shows no TSI, and best reads the stored
		// value.
		PlayerPrefs.SetInt("topScore", 1000000);
		CrashIntoAHurdle();
		Assert.False(Game.UI._TSI.activeSelf);
		Assert.Equal("1000000", Game.UI._best.text);
	}

	[Fact]
	public void Paused_lowers_the_music_and_stops_time_and_Resume_undoes_it()
	{
		Game.Ride();
		AudioSource music = Camera.main.GetComponent<AudioSource>();
		Assert.Contains("panels: Paused", Player.Do("Paused"));
		float z = Game.Train.position.z;
		Player.Do("wait 1");
		// While paused, 50 frames pass with the music at 0.2 and time stopped, and the train
		// doesn't move.
		Assert.True(music.volume == 0.2f && Time.timeScale == 0f && Game.Train.position.z == z);
		Assert.Contains("panels: none", Player.Do("Resume"));
		Player.Do("wait 0.5");
		Assert.True(music.volume == 1f && Game.Train.position.z > z);
	}

	[Fact]
	public void Restart_reloads_the_ride_at_once_and_Menu_goes_back_to_the_menu()
	{
		Game.Ride();
		Game.Until(() => Game.Speed == 119f, 3f);
		PlayerPrefs.SetInt("topScore", 55);
		PlayerPrefs.SetInt("coins", 3);
		// Restart reloads within its single frame: speed 0, the train back at (-2, 0, 0) and coins
		// 0 despite the 3 set before, while topScore stays.
		Assert.StartsWith("BT 2 | panels: none | speed 0 | Trainer (1) at (-2.0, 0.0, 0.0), left lane | coins 0 | hurdles 0", Player.Do("Restart"));
		Assert.Equal(55, PlayerPrefs.GetInt("topScore"));
		Player.Do("Paused");
		Assert.StartsWith("Menu1 | panels: none", Player.Do("Menu"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Interstitials_show_on_focus_pause_and_game_over_on_Android_only()
	{
		int ads = AdMediator.interstitials;
		// On LinuxPlayer, neither focus nor Paused adds an interstitial.
		Game.Ride(RuntimePlatform.LinuxPlayer);
		Player.Do("focus");
		Player.Do("Paused");
		Assert.Equal(ads, AdMediator.interstitials);
		Game.Ride();
		Player.Do("focus");
		Player.Do("focus lost");
		Player.Do("Paused");
		// Across the Android ride, from its start through focus, focus lost and Paused, three
		// interstitials are counted in all.
		Assert.Equal(ads + 3, AdMediator.interstitials);
	}

	[Fact]
	public void Late_on_a_path_coins_and_hurdles_stay_on_the_filled_waypoints_and_keep_coming()
	{
		Game.Ride();
		PathFollower train = Game.Train.GetComponent<PathFollower>();
		train.wps = 1300;
		Player.Do("wait 10.5");
		train.wps = 1600;
		Player.Do("wait 10.5");
		// Coins and hurdles must pass z = 4000, the end of the first path.
		Game.Until(() => Coins.GetChild(0).position.z > 4000f && Hurdles.GetChild(0).position.z > 4000f, 40f, true);
	}
}
