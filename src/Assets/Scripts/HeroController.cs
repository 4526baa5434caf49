/*
 * Stores the HeroData passed to Init and returns it from GetHeroData.
 */
using UnityEngine;

public class HeroController : MonoBehaviour
{
    private HeroData mData;

    public void Init(HeroData data)
    {
        mData = data;
    }

    public HeroData GetHeroData()
    {
        return mData;
    }
}
