/*
 * Writes the star total of one of four worlds, chosen by world, into the Text on the same object.
 * GetSaveData is read once in Start, so later changes to the totals show only when the object is
 * started again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBigGateStarNum : MonoBehaviour {
    public World world;
	// Use this for initialization
	void Start () {
        Text text = GetComponent<Text>();
        switch (world)
        {
            case World.World_1:
                text.text = GetSaveData.world_1_TotalStar.ToString();
                break;
            case World.World_2:
                text.text = GetSaveData.world_2_TotalStar.ToString();
                break;
            case World.World_3:
                text.text = GetSaveData.world_3_TotalStar.ToString();
                break;
            case World.World_4:
                text.text = GetSaveData.world_4_TotalStar.ToString();
                break;
            default:
                break;
        }
	}

    public enum World { World_1, World_2, World_3, World_4 };
    
}
