/*
 * When OnClick runs, it plays one particle effect and then each effect in the list, in order; an
 * empty list plays only the first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class BtUpGrade : MonoBehaviour {

	public ParticleSystem ui_effect_guangdian;
	public List<ParticleSystem> ui_effect_changguang = new List<ParticleSystem>();

	public void OnClick()
	{
		ui_effect_guangdian.Play ();
		for (int i = 0; i < ui_effect_changguang.Count; i++) {
			ui_effect_changguang [i].Play ();
		}

		Button btn= this.GetComponent<Button> ();
	}
}
