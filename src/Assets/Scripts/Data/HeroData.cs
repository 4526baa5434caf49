/*
 * Serializable hero description that combines fixed design values with per-model presentation and
 * combat settings copied from the model table. InitFromModelTable fans one ModelData row out into
 * the attack, attackable and moveAI sub-objects and the audio fields. The virtual methods give
 * base defaults.
 */
using System;
using UnityEngine;
using Common.Base;

[Serializable]
public class HeroData
{
    // 基础信息 
    public int id = 0;
    public int heroID = 0;       //设计配置表英雄ID
    public string name;
    public string selectAudio;
    public string placeAudio;
    public string retargetAudio;
    public string recruitAudio;


    public int modelID = 0;
    public string model;
    public string uimodel = string.Empty;
    public float ModelScale;
    public float angle;
    public Vector3 offset = Vector3.zero; // 广告提示UI的偏移量

    public int talentID = 0;

    //英雄描述
    public string Desc;

    public AttackData attack = new AttackData();
    public DamageData damage = new DamageData();	
    public AttackableData attackable = new AttackableData();
    public MoveAIData moveAI = new MoveAIData();
    public SearchEnemyData searchEnemy = new SearchEnemyData();

    public int currentsoliderNumber; //现在的兵数

    public HeroData()
    {
    }

    public virtual void InitById(int Id, int iDataId)
    {
    }

    /// <summary>
    /// Looks up the row by the modelID field, not by the parameter, so modelID must be set before
    /// calling.
    /// </summary>
    public void InitFromModelTable(int modelID)
    {
        ModelData pModelData = new ModelData();
        pModelData.InitByID(this.modelID);
        attack.MinAttackInterval = pModelData.MinAttackInterval;
        uimodel = pModelData.uimodel;
        model = pModelData.model;
        ModelScale = pModelData.HeroModelScale;
        moveAI.RotateSpeed = pModelData.rotatespeed;
        angle = pModelData.angle;

        // A throwing value of 1 marks a ranged attacker; any other value means melee.
        attack.bIsRemote = (pModelData.throwing == 1) ? true : false;
        attack.attackAudio = pModelData.attacksound;
        attack.bulletInfo.bulletSpeed = pModelData.missilesspeed;
        attack.bulletInfo.bulletModel = pModelData.missilesmodel;        
        attack.bulletInfo.hitAudio = pModelData.hitsound;
        // The same heightoffset column feeds both the hit height offset and the health bar height.
        attackable.heightOffset = pModelData.heightoffset;
        attackable.HealthHeight = pModelData.heightoffset;
        attackable.attackableRange = pModelData.attackablerange;
        attackable.hitYOffset = pModelData.hitYOffset;
        attackable.scale = pModelData.bloodStripSize;
        attackable.deathAudio = pModelData.deathsound;
        placeAudio = pModelData.placesound;
        selectAudio = pModelData.selectsound;
        retargetAudio = pModelData.retargetsound;
        recruitAudio = pModelData.recruitsound;
    }

    /// <summary>
    /// The base class reports 0 total soldiers; GetCurSoldierCount below returns
    /// currentsoliderNumber as set by callers.
    /// </summary>
    public virtual int GetTotalSoldierNumber()
    {
        return 0;
    }

    public virtual int GetCurSoldierCount()
    {
        return currentsoliderNumber;
    }
}
