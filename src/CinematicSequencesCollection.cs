/*
 * Sets up the level-11 intro from a PlayerPrefs flag. Awake toggles the boss, checkpoint, platform
 * and tutorial objects and moves the spawn point. Start then shows or hides the player mesh, the
 * game panel and a trigger object to match.
 */
using UnityEngine;

public class CinematicSequencesCollection : MonoBehaviour{
    public GameObject _BossObject;
    public GameObject _CheckPoint;
    public GameObject _SpawnPoint;
    public GameObject _ThePlatform;
    public GameObject _Tutorials_Level_11;
    public GameObject _CheckPointTriggerTrigger;


    private void Awake()
    {
        // Only the exact string "false" skips the cinematic; any other value, or a missing key,
        // takes the cinematic branch with the spawn at (266, 35, 0).
        if (PlayerPrefs.GetString("11_level_Animation") == "false")
        {
            _BossObject.SetActive(false);
            _CheckPoint.SetActive(false);
            _ThePlatform.SetActive(false);
            _Tutorials_Level_11.SetActive(true);
            _SpawnPoint.transform.localPosition = new Vector3(16, 18, 0);
        }
        else
        {
            _SpawnPoint.transform.localPosition = new Vector3(266, 35, 0);
            _BossObject.SetActive(true);
            _ThePlatform.SetActive(true);
            _CheckPoint.SetActive(true);
            _Tutorials_Level_11.SetActive(false);
        }
    }



	// Use this for initialization
	void Start () { 
        SkinnedMeshRenderer playerMeshRenderer = GameObject.FindGameObjectWithTag("HeroTexture").GetComponent<SkinnedMeshRenderer>();
        if (PlayerPrefs.GetString("11_level_Animation") == "false")
        {
            playerMeshRenderer.enabled = true;
            // GameObject.Find only finds active objects, so the panel must be active at this point
            // to be found.
            GameObject.Find("GamePanel(Clone)").SetActive(true);
            _CheckPointTriggerTrigger.SetActive(true);
        }
        else
        {
            GameObject.Find("GamePanel(Clone)").SetActive(false);
            _CheckPointTriggerTrigger.SetActive(false);
            playerMeshRenderer.enabled = false;
        }
	}

	// Update is called once per frame
	void Update () {
	}
}
