/*
 * Lets an object named Player4(Clone) pass through this rolling prop while the shield type is
 * Shield, by turning off colliders and gravity. It restores them on exit, or whenever the
 * Reduction preference equals "1".
 */
using UnityEngine;

public class CompatibleWithProps : MonoBehaviour
{
    public SphereCollider _SPHERE;

    void OnTriggerEnter(Collider col)
    {

        if (gameObject.name == "RollingBall_World_4" || gameObject.name == "RollingBall_World_2" || gameObject.name == "RollingBall_World_3" || Application.loadedLevelName == "Level_33" )
        {
            if (ItemManager.instance.mShieldType == ItemManager.ShieldType.Shield)
            {
                // Set whenever any collider enters, as long as this object's name or the level
                // name matches.
                PlayerPrefs.SetInt("isStone", 1);
            }

        }

        if (col.gameObject.name == "Player4(Clone)" && ItemManager.instance.mShieldType == ItemManager.ShieldType.Shield)
        {


            _SPHERE.enabled = false;
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<SphereCollider>().enabled = false;

        }
    }


    void OnTriggerExit(Collider col)
    {
        // _SPHERE and isStone are restored for any exiting collider; gravity and this object's own
        // collider are restored only for the player.
        _SPHERE.enabled = true;
        PlayerPrefs.SetInt("isStone", 0);
        if (col.gameObject.name == "Player4(Clone)")
        {

            GetComponent<SphereCollider>().enabled = true;
            GetComponent<Rigidbody>().useGravity = true;

        }
    }


    void Update()
    {


        if (PlayerPrefs.GetString("Reduction") == "1")
        {

      
                _SPHERE.enabled = true;
                PlayerPrefs.SetInt("isStone", 0);
                GetComponent<SphereCollider>().enabled = true;
                GetComponent<Rigidbody>().useGravity = true;
           



        }
    }
}
