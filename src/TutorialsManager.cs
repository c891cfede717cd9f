/*
 * Shows a tutorial overlay for a number of level loads kept in PlayerPrefs as TutorialViewCount: a
 * count of zero or less destroys it on wake, each level load lowers the stored count, and the
 * run-start event fades it out and destroys it. Other panels' events fade and slide it in or out
 * through Display.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TutorialsManager : MonoBehaviour 
{
	private CanvasGroup group;
	private int _tutorialViewCount;

	private void Awake()
	{
		_tutorialViewCount = PlayerPrefs.GetInt("TutorialViewCount");

		if (_tutorialViewCount <= 0)
		{
			DestoryObject();
		}
	}

	private void Start()
	{
        var obj = GameObject.Find("Canvas");
		group = GetComponent<CanvasGroup>();
		if (obj != null)
		{
			// Reparents it under the object named Canvas with scale reset to one; it is then
			// placed first among siblings so other UI draws over it.
			transform.SetParent(obj.transform);
            transform.localScale = Vector3.one;
		}
		else
		{
            Logger.LogError("No Father");
		}
		
		transform.SetAsFirstSibling();
	}

    IEnumerator DestorySelf()
    {
        yield return new WaitForSeconds(4);
        RunToStartDestory();
    }

    private void RunToStartDestory()
    {
        // The object is destroyed only after the 0.3-second fade finishes.
        group.DOFade(0, 0.3f).SetAutoKill(false).OnComplete(DestoryObject);
    }

    private void DestoryObject()
    {
        Destroy(gameObject);
    }

    private void StartToDestory()
    {
        RunToStartDestory();
        StopCoroutine(DestorySelf());
    }

	private void OnEnable()
	{
        GameManager.OnStartToRun += StartToDestory;
		UIInGameInstantiate.TutorialsOnOff += Display;
		EndPanel.TutorialsDisplay += Display;
		GamePanel.TutorialsGamePanel += Display;
        GameManager.OnLoadLevel += LoadLevel;
	}

	private void OnDisable()
	{
		GameManager.OnStartToRun -= StartToDestory;
		UIInGameInstantiate.TutorialsOnOff -= Display;
		EndPanel.TutorialsDisplay -= Display;
		GamePanel.TutorialsGamePanel -= Display;
        GameManager.OnLoadLevel -= LoadLevel;
	}
	
	private void Display(bool isDisplay)
	{
        // Hiding fades to 0 and slides down to local y -1000; showing fades to 1 and slides back
        // to y 0.
        if(!isDisplay)
		{
			group.DOFade(0,0.3f).SetEase(Ease.InQuart).SetAutoKill(false);
            transform.DOLocalMoveY(-1000, 0.5f).SetEase(Ease.InQuad).SetAutoKill(false);
		}
		else
		{
            group.DOFade(1, 0.3f).SetEase(Ease.InQuad).SetAutoKill(false);
            transform.DOLocalMoveY(0f, 0.5f).SetEase(Ease.OutQuart).SetAutoKill(false);
		}
	}

    private void LoadLevel()
    {
        // Example: a stored count of 1 becomes 0 after one load, so the next overlay created
        // destroys itself in Awake.
        if (_tutorialViewCount >= 0)
        {
            _tutorialViewCount--;
            PlayerPrefs.SetInt("TutorialViewCount", _tutorialViewCount);
        }
    }
}
