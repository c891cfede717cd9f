/*
 * Counts seconds from start, then loads the MainMenu_0 scene once time exceeds maxTime, restarting
 * its count.
 */
using UnityEngine;

public class PreLoading : MonoBehaviour {
	public GameObject loadPanel;

	public float time = 0;
	
	public float maxTime;
	
	void Start () {

	}
	void Update(){

		time += Time.deltaTime;
		
		if(time>maxTime){

			time = 0;
			
			Application.LoadLevel("MainMenu_0");
		}
	}

}
