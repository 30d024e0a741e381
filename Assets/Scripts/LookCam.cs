using UnityEngine;

public class LookCam : MonoBehaviour {
	
	private Transform _trainer1;
	
	// Use this for initialization
	void Start () {

		_trainer1 = GameObject.Find ("Trainer (1)").transform;
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
	
		for (int i=0; i<transform.childCount; i++)
		{

			// Every child needs two or more children, and the main camera needs one.
			transform.GetChild (i).GetChild (1).LookAt(Camera.main.transform.GetChild(0));

		}
	
	}
}
