/*
 * Loads one row of the 3D model table into fields used for scale, rotation, health bar placement,
 * attack style and sound names; HeroData, for example, copies them into its sub-objects. InitByID
 * is the only loader, and if the model table is missing the fields keep their initial values.
 */
using UnityEngine;
using Common.Base;
//数据表_3D模型表

public class ModelData
{
    public int modelid;                //模型ID
    public string model;                //3D模型ID
	public string uimodel;			     //2DUI模型ID
    public float angle = 0f;                 //模型攻击角度限制
    public int rotatespeed;                 //模型旋转速度
    public int heightoffset = 0;                 //头顶血条高度
    public int attackablerange = 0;               //选中范围半径
    public int hitYOffset = 0;                   //受击高度偏移
    public float bloodStripSize;               //血条大小

    public string attacksound;                   //攻击音效
    public string hitsound;                      //受击音效
    public string deathsound;                    //死亡音效
    public string placesound;                    //放置音效
    public string recruitsound;                  //招募音效
    public string retargetsound;                 //变更目标音效
    public string selectsound;                   //选中音效

    public int throwing = 0;                     //1为远程攻击，0为近战攻击
    public string missilesmodel;                 //子弹模型
    public int missilesspeed = 0;                 //子弹飞行速度

    public float HeroModelScale;
    public float SoldierModelScale;

    public int MinAttackInterval;
    public string changeTargetAudio;

    public ModelData()
	{
	}

    public void InitByID(int modelid)
    {
        TableInfo modelTable = Singleton<TableDataManager>.GetInstance().modelTable;
        // With no table nothing is set, not even modelid.
        if (modelTable != null)
        {
            this.modelid = modelid;
            // Some fields read a column with a different name: hitYOffset from hithight,
            // bloodStripSize from scale, HeroModelScale from modelsize and SoldierModelScale from
            // zoompercentage.
            model = modelTable.GetString(this.modelid, "model");
            uimodel = modelTable.GetString(this.modelid, "uimodel");
            angle = modelTable.GetFloat(this.modelid, "angle");
            rotatespeed = modelTable.GetInt(this.modelid, "rotatespeed");
            heightoffset = modelTable.GetInt(this.modelid, "heightoffset");
            hitYOffset = modelTable.GetInt(this.modelid, "hithight");
            attackablerange = modelTable.GetInt(this.modelid, "attackablerange");
            bloodStripSize = modelTable.GetFloat(this.modelid, "scale");
            attacksound = modelTable.GetString(this.modelid, "attacksound");
            hitsound = modelTable.GetString(this.modelid, "hitsound");
            deathsound = modelTable.GetString(this.modelid, "deathsound");
            placesound = modelTable.GetString(this.modelid, "placesound");
            recruitsound = modelTable.GetString(this.modelid, "recruitsound");
            retargetsound = modelTable.GetString(this.modelid, "retargetsound");
            selectsound = modelTable.GetString(this.modelid, "selectsound");

            // HeroData treats 1 as ranged and any other value as melee.
            throwing = modelTable.GetInt(this.modelid, "throwing");
            missilesmodel = modelTable.GetString(this.modelid, "missilesmodel");
            missilesspeed = modelTable.GetInt(this.modelid, "missilesspeed");

            HeroModelScale = modelTable.GetFloat(this.modelid, "modelsize");
            SoldierModelScale = modelTable.GetFloat(this.modelid, "zoompercentage");

            // Uses the parameter rather than this.modelid, but the two hold the same value here.
            MinAttackInterval = modelTable.GetInt(modelid, "minattackinterval");

            // Reads the same retargetsound column as the retargetsound field, so the two always
            // match after loading.
            changeTargetAudio = modelTable.GetString(this.modelid, "retargetsound");
        }
    }
}
