/*
 * Moves a trainer along the waypoint lists that FollowVertMid builds under the object tagged
 * "Paths Info", stepping through the path children in turn and picking the left or right list from
 * UIManager._switcherValue each physics step. Speed comes from the "speed" preference, which
 * UIManager raises and lowers. On "Trainer (1)" two self-restarting coroutines place pooled coins
 * and hurdles ahead of the current waypoint, and a hit on a "Boggy" object ends the run. The
 * static counters are shared by every PathFollower.
 */
using UnityEngine;
using System.Collections;

public class PathFollower : MonoBehaviour {

	public float speed=2f;

	private float inc=0.3f;
	public bool move_T_F=true;

    private int pathCounter;
	private bool _Switcher=true;

	public int waypoint3;

	public Vector3 target;

	public Transform next0;
	public Transform next;
	public Transform next1;

	public float brake;


	public Quaternion rotation;
	public Vector3 temp;
	private RaycastHit hit;
	public Vector3 fwd;
	private Transform point_to_follow;
	private Vector3 getVectorPos;


	public int wps=0;
	static int coin_count = 0;

	public bool nextwp;

	private GameObject _Paths_Info;
	private int _Path_Number;
	private GameObject _UICanvas;
	public bool _Bullet_Pause;
	public GameObject coin;
	public Transform coins;
	private static int hurdle_count=0;
	public AudioClip coin_sound;
	static int boolCoin=0;
	static int boolHurdle=0;
	private int _child_Hurdle_num;
	public Transform _Hurdles_Root;

	void Awake()
	{

		
	}
	
	// Use this for initialization
	void Start () {


		_UICanvas = GameObject.Find ("Canvas");
		_Paths_Info = GameObject.FindGameObjectWithTag ("Paths Info");

		// Both totals start at zero on each scene load, so the train starts from rest and speeds
		// up as UIManager adds 1 per step.
		PlayerPrefs.SetInt ("coins", 0);
		PlayerPrefs.SetFloat ("speed", 0);
		_Hurdles_Root = GameObject.Find ("Hurdles").transform;

		speed = PlayerPrefs.GetFloat ("speed");

		wps = 0;

		point_to_follow = _Paths_Info.transform.GetChild (_Path_Number).transform;

		target = point_to_follow.GetComponent<FollowVertMid> ()._WpointsLeft [0];


		if (transform.name == "Trainer (1)") {

		StartCoroutine ("Generate_Coins");
		StartCoroutine ("Generate_Hurdles");
		}

	}


	void OnCollisionEnter(Collision col)
	{

			// _Bullet_Pause makes this fire once and stops FixedUpdate; clearing _goBlock lets
			// UIManager show the game-over panel on its next step.
			if (col.collider.tag == "Boggy" && transform.name == "Trainer (1)"&&!_Bullet_Pause) {

			_UICanvas.GetComponent<UIManager>()._goBlock=false;
			transform.GetChild (1).gameObject.SetActive (true);
			GetComponent<Rigidbody>().useGravity=true;
			Invoke ("LoadAgain", 3f);
			_Bullet_Pause = true;


				}
		

	}

	// Update is called once per frame
	void FixedUpdate () {



		if (!_Bullet_Pause) {
			speed = PlayerPrefs.GetFloat ("speed");

			_Switcher = _UICanvas.GetComponent<UIManager> ()._switcherValue;
			// Arrival is always tested against the left list, even while the right one is
			// followed; once within 10 units the index jumps 16 waypoints ahead.
			if (Vector3.Distance (transform.position, point_to_follow.GetComponent<FollowVertMid> ()._WpointsLeft [wps]) < 10f) {

				nextwp = true;


			}

			if (nextwp) {

				// Example: with 500 waypoints, wps 480 reaches 500-20, so it resets to 0, the next
				// path child is taken (wrapping to 0 after the last), and the +16 below leaves it
				// at 16.
				if (wps >= point_to_follow.GetComponent<FollowVertMid> ()._WpointsLeft.Length - 20) {

					wps = 0;
				
					if (_Path_Number < _Paths_Info.transform.childCount - 1) {
						_Path_Number++;
				
					} else
						_Path_Number = 0;


					point_to_follow = _Paths_Info.transform.GetChild (_Path_Number).transform;
			

				}


				wps = wps + 16;
				nextwp = false;
			}



			fwd = transform.TransformDirection (transform.forward);
			if (_Switcher) {

				target = point_to_follow.GetComponent<FollowVertMid> ()._WpointsLeft [wps];
			} else {
			
				target = point_to_follow.GetComponent<FollowVertMid> ()._WpointsRight [wps];
			}
			temp = target;



			move (move_T_F);


		}

	}

	IEnumerator Generate_Coins ()
	{

		yield return new WaitForSeconds (Random.Range(4f,10f));
		if (transform.name == "Trainer (1)") {

			int temp_Coin_Pos=0;
			boolCoin=Random.Range(0,2);
			// The guard keeps wps+437, the last index the loop reads, inside the list; a batch
			// covers waypoints wps+350 to wps+437 in steps of 3, which is 30 coins, so coins needs
			// at least 30 children.
			if (wps < point_to_follow.GetComponent<FollowVertMid> ()._WpointsLeft.Length-439) {

				temp_Coin_Pos = wps + 380;

				// coin_count is 30 after a batch, so the pool is reused from child 0 once wps
				// passes 30.
				if (wps > coin_count) {
					coin_count = 0;

					if (boolCoin == 0) {//ONLY IN LEFT
						for (int i=wps+350; i<temp_Coin_Pos+60; i+=3) {
							coins.GetChild (coin_count).gameObject.SetActive (true);
							coins.GetChild (coin_count).transform.position =point_to_follow.GetComponent <FollowVertMid> ()._WpointsLeft[i];
							coin_count++;



						}
					} else {//ONLY IN RIGHT
						for (int i=wps+350; i<temp_Coin_Pos+60; i+=3) {
							coins.GetChild (coin_count).gameObject.SetActive (true);
							coins.GetChild (coin_count).transform.position =point_to_follow.GetComponent <FollowVertMid> ()._WpointsRight[i];
							coin_count++;



						}
					}
				}

			

			}
		
		}
		StartCoroutine ("Generate_Coins");


	}

	IEnumerator Generate_Hurdles ()
	{

		yield return new WaitForSeconds (Random.Range(4f,10f));
		if (transform.name == "Trainer (1)") {

			int temp_Hurdle_Pos=0;
			boolHurdle=Random.Range(0,2);
			// The loop runs for i = wps+300 and wps+900, so each batch places two hurdles, and the
			// guard keeps wps+900 inside the list.
			if (wps < point_to_follow.GetComponent<FollowVertMid> ()._WpointsLeft.Length-902) {

				temp_Hurdle_Pos = wps + 600;

				if (wps > hurdle_count) {
					hurdle_count = 0;

					if (boolHurdle == 0) {//ONLY IN LEFT
						for (int i=wps+300; i<temp_Hurdle_Pos+600; i+=600) {
							_Hurdles_Root.GetChild (hurdle_count).gameObject.SetActive (true);
							_Hurdles_Root.GetChild (hurdle_count).GetComponent<BoxCollider> ().enabled = true;
							// Re-enabling the collider and every child, then hiding child 2,
							// undoes what OnClick did to this pooled hurdle.
							foreach(Transform ch in _Hurdles_Root.GetChild (hurdle_count).transform)
							{
								ch.gameObject.SetActive(true);
							}
							_Hurdles_Root.GetChild (hurdle_count).GetChild (2).gameObject.SetActive (false);
							_Hurdles_Root.GetChild (hurdle_count).transform.position =point_to_follow.GetComponent <FollowVertMid> ()._WpointsLeft[i];
							hurdle_count++;

							


						}
					} else {//ONLY IN RIGHT
						for (int i=wps+300; i<temp_Hurdle_Pos+600; i+=600) {
							_Hurdles_Root.GetChild (hurdle_count).gameObject.SetActive (true);
							_Hurdles_Root.GetChild (hurdle_count).GetComponent<BoxCollider> ().enabled = true;
							foreach(Transform ch in _Hurdles_Root.GetChild (hurdle_count).transform)
							{
								ch.gameObject.SetActive(true);
							}
							_Hurdles_Root.GetChild (hurdle_count).GetChild (2).gameObject.SetActive (false);
							_Hurdles_Root.GetChild (hurdle_count).transform.position =point_to_follow.GetComponent <FollowVertMid> ()._WpointsRight[i];
							hurdle_count++;

							
						

						}
					}
				}



			}

		}
		StartCoroutine ("Generate_Hurdles");


	}


	void LoadAgain()
	{
		Application.LoadLevel (Application.loadedLevel);
	}

	void OnTriggerEnter( Collider col ){
			if(col.tag == "Coin"){
			col.gameObject.SetActive(false);
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 1);
				AudioSource.PlayClipAtPoint (coin_sound, col.transform.position);
			Debug.Log(PlayerPrefs.GetInt ("coins"));
			}
	}



	void move (bool move){

		if (move) {



			// Moves along local z only; steering comes from the rotation below, and because Slerp
			// clamps t to 1 the turn to face temp is immediate.
			transform.Translate (0, 0, PlayerPrefs.GetFloat ("speed") * Time.smoothDeltaTime);

			rotation = Quaternion.LookRotation (temp - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, 15);

		}
	}






}
