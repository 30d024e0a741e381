/*
 * Handles a click on a hurdle's button: the hurdle two levels up loses its collider, adds one to
 * the "hurdles" preference, and swaps child 0 for child 2, which PathFollower.Generate_Hurdles
 * reverses when it reuses that hurdle.
 */
using UnityEngine;
using System.Collections;

public class OnClick : MonoBehaviour {

private Transform _Trainer;

	// Use this for initialization
	void Start () {

		_Trainer = GameObject.Find ("Trainer (1)").transform;
		
	}

	public void _ifClicked()
	{
		transform.parent.parent.GetComponent<BoxCollider> ().enabled= false;
		PlayerPrefs.SetInt ("hurdles",PlayerPrefs.GetInt("hurdles")+1);
		transform.parent.parent.GetChild (0).gameObject.SetActive (false);
		transform.parent.parent.GetChild (2).gameObject.SetActive (true);
		StartCoroutine ("Kill");

	}

	IEnumerator Kill () {
	
		yield return new WaitForEndOfFrame();

		transform.parent.parent.GetChild (1).gameObject.SetActive (false);




		}
	
	public void Next_Pos()
	{

	}
}
