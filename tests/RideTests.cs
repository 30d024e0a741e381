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
				Assert.True(Vector3.Distance(v[k + 1] + (v[k + 2] - v[k + 1]) * 0.25f + path._Set_Pos, path._WpointsLeft[k]) < 1e-3f);
				Assert.True(Vector3.Distance(v[k + 1] + (v[k + 2] - v[k + 1]) * 0.75f + path._Set_Pos, path._WpointsRight[k]) < 1e-3f);
			}
		}
		for (int n = 1; n <= 5; n++)
			Assert.True(GameObject.Find("Trainer (" + n + ")").GetComponent<PathFollower>().enabled);
	}
}
