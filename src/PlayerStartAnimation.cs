/*
 * Plays idle and jump animations on a main-menu character, with timings chosen by the parent
 * object's name.
 */
using UnityEngine;
using System.Collections;

public class PlayerStartAnimation : MonoBehaviour {
	private Animation anim;

	void Start () {
		anim = GetComponent<Animation> ();
		StartCoroutine (DalyAnimation());
	}
	private IEnumerator DalyAnimation(){
		string objName=transform.parent.name;
		float length=0;
		// Delays by parent name: menus 3 and 4 wait 1.25 s, menu 5 waits 1.8 s, menu 2 waits 1.3
		// s, and any other name waits 0.
		if (objName == "PlayerMainMenu3(Clone)") {
			length=1.25f;
		}
        if (objName == "PlayerMainMenu4(Clone)") {
			length=1.25f;
		} else if (objName == "PlayerMainMenu5(Clone)") {
			length=1.8f;
		} else if(objName == "PlayerMainMenu2(Clone)"){
			length=1.3f;
		}
		yield return new WaitForSeconds (length);  
		if (objName == "PlayerMainMenu3(Clone)") {
			anim.CrossFade("FinalJump",0.2f);
		} else {
			anim.CrossFade ("Idle", 0.2f);
		}

		// Runs forever. With a 30% chance it waits 5 s and plays Slide (menu 2) or FinalJump;
		// otherwise it waits the delay and returns to Idle.
		while (true) {
			int RandomOnes=Random.Range(0,100);
			if(RandomOnes<30){
				yield return new WaitForSeconds (5);
				if(objName=="PlayerMainMenu2(Clone)"){
					anim.CrossFade("Slide",0.2f);
				}else{

				anim.CrossFade("FinalJump",0.2f);
				}

			}
			else{
				yield return new WaitForSeconds (length);
				anim.CrossFade("Idle",0.2f);
			}

		}
	}
}
