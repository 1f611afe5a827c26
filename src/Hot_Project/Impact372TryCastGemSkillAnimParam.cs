/*
 * Makes resonance gems on the board cast their skills, one entry at a time. For each entry it
 * finds the piece by id, or by position when the id misses or no longer names a resonance gem. It
 * syncs the target, plays the piece's cast animation and draws a lightning line to the target. It
 * then awaits the skill's effect animation through a fresh ItemBattleSkill, so entries play
 * strictly one after another.
 */
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project;

public class Impact372TryCastGemSkillAnimParam : BaseBattleImpactAnimParam
{
    /// <summary>
    /// One cast: the piece id and its board position as a fallback, the skill config, the target
    /// snapshot and the optional effect animation to await.
    /// </summary>
    public class CastGemSkillAnimParam
    {
        public int PosX;
        public int PosY;
        public int unitId;
        public ConfSkill ConfSkill;
        public BattleUnitSnapshot Target;
        public BattleItemSkillDoEffectAnimParam SkillDoEffectAnimParam;
    }

    public List<CastGemSkillAnimParam> CastGemSkillAnimParamList;
    public override IEnumerator ExecuteAnim()
    {
        // The list must not be null; each entry finishes before the next begins.
        for (var i = 0; i < CastGemSkillAnimParamList.Count; i++)
        {
            var item = CastGemSkillAnimParamList[i];
            var confSkill = item.ConfSkill;
            var matchItem = HotSingleton<SysModel>.Instance.getItem(item.unitId);
            if (matchItem == null)
            {
                HotLog.Warn("#共振宝石# <color=#45ff96>棋子id:{0}找不到</color>", item.unitId);
                // Falls back to the piece at the logged board position. That lookup can also miss,
                // and such an entry is skipped.
                matchItem = HotSingleton<SysModel>.Instance.getItem(item.PosX, item.PosY);
            }
            else if (!matchItem.IsResonanceGem)
            {
                //万一这个宝石已经被销毁了呢。。所以这里还是要取一次试试看。但是不应该走到这里
                HotLog.Info($"#共振宝石# 给出的id:{item.unitId}不是共振宝石的情况;试图使用位置({item.PosX},{item.PosY})的棋子释放闪电");
                matchItem = HotSingleton<SysModel>.Instance.getItem(item.PosX, item.PosY);
            }
            // Skips only this entry when neither the id nor the position finds a piece.
            if (matchItem == null)
            {
                continue;
            }
            var controller = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(item.Target);
            if (controller == null)
            {
                // A missing target ends the whole coroutine, so later entries in the list do not
                // play either.
                yield break;
            }
            controller.SyncWithLogic(item.Target);
            matchItem.PlayCastSkillAnim();
            LightEffect(matchItem, controller);
            //生成skill
            ItemBattleSkill battleSkill = new ItemBattleSkill(HotSingleton<BattleManager>.Instance.battleInfo, confSkill, matchItem, null);
            if (item.SkillDoEffectAnimParam != null)
            {
                // Awaited, so the next piece's lightning starts after this effect finishes.
                yield return battleSkill.DoEffectAnim(item.SkillDoEffectAnimParam);
            }
        }
        yield return null;
    }

    /// <summary>
    /// Spawns the lightline effect matching the piece type in the battle effect group. It stretches
    /// each particle renderer to the start-to-end distance plus 2, then rotates and places the
    /// effect so it runs from the piece's skill start point toward the target's skill end point.
    /// </summary>
    private void LightEffect(MatchItem matchItem, BattleHuman randomTarget)
    {
        var screenBattle = (ScreenBattle)ScreenManager.GetScreen(ScreenID.Battle);
        var p = PoolInstantiater.GetPoolObject($"effect_battle_lightline_{matchItem._Type}", matchItem.WorldPos);
        p.transform.SetParent(screenBattle.EffectGroup);
        float distance = Vector2.Distance(matchItem.getSkillStartPoint(), randomTarget.getSkillEndPoint());
        ParticleSystemRenderer[] componentsInChildren = p.GetComponentsInChildren<ParticleSystemRenderer>();
        foreach (ParticleSystemRenderer particleSystemRenderer in componentsInChildren)
        {
            particleSystemRenderer.lengthScale = distance + 2f;
        }

        Vector3 endPoint = new Vector3(randomTarget.getSkillEndPoint().x, randomTarget.getSkillEndPoint().y, 0f);
        float angle = Mathf.Atan2(endPoint.y - matchItem.getSkillStartPoint().y, endPoint.x - matchItem.getSkillStartPoint().x);
        // Converts the Atan2 result from radians to degrees.
        float degrees = 57.29578f * angle;
        // The net angle is degrees + 90, e.g. a target straight to the right (0°) gives 90° and
        // one straight above (90°) gives 180°.
        p.transform.rotation = Quaternion.Euler(0f, 0f, 180f + (degrees - 90f));
        p.transform.position = matchItem.getSkillStartPoint();
    }
}
