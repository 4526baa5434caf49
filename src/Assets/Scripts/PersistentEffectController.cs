/*
 * Switches all assigned effect objects together: HideAll deactivates and ShowAll activates each
 * non-null entry in Effects, skipping empty slots, so partly filled arrays are handled.
 */
using UnityEngine;

public class PersistentEffectController : MonoBehaviour
{
    public GameObject[] Effects;

    void Start ()
    {
	}

	// Update is called once per frame
	void Update ()
    {
	}

    public void HideAll()
    {
        for (int i = 0; i < Effects.Length; ++i)
        {
            if (Effects[i] != null)
            {
                Effects[i].SetActive(false);
            }
        }
    }

    public void ShowAll()
    {
        for (int i = 0; i < Effects.Length; ++i)
        {
            if (Effects[i] != null)
            {
                Effects[i].SetActive(true);
            }
        }
    }
}
