/*
 * Tests the train ride by starting it with Game.Ride and checking the resulting scene, with
 * Player.Do issuing named commands or waits. Covers waypoints built from track mesh vertices,
 * speed ramp and braking, lane switching, path transitions and which scenery sets are active as
 * the trigger counter stored in PlayerPrefs advances. Each test starts its own ride.
 */
using System;
using UnityEngine;
using Xunit;

public class RideTests
{
	[Fact]
	public void Track_mesh_becomes_left_and_right_lane_waypoints_and_the_trainers_start()
	{
		Game.Ride();
		Transform paths = GameObject.FindGameObjectWithTag("Paths Info").transform;
		for (int p = 0; p < paths.childCount; p++)
		{
			FollowVertMid path = paths.GetChild(p).GetComponent<FollowVertMid>();
			Vector3[] v = path.trck.GetComponent<MeshFilter>().mesh.vertices;
			for (int k = 0; k + 2 < v.Length; k++)
			{
				// The left waypoint k lies a quarter of the way from vertex k+1 to k+2, and the
				// right one three quarters, both shifted by _Set_Pos: vertices at x 0 and 4 give 1
				// and 3.
				Assert.True(Vector3.Distance(v[k + 1] + (v[k + 2] - v[k + 1]) * 0.25f + path._Set_Pos, path._WpointsLeft[k]) < 1e-3f);
				Assert.True(Vector3.Distance(v[k + 1] + (v[k + 2] - v[k + 1]) * 0.75f + path._Set_Pos, path._WpointsRight[k]) < 1e-3f);
			}
		}
		for (int n = 1; n <= 5; n++)
			Assert.True(GameObject.Find("Trainer (" + n + ")").GetComponent<PathFollower>().enabled);
	}

	[Fact]
	public void Speed_climbs_to_119_and_the_trains_ride_the_left_lane_onto_the_next_path_and_back_to_the_first()
	{
		Game.Ride();
		Player.Do("wait 0.1");
		Assert.Equal(5f, Game.Speed);
		Game.Until(() => Game.Speed == 119f, 3f);
		// TrackVertices times TrackStep is the z a train must pass to leave the first path.
		Game.Until(() => Game.Train.position.z > Player.TrackVertices * Player.TrackStep, 40f, true);
		Assert.Equal(119f, Game.Speed);
		// x of -2 is the left lane, and a target with larger z means the train is still moving
		// forward.
		Assert.True(Game.Train.position.x == -2f && Game.Train.GetComponent<PathFollower>().target.z > Game.Train.position.z);
		for (int n = 2; n <= 5; n++)
			Assert.InRange(GameObject.Find("Trainer (" + n + ")").transform.position.z, Game.Train.position.z - 40f, Game.Train.position.z - 1f);
		// A negative forward z means the train has turned back toward the first path.
		Game.Until(() => Game.Train.forward.z < 0f, 40f, true);
		Assert.True(Game.Train.GetComponent<PathFollower>().target.z < Player.TrackVertices * Player.TrackStep);
	}

	[Fact]
	public void Switching_lanes_takes_the_trains_onto_the_right_lane_and_back()
	{
		Game.Ride();
		Player.Do("Switch_Lane_To_Right");
		Game.Until(() => Math.Abs(Game.Train.position.x - 2f) < 0.01f, 3f);
		Assert.Contains("right lane", Player.Do("Switch_Lane_To_Left"));
		Game.Until(() => Math.Abs(Game.Train.position.x + 2f) < 0.01f, 3f);
	}

	[Fact]
	public void Brake_holds_speed_for_a_second_then_lets_it_fall_to_20_and_release_climbs_again()
	{
		Game.Ride();
		Game.Until(() => Game.Speed == 119f, 3f);
		Player.Do("Brake_Value_ON");
		// 0.9 plus 1 plus 2 seconds: speed holds at 119, then is falling, then reaches the floor
		// of 20.
		Player.Do("wait 0.9");
		Assert.Equal(119f, Game.Speed);
		Player.Do("wait 1");
		Assert.InRange(Game.Speed, 21f, 118f);
		Player.Do("wait 2");
		Assert.Equal(20f, Game.Speed);
		Player.Do("Brake_Value_OFF");
		AnimationState audio = Game.Train.GetComponent<Animation>()["trainAudio"];
		// On release the audio state sits at the clip's end with speed -1.
		Assert.True(audio.time == audio.clip.length && audio.speed == -1f);
		Game.Until(() => Game.Speed == 119f, 2.5f);
	}

	[Fact]
	public void Scenery_shows_the_desert_moves_the_trigger_and_a_segment_ahead_and_with_random_switches_sets()
	{
		Game.Ride();
		pathgenerator s = GameObject.Find("pathgenerator").GetComponent<pathgenerator>();
		Game.Until(() => PlayerPrefs.GetInt("trigcounter") == 3, 5f);
		// Three triggers: 30 + 3 × 54.651 = 193.953, and 163.953 equals 3 × 54.651.
		Assert.Equal(30f + 3 * 54.651f, s.transform.position.z, 3);
		Assert.Equal(2 * 163.953f, s.desert_1.transform.position.z, 3);
		Assert.True(s.desert_1.activeSelf && s.desert_11.activeSelf && s.desert_111.activeSelf);
		Assert.False(s.sea_1.activeSelf || s.hill_11.activeSelf || s.snow_111.activeSelf);

		Player.Start(null, RuntimePlatform.Android);
		PlayerPrefs.SetInt("random", 1);
		Player.Do("Play");
		foreach (int pass in new[] { 1, 6 })
		{
			Game.Until(() => PlayerPrefs.GetInt("trigcounter") == pass, 10f);
			s = GameObject.Find("pathgenerator").GetComponent<pathgenerator>();
			GameObject[][] sets = { new[] { s.sea_1, s.sea_11, s.sea_111 }, new[] { s.hill_1, s.hill_11, s.hill_111 }, new[] { s.snow_1, s.snow_11, s.snow_111 }, new[] { s.desert_1, s.desert_11, s.desert_111 } };
			// currentActivePath runs 1 to 4 over sea, hill, snow and desert.
			GameObject[] picked = sets[PlayerPrefs.GetInt("currentActivePath") - 1];
			foreach (GameObject[] set in sets)
				foreach (GameObject segment in set)
					Assert.Equal(set == picked, segment.activeSelf);
		}
	}
}
