/*
 * Runs the battle: Init creates the plane, guard, bullet and explosion subsystems once, and Update
 * advances them with the frame delta unless the battle is paused or not initialized. After that, a
 * left click that does not land on UI fires the main plane and tells Lua about the click.
 * ClearAllData resets the scene parents and the pause flag, then empties every subsystem and the
 * shared pools. Plane lookups and state changes go to the main plane when the id matches it, and
 * to the sub-plane system otherwise. A boss death shakes the boss, scatters explosion bursts
 * around it and then destroys it.
 */
using DG.Tweening;
using System.Collections;
using UI.Controller;
using UnityEngine;

[SLua.CustomExLuaClass]
public class BattleManager : Utils.Singleton<BattleManager>
{
	public PlaneSys planeSys;
	public SubPlaneSys subPlaneSys;
	public MonsterPlaneSys monsterPlaneSys;

	public BulletSys bulletSys;

	public MainPlane mainPlane;

	public GuardSys guardSys;

	public BoomEffectSys boomEffectSys;

	private bool bPause;

	private bool bInit;

	private Transform tfPlaneParent;

	private Transform tfEffectParent;
	public void Init()
	{
		// Repeat calls do nothing, so existing subsystems keep their state; ClearAllData does not
		// reset bInit, so Init will not rebuild the subsystems after a clear.
		if (bInit)
			return;

		planeSys = new PlaneSys();

		mainPlane = new MainPlane();
		mainPlane.planeState = PlaneState.Creating;
		guardSys = new GuardSys();

		subPlaneSys = new SubPlaneSys();
		monsterPlaneSys = new MonsterPlaneSys();

		bulletSys = new BulletSys();
		boomEffectSys = new BoomEffectSys();

		bInit = true;
	}
	public void ClearAllData()
	{
		tfPlaneParent = null;
		tfEffectParent = null;
		bPause = false;

		// The parents and the pause flag are reset even before Init, but the subsystem clears need
		// the instances that Init creates.
		if (!bInit)
			return;

		planeSys.ClearData();
		guardSys.ClearData();
		subPlaneSys.ClearData();
		monsterPlaneSys.ClearData();
		bulletSys.ClearData();
		boomEffectSys.ClearData();
		Utils.Singleton<GoldCoinManager>.getInstance().ClearData();
		Utils.Singleton<ObjectPools>.getInstance().ClearData();
        Utils.Singleton<BulletPoolsMgr>.getInstance().ClearData();
		Debug.Log("清空所有数据C#");
	}

	/// <summary>
	/// Clears only the plane and sub-plane systems, leaving bullets, monsters and effects
	/// untouched; Init must have run first.
	/// </summary>
	public void ClearDataForShuttle()
	{
		planeSys.ClearDataForShuttle();
		subPlaneSys.ClearDataForShuttle();

	}

	public void SetParent(Transform planeParent, Transform effectParent)
	{
		tfPlaneParent = planeParent;
		tfEffectParent = effectParent;
	}

	public Transform GetPlaneParent()
	{
		return tfPlaneParent;
	}

	public Transform GetEffectParent()
	{
		return tfEffectParent;
	}

	public void SetBattlePause(bool pause)
	{
		bPause = pause;
	}

	/// <summary>
	/// Returns the pause flag, so true means the battle is paused.
	/// </summary>
	public bool GetBattleState()
	{
		return bPause;
	}

	public void ClickScreen()
	{
		mainPlane.FireBullet();
        UIManager.CallLuaFuncParam("Battle:ClickScreen", "", 0);
    }

	void Update()
	{
		// While paused, click input below is ignored as well as the subsystem updates.
		if( this.bPause == true || this.bInit == false)
			return;

		planeSys.Update( Time.deltaTime );
		mainPlane.onUpdate( Time.deltaTime );
		subPlaneSys.Update( Time.deltaTime );
		monsterPlaneSys.Update( Time.deltaTime );
		bulletSys.Update( Time.deltaTime );
		boomEffectSys.Update( Time.deltaTime );

		if (Input.GetMouseButtonDown(0))
		{
			// A click over UI is consumed here so it does not also fire a bullet.
			if (UtilTools.ClickUI())
			{
				return;
			}
			ClickScreen();
			return;
		}
	}
	public static bool IsPointerOverGameObject()
	{
		//射线碰撞事件
		UnityEngine.EventSystems.PointerEventData eventData = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
		//当前鼠标位置
		eventData.pressPosition = Input.mousePosition;
		eventData.position = Input.mousePosition;
		//分配给射线碰撞
		System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult> list = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();

		//射线碰撞（参数1：射线碰撞事件，参数2：碰撞返回值）主要判断鼠标所在方向是否有UI
		UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventData, list);
		return list.Count > 0;
	}

	/// <summary>
	/// The main plane's id is checked first, and any other id is looked up among the sub planes.
	/// </summary>
	public Plane GetPlaneByID(int planeId)
	{
		if (planeId == mainPlane.PlaneId)
		{
			return mainPlane;
		}

		return subPlaneSys.GetSubPlane(planeId);
	}

	public void SetPlaneState(int planeId, PlaneState state)
	{
		if (planeId == mainPlane.PlaneId)
		{
			mainPlane.SetPlaneState(state);
			return;
		}

		subPlaneSys.SetPlaneState(planeId, state);
	}

	public void BossDeadEffect(GameObject planeObj,float scale)
    {
		StartCoroutine(BossDeadEffectCoroutine(planeObj, scale));
    }
	private IEnumerator BossDeadEffectCoroutine(GameObject planeObj,float scale)
    {
		Vector3 tmpPos = Vector3.zero;
		Vector3 planePos = planeObj.transform.localPosition;
		// Shakes for 1.4 s with strength 30, vibrato 25 and randomness 40, fading out by the end.
		planeObj.transform.DOShakePosition(1.4f, 30f, 25, 40, false, true);
		// Seven rounds of two bursts 0.2 s apart give 14 bursts over about 1.4 s, matching the
		// shake. Each burst is offset up to ±200 in x and ±100 in y from the position captured at
		// the start. If planeObj is gone, the remaining rounds skip without waiting.
		for (int i = 0; i < 7; i++)
        {
			if (planeObj != null)
            {
				tmpPos.x = planePos.x + Random.Range(-200f,200f);
				tmpPos.y = planePos.y + Random.Range(-100f, 100f);
				Utils.Singleton<BattleManager>.getInstance().boomEffectSys.PlayBoom(tmpPos, "siwang", scale);

				tmpPos.x = planePos.x + Random.Range(-200f, 200f);
				tmpPos.y = planePos.y + Random.Range(-100f, 100f);
				Utils.Singleton<BattleManager>.getInstance().boomEffectSys.PlayBoom(tmpPos, "siwang", scale);

				yield return new WaitForSeconds(0.2f);
			}
		}
		

		// The null check covers an object that was destroyed elsewhere while the bursts played.
		if (planeObj != null)
		{
			Object.Destroy(planeObj);
		}
	}
	
}
