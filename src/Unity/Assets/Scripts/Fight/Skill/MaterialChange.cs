/*
 * Temporarily replaces every material on a set of renderers with one material loaded by name, and
 * restores the originals later. ChangeMaterial saves each renderer's materials into mOrMaterials
 * before swapping, and ResetMaterial puts them back. While mIsChanged is true, repeated
 * ChangeMaterial calls do nothing until a reset.
 */
using UnityEngine;
using Common.Base;

/// <summary>
/// 材质修改类
/// </summary>
public class MaterialChange : MonoBehaviour {

    /// <summary>
    /// 需要修改的MeshRenderer集合
    /// </summary>
    public Renderer[] Material;

    //是否变更材质，如果为false就可以变更成新材质，如果为true就是不可以变更
    private bool mIsChanged;

    //材质替换的时候保存原始材质的集合（一级为renderer，二级为mataterial）
    private Material[][] mOrMaterials;

    void Start()
    {
        // Allocated in Start, so ChangeMaterial relies on Start having run.
        mOrMaterials = new Material[Material.Length][];
    }

    void Update()
    {

    }

    /// <summary>
    /// 替换材质
    /// </summary>
    public void ChangeMaterial(string materialName)
    {
        if(mIsChanged)
        {
            return;
        }
        // Tries the scene's material cache first and falls back to Util.LoadResource only on a
        // miss.
        Material changeMat = MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().
            GetMaterialCache("Materials/" + materialName);
        if (changeMat == null)
        {
            changeMat = Util.LoadResource<Material>("Materials/" + materialName);
        }

        //新材质不为空
        if (changeMat != null)
        {
            for (int i = 0; i < Material.Length; i++)
            {
                //保存原始材质
                mOrMaterials[i] = new Material[Material[i].materials.Length];
                Material[] changeMats = new Material[mOrMaterials[i].Length];
                for(int j = 0; j < Material[i].materials.Length; j++)
                {
                     mOrMaterials[i][j] = Material[i].materials[j];
                    //修改材质,防止修改sharedmaterial
                    changeMats[j] = changeMat;
                }
                // Every slot gets the same material, so a renderer with three slots ends up with
                // three references to changeMat.
                Material[i].materials = changeMats;

                //shared也会随之变更,赛季皮肤因为需要使用,所以也要变更
                Material[i].material = changeMat;
            }
        }
        // Set even when no material was found, so later ChangeMaterial calls do nothing until
        // ResetMaterial.
        mIsChanged = true;
    }

    /// <summary>
    /// 重置材质
    /// </summary>
    public void ResetMaterial()
    {
        if (mIsChanged)
        {
            for (int i = 0; i < Material.Length; i++)
            {
                Material[i].materials = mOrMaterials[i];
                if(mOrMaterials[i].Length > 0)
                {
                    // Also restores the single material property from the first saved slot when
                    // there is one.
                    Material[i].material = mOrMaterials[i][0];
                }
            }

            mIsChanged = false;
        }
    }
}
