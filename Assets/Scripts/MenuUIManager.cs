/*
 * Drives the main menu buttons: Play shows the loading panel and loads scene "BT 2" three seconds
 * later, and the sound buttons store a "Vol" preference that Start reads back to restore the
 * volume and icon on the next visit.
 */
using UnityEngine;
using System.Collections;

public class MenuUIManager : MonoBehaviour {
	

	public GameObject _Loading;

	public void Quit()
	{

		Application.Quit ();


	}

	public void Play()
	{
		_Loading.SetActive (true);

		StartCoroutine ("Play_wait");


	}

	void Awake()
	{

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start()
	{
		// A "Vol" of 0, which is also what GetInt returns for a key never saved, means full volume
		// with child 0 of "sound" shown; any other value mutes and shows child 1.
		if (PlayerPrefs.GetInt ("Vol") == 0) {

			GameObject.Find ("sound").transform.GetChild (1).gameObject.SetActive (false);
			GameObject.Find ("sound").transform.GetChild (0).gameObject.SetActive (true);
			AudioListener.volume = 1f;

		} else {

			GameObject.Find ("sound").transform.GetChild (1).gameObject.SetActive (true);
			GameObject.Find ("sound").transform.GetChild (0).gameObject.SetActive (false);
			AudioListener.volume=0f;

		}


	}





	IEnumerator Play_wait()
	{
		yield return new WaitForSeconds(3.0f);
		
		
		Application.LoadLevel ("BT 2");

	}




	public void SoundOn()
	{

		PlayerPrefs.SetInt ("Vol", 1);
		AudioListener.volume = 0;
		GameObject.Find ("sound").transform.GetChild (1).gameObject.SetActive (true);
		GameObject.Find ("sound").transform.GetChild (0).gameObject.SetActive (false);

	}
	public void SoundOff()
	{

		PlayerPrefs.SetInt ("Vol", 0);
		AudioListener.volume = 1f;
		GameObject.Find ("sound").transform.GetChild (1).gameObject.SetActive (false);
		GameObject.Find ("sound").transform.GetChild (0).gameObject.SetActive (true);

	}

	public void MoreGames()
	{

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");

	}




} 
