/*
 * Waits delayMoveTime seconds, then moves toward targetPos. Once within 10 units, it stores
 * skillId on uiRoot's ComponentData, calls the Lua function named by nextStage if one is set, and
 * marks itself for recovery. Leaving the screen ends the bullet early, without that call.
 */
using UI.Controller;
using UnityEngine;

public partial class SkillStageBullet : Bullet
{
    private Vector2 targetPos;
    private string  nextStage;
    private int     skillId;
    private float   delayMoveTime;
    private float   costTime;

    public static SkillStageBullet Create(string name, GameObject bulletObj)
    {
        return new SkillStageBullet()
        {
            bulletName = name,
            bulletObj = bulletObj,
            bRecovery = false
        };
    }

    public void Init(int skillId,float delayMoveTime,Vector2 firerPos, Vector2 targetPos, float speed,string nextStage)
    {
        this.speed          = speed;
        this.targetPos      = targetPos;
        this.nextStage      = nextStage;
        this.skillId        = skillId;
        this.delayMoveTime  = delayMoveTime;
        this.costTime       = 0;
        
        bRecovery = false;
        bulletObj.transform.position = firerPos;


    }

    public override bool CanRecovery()
    {
        return bRecovery;
    }

    public override void onUpdate(float dt)
    {
        if (bRecovery == true)
            return;

        if (IsOutScreen() == true)
        {
            bRecovery = true;
            return;
        }

        // costTime counts from Init, and the off-screen check above also runs during the wait.
        costTime += dt;

        if (costTime < delayMoveTime)
            return;

        // Arrival uses a 10-unit radius, and setting bRecovery makes the Lua call happen only
        // once.
        if (Vector2.Distance(bulletObj.transform.localPosition,targetPos) > 10)
        {
            bulletObj.transform.localPosition = Vector3.MoveTowards(
                bulletObj.transform.localPosition, targetPos, speed * dt);

        }
        else
        {
            if (!string.IsNullOrEmpty(nextStage))
            {
                // Tag is set before the call, so the Lua side can read the skill id from uiRoot.
                ComponentData.Get(UI.Controller.UIManager.uiRoot).Tag = skillId;
                UI.Controller.UIManager.CallLuaFuncParam(nextStage,"", 0);
            }
            bRecovery = true;
        }
    }
}
