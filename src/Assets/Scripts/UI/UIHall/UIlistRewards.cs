/*
 * In attack-PvE mode, fills Container with one reward icon per reward, first from the map table's
 * rows for the entered map and then from the map manager's reward item list; in any other mode it
 * creates nothing. Each icon is a new instance of the RewardIcon prefab. Its Image child gets a
 * sprite chosen from the reward type or item id, and its Text child gets the amount formatted by
 * UIHellper.ConvertInt.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class UIlistRewards : MonoBehaviour {
    public GameObject Container;

    public UIlistRewards()
    {

    }

    void Start() {
        if(Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE) {
            int mapID = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapID();
            // gaintype and gainamount are read as parallel arrays for the same map ID, and entry i
            // of one pairs with entry i of the other. The loop indexes gainamounts by
            // giaintypes.Length, so gainamounts must be at least that long.
            int[] giaintypes = Common.Base.Singleton<TableDataManager>.GetInstance().mapidTable.GetIntArray(mapID,"gaintype");
            int[] gainamounts = Common.Base.Singleton<TableDataManager>.GetInstance().mapidTable.GetIntArray(mapID,"gainamount");

            for(int i = 0; i < giaintypes.Length; i++) {
                GameObject rewardIcon = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon")) as GameObject;
                // A failed instantiate skips only that reward, so later icons are still created.
                if(rewardIcon == null)
                    continue;

                // SetParent keeps the world transform by default, so local position, scale and
                // rotation are reset to put each icon at the container origin at prefab size.
                rewardIcon.transform.SetParent(Container.transform);
                rewardIcon.transform.localPosition = Vector3.zero;
                rewardIcon.transform.localScale = Vector3.one;
                rewardIcon.transform.localRotation = Quaternion.identity;
                
                rewardIcon.transform.FindChild("Image").gameObject.GetComponent<Image>().sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnSource(giaintypes[i]));
                rewardIcon.transform.FindChild("Text").gameObject.GetComponent<Text>().text = UIHellper.ConvertInt(gainamounts[i]);
            }

            // This second pass adds item rewards after the table rewards. It uses itemid as the
            // sprite source and count as the label, and fetches the list from the manager again on
            // every access.
            for(int i = 0; i < Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetRewardItemList().Count; i++) {
                GameObject rewardIcon = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon")) as GameObject;
                if(rewardIcon == null)
                    continue;

                rewardIcon.transform.SetParent(Container.transform);
                rewardIcon.transform.localPosition = Vector3.zero;
                rewardIcon.transform.localScale = Vector3.one;
                rewardIcon.transform.localRotation = Quaternion.identity;

                rewardIcon.transform.FindChild("Image").gameObject.GetComponent<Image>().sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnSource((int)Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetRewardItemList()[i].itemid));
                rewardIcon.transform.FindChild("Text").gameObject.GetComponent<Text>().text = UIHellper.ConvertInt(Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetRewardItemList()[i].count);
            }


        }
    }

	
}
