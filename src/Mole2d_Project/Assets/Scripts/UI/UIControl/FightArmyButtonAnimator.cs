/*
 * Holds an inspector-assigned Animator and returns it through GetButtonAnimator.
 */
using UnityEngine;

public class FightArmyButtonAnimator : MonoBehaviour {

    public Animator mButtonAnimator;

    public Animator GetButtonAnimator()
    {
        return mButtonAnimator;
    }

}
