/*
 * Reacts to objects tagged Boss rather than the player: while isPlayerNear is false, it sends
 * true, then sends false three seconds later.
 */
using UnityEngine;
using System.Collections;

public class Boss_4_Projectile_CheckDistance : CheckDistance
{
    float _waitTime = 3f;

    public override void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Boss") && !isPlayerNear)
        {
            SendEvent(true);
            StartCoroutine("EventTimer");
        }
    }

    IEnumerator EventTimer()
    {
        yield return new WaitForSeconds(_waitTime);
        SendEvent(false);
    }
}
