/*
 * Holds the in-game UI state that PathFollower reads and changes: the lane flag, the brake flag
 * and _goBlock, which PathFollower clears on a crash. Each physics step it raises the "speed"
 * preference by 1 while it is below 119 and no brake is held, and when _goBlock is false it shows
 * the game-over panel once, stops time and writes the score. The other methods back the pause,
 * resume, restart, menu and brake buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIManager : MonoBehaviour {

	public bool _Brake_Value=false;

	private Transform _Bullet_Head;
	public bool _switcherValue=true;
	public GameObject _GO;
	public GameObject _Paused;
	public GameObject _Loading;
	public GameObject _TSI;
	public Text _score;
	public Text _best;
	public Text _coins;
	public Text _hurdles;
	public bool _goBlock=true;



	
	// Use this for initialization
	void Awake () {

	}



	void Start()
	{
		_goBlock = true;
		_Bullet_Head = GameObject.Find ("Trainer (1)").transform;

		PlayerPrefs.SetInt ("currentScore", 0);
		
		PlayerPrefs.SetInt ("coins", 0);
		PlayerPrefs.SetInt ("hurdles", 0);
	}
	
	public void Switch_Lane_To_Right()
	{
		_switcherValue = false;
	
	}

	public void Switch_Lane_To_Left()
	{
		_switcherValue = true;

	}

	public void Restart()
	{
		Time.timeScale = 1f;
		_Loading.SetActive (true);
		Application.LoadLevel (Application.loadedLevel);

	}

	public void GameOver_Restart()
	{
		Time.timeScale = 1f;
		Debug.Log ("wow");
		_Loading.SetActive (true);
		StartCoroutine ("Restart_wait");

	}
	
	IEnumerator Restart_wait()
	{
		yield return new WaitForSeconds(3.0f);
	
		Debug.Log ("hellwow");
		Application.LoadLevel (Application.loadedLevel);
		

	}
	
	public void Paused()
	{
		Camera.main.GetComponent<AudioSource> ().volume = 0.2f;
		_Paused.SetActive (true);

		if (Application.platform == RuntimePlatform.Android) {

			AdMediator.showInterstitial ();

				}
		Time.timeScale = 0f;

	}

	public void Resume()
	{
		Camera.main.GetComponent<AudioSource> ().volume = 1f;
		Time.timeScale = 1f;
		_Paused.SetActive (false);
	}


	public void Menu()
	{
		Camera.main.GetComponent<AudioSource> ().volume = 1f;
		Time.timeScale = 1f;
		_GO.SetActive (false);
		_Paused.SetActive (false);
		_Loading.SetActive (true);
		Application.LoadLevel ("Menu1");
	}
	
	
	public void Brake_Value_ON()
	{
		_Brake_Value = true;
		// After a 1 s delay loopBack runs every 0.01 s, taking 1 off speed only while it lies
		// strictly between 20 and 120, so braking stops once speed reaches 20.
		InvokeRepeating ("loopBack", 1f, 0.01f);
	}
	
	public void Brake_Value_OFF()
	{
		CancelInvoke ("loopBack");
		float x = _Bullet_Head.GetComponent<Animation>().GetClip("trainAudio").length;
		// Puts the "trainAudio" state's playhead at the clip's end and its speed at -1, so it runs
		// backwards from there.
		_Bullet_Head.GetComponent<Animation>()["trainAudio"].time = x;
		_Bullet_Head.GetComponent<Animation>()["trainAudio"].speed = -1;
		_Brake_Value = false;
		
		
	}

	public void loopBack()
	{
		if(PlayerPrefs.GetFloat("speed")<120 && PlayerPrefs.GetFloat("speed")>20)
		{
			PlayerPrefs.SetFloat("speed",PlayerPrefs.GetFloat("speed") - 1.0f);
		}
		
	}

	public void Cam_Change()
	{

	}
	
	void FixedUpdate()
	{

		if (!_goBlock) {
			_GO.SetActive (true);

			if (Application.platform == RuntimePlatform.Android) {

					AdMediator.showInterstitial ();
					}

			Time.timeScale = 0f;

			
			// Example: 5 coins and 2 hurdles give (5+2)*11 = 77.
			PlayerPrefs.SetInt("currentScore", (PlayerPrefs.GetInt("coins") + PlayerPrefs.GetInt("hurdles"))*11);
			
			if(PlayerPrefs.GetInt("currentScore")>PlayerPrefs.GetInt("topScore"))
			{
				PlayerPrefs.SetInt("topScore",PlayerPrefs.GetInt("currentScore"));
				
				
				_TSI.SetActive(true);
			}
			
			_score.text = (PlayerPrefs.GetInt ("currentScore")).ToString();
			_best.text = (PlayerPrefs.GetInt ("topScore")).ToString();
			_coins.text =(PlayerPrefs.GetInt ("coins")).ToString();
			_hurdles.text =(PlayerPrefs.GetInt ("hurdles")).ToString();
			

			// Setting the flag back makes this block run once per crash; with timeScale at 0,
			// FixedUpdate stops until a button restores it.
			_goBlock = true;
		}

		if(!_Brake_Value && PlayerPrefs.GetFloat("speed")<119)
		{
			PlayerPrefs.SetFloat("speed",PlayerPrefs.GetFloat("speed") + 1.0f);
		}
		
	}
	
}
