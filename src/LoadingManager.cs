/*
 * Starts a coroutine that waits one frame, then loads the MainMenu_0 scene.
 */
using UnityEngine;
using System.Collections;

public class LoadingManager : MonoBehaviour 
{
	void Start ()
    {
        StartCoroutine(LoadLevel());
    }

    IEnumerator LoadLevel()
    {

        yield return null;

        Application.LoadLevel("MainMenu_0");
    }

}
