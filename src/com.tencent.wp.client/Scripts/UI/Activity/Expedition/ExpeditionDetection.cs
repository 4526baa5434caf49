/*
 * Forwards 2D collision-enter and trigger-exit events to CallBack with the other object's name
 * parsed as an integer, so the name must be numeric or int.Parse throws.
 */
using UnityEngine;

public class ExpeditionDetection: MonoBehaviour
{
    public Callback<int> CallBack;

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (CallBack != null)
            CallBack(int.Parse(other.gameObject.name));
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if(CallBack != null)
            CallBack(int.Parse(coll.name));
    }
	}
