/*
 * Shows a zero-based star value as that many plus one active star objects.
 */
using UnityEngine;

public class StarsItem : MonoBehaviour {

    public GameObject[] Stars;

    private int mStarNum = 0;

    public int MStar
    {
        set
        {
            // Values of Stars.Length or more are ignored. Setting 2 lights three stars, and the
            // getter then returns 3, not 2.
            if (Stars.Length > value)
            {
                mStarNum = value + 1;
                for (int i = 0; i < Stars.Length; i++)
                {
                    if (i<mStarNum)
                    {
                        Stars[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        Stars[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        get { return mStarNum; }
    }

}
