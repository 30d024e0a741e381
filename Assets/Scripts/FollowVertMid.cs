/*
 * Builds two waypoint lists from the vertices of the mesh on trck, which PathFollower reads by
 * index: each consecutive vertex pair yields one point a quarter of the way along in _WpointsLeft
 * and one three quarters along in _WpointsRight, both shifted by _Set_Pos. Start also enables
 * PathFollower on five trainers found by name.
 */
using UnityEngine;

public class FollowVertMid : MonoBehaviour 
{
	public Vector3 _Set_Pos;
	public Transform trck;
	private Mesh track;
	private Vector3[] verts;
	[HideInInspector]
	public Vector3[] _WpointsLeft;
	[HideInInspector]
	public Vector3[] _WpointsRight;
	private Vector3[] count1;
	private Vector3[] count2;
	private Vector3 offset;
	public Vector3 switch_Path_L_R;
	private int _Current_Way_P;
	private int _wpStore;
	public GameObject wp;
	private bool _tempBool;
	private Transform temp_Transfrom;
	private Quaternion rotation;

	// Use this for initialization
	void Start () 
	{
		_Current_Way_P = 0;
		
		track = trck.GetComponent <MeshFilter>().mesh;
		verts = track.vertices;

		Debug.Log (track.vertexCount);



		count1 = new Vector3[track.vertexCount];


		for (int i=0; i<track.vertexCount; i++) 
		{
			count1 [i] = verts [i];
		}
		Debug.Log ("Count1 is = "+count1.Length);

		_tempBool = true;	


		_WpointsLeft = new Vector3[track.vertexCount];
		_WpointsRight = new Vector3[track.vertexCount];


		GameObject.Find ("Trainer (1)").GetComponent<PathFollower> ().enabled = true;
		GameObject.Find ("Trainer (2)").GetComponent<PathFollower> ().enabled = true;
		GameObject.Find ("Trainer (3)").GetComponent<PathFollower> ().enabled = true;
		GameObject.Find ("Trainer (4)").GetComponent<PathFollower> ().enabled = true;
		GameObject.Find ("Trainer (5)").GetComponent<PathFollower> ().enabled = true;



		if (_tempBool) {



			while (_Current_Way_P < track.vertexCount) {
		
				// The index is raised before use, so vertex 0 never starts a segment; with N
				// vertices only entries 0..N-3 are written and the last two stay Vector3.zero.
				_Current_Way_P++;
				if (_Current_Way_P >= track.vertexCount - 1)
					break;
			

			
				offset = (count1 [_Current_Way_P + 1] - count1 [_Current_Way_P]) / 4;
				_WpointsLeft [_wpStore] = count1 [_Current_Way_P] + offset + _Set_Pos;

				
					// Example: vertices at z=0 and z=12 give z=3 on the left and z=9 (12*2.25/3)
					// on the right, before _Set_Pos is added.
					offset = (count1 [_Current_Way_P + 1] - count1 [_Current_Way_P]) * 2.25f / 3;
					_WpointsRight [_wpStore] = count1 [_Current_Way_P] + offset + _Set_Pos;
				

				_wpStore += 1;


			



		}

		}


	
	}

	public Vector3 _Update_Positions()
	{

	
		return switch_Path_L_R;
	}

}
