/*
 * One slot in the battle lineup, shown in one of three states: locked, empty with an add prompt,
 * or filled with a hero's icon, type, grade frame and level. InitHeroData chooses the state. A
 * click asks the list panel, found by name in Start, to remove this slot's hero from its cached
 * battle heroes by heroID.
 */
using UnityEngine;
using UnityEngine.UI;
   
public class BattleSettingShowHero : MonoBehaviour
{
    public GameObject ImageHeroBG;
    public GameObject ImageLock;
    public GameObject ImageAddHero;
    public Image ImageHeroIconButton;
    public Image ImageHeroType;
    public Text TextHeroLevel;
    public Image ImageHeroGrade;
    public Text TextUnlockPromt;
    private ArmyHeroData mHeroData;
    private int index;
    void Start()
    {
        // GameObject.Find only sees active objects, so the panel with this exact name must be
        // active when this slot starts.
        RootPanel = GameObject.Find("UIBattleHerosListPanel").GetComponent<UIBattleHerosListPanel>();
    }
    public void InitHeroData(ArmyHeroData data,bool isLocked,int indexx)
    {
        mHeroData = data; 
        index = indexx; 
        isLock = isLocked; 
        // Locked wins over data: even when a hero is passed in, only the lock shows, and the
        // return skips all later setup.
        if(isLocked)
        {
            ImageHeroBG.SetActive(false);
            ImageLock.SetActive(true);
            ImageAddHero.SetActive(false);
            TextUnlockPromt.text = string.Empty;
            return;
        }

        // An empty slot shows the add prompt; there is no return, but the next check is false, so
        // nothing else is changed.
        if (mHeroData ==null)
        {  
            ImageHeroBG.SetActive(false);
            ImageLock.SetActive(false);
            ImageAddHero.SetActive(true);

           
        }

        if(mHeroData!=null)
        {
            ImageHeroBG.SetActive(true);
            ImageLock.SetActive(false);
            ImageAddHero.SetActive(false);
            // The icon path is built from the rect head icon name plus a .png suffix under
            // Textures/Herohead.
            ImageHeroIconButton.sprite = Util.LoadResource<Sprite>("Textures/Herohead/" + mHeroData.headIcon_rect+".png");
            ImageHeroType.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type));
            ImageHeroGrade.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mHeroData.grade));
            TextHeroLevel.text = "Lv."+mHeroData.level;
       }
    }
    private UIBattleHerosListPanel RootPanel;
    private bool isLock;
    public void OnHeroClick()
    {
        // Removal is done by the panel; this slot only passes the hero's heroID.
        RootPanel.RemoveACasheBattleHero(mHeroData.heroID);
    }
}
