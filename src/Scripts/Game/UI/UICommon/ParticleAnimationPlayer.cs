/*
 * Plays an animator state and the matching effect for an AnimationState, and needs both components
 * on the same object.
 */
using UnityEngine;

	[ExecuteInEditMode]
	public class ParticleAnimationPlayer : MonoBehaviour 
	{
		 
		void Start () 
		{
		}
		
		void Update () 
		{
		}
		
		public void PlayOnce(AnimationState state)
		{
			gameObject.GetComponent<Animator>().Play(AnimationController.AnimationNames[(int)state]);
			gameObject.GetComponent<AnimationEffectController>().PlayEffect(state);
		}
	}
