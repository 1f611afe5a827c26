/*
 * Plays gem skills cast from dragon gems on the board, one entry at a time. For each entry it
 * finds the board item by unitId, falling back to the stored position, syncs the target unit, and
 * draws a lightning line from the item to the target. It then waits for that skill's effect
 * animation before moving to the next entry. After all entries, the shared sameTimeShow runs and
 * is waited on. If any target has no on-screen unit, the whole coroutine stops, which also skips
 * later entries and sameTimeShow.
 */
namespace Hot_Project
{
    using DG.Tweening;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public  class Impact200TryCastGemSkillAnimParam : Hot_Project.BattleLogic.BaseBattleImpactAnimParam
    {
        public List<CastGemSkillAnimParam> CastGemSkillAnimParamList;
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            for (int i = 0; i < CastGemSkillAnimParamList.Count; i++)
            {
                Impact200TryCastGemSkillAnimParam.CastGemSkillAnimParam castGemSkillAnimParam = CastGemSkillAnimParamList[i];
                ConfSkill confSkill = castGemSkillAnimParam.ConfSkill;

                MatchItem matchItem = HotSingleton<SysModel>.Instance.getItem(castGemSkillAnimParam.unitId);
                // Falls back to PosX/PosY both when no item has this id and when the item found is
                // not a dragon gem; only the second case is logged at info level.
                if (matchItem == null)
                {
                    HotLog.Warn("#屠龙# <color=#45ff96>棋子id:{0}找不到</color>", castGemSkillAnimParam.unitId);
                    matchItem = HotSingleton<SysModel>.Instance.getItem(castGemSkillAnimParam.PosX, castGemSkillAnimParam.PosY);
                }
                else if (!matchItem.IsDragonGem)
                {
                    var err = $"#屠龙# 给出的id:{castGemSkillAnimParam.unitId}不是屠龙宝石的情况;试图使用位置({castGemSkillAnimParam.PosX},{castGemSkillAnimParam.PosY})的棋子释放闪电";
                    HotLog.Info(err);
                    matchItem = HotSingleton<SysModel>.Instance.getItem(castGemSkillAnimParam.PosX, castGemSkillAnimParam.PosY);
                }
                BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(castGemSkillAnimParam.Target);
                if (battleHuman == null)
                {
                    // Ends the whole animation rather than skipping this entry, so later gems and
                    // sameTimeShow do not play.
                    yield break;
                }
                battleHuman.SyncWithLogic(castGemSkillAnimParam.Target);
                matchItem.PlayCastSkillAnim();
                LightEffect(matchItem, battleHuman);
                // A new skill object is built for each entry; its effect animation runs, and is
                // waited on, only when SkillDoEffectAnimParam is set.
                ItemBattleSkill itemBattleSkill = new ItemBattleSkill(HotSingleton<BattleManager>.Instance.battleInfo, confSkill, matchItem, null);
                if (castGemSkillAnimParam.SkillDoEffectAnimParam != null)
                {
                    yield return itemBattleSkill.DoEffectAnim(castGemSkillAnimParam.SkillDoEffectAnimParam);
                }
            }
            yield return sameTimeShow.ExecuteAnim();
            yield return null;
        }

        /// <summary>
        /// Places a pooled line effect chosen by the item's _Type. Its particles are stretched to
        /// the start-to-target distance plus 2, and it is turned to point at the target. Atan2
        /// gives radians, and 57.29578 converts them to degrees. The final Z rotation is z + 90, so
        /// a target straight to the right (0°) gives 90° and a target straight above (90°) gives
        /// 180°.
        /// </summary>
        private void LightEffect(MatchItem matchItem, BattleHuman randomTarget)
        {
            ScreenBattle screenBattle = (ScreenBattle)ScreenManager.GetScreen(ScreenID.Battle);
            GameObject firstAction = PoolInstantiater.GetPoolObject(string.Format("effect_battle_lightline_{0}", matchItem._Type), matchItem.WorldPos, false, true, 1);
            firstAction.transform.SetParent(screenBattle.EffectGroup);
            Vector2 startPoint = (Vector2)matchItem.getSkillStartPoint();
            Vector2 endPoint = (Vector2)randomTarget.getSkillEndPoint();
            float distance = Vector2.Distance(startPoint, endPoint);
            ParticleSystemRenderer[] componentsInChildren = firstAction.GetComponentsInChildren<ParticleSystemRenderer>();
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                componentsInChildren[i].lengthScale = distance + 2f;
            }
            Vector3 position = new Vector3(randomTarget.getSkillEndPoint().x, randomTarget.getSkillEndPoint().y, 0f);
            float angle = Mathf.Atan2(position.y - matchItem.getSkillStartPoint().y, position.x - matchItem.getSkillStartPoint().x);
            float z = 57.29578f * angle;
            firstAction.transform.rotation = Quaternion.Euler(0f, 0f, 180f + (z - 90f));
            firstAction.transform.position = matchItem.getSkillStartPoint();
        }

        /// <summary>
        /// One gem cast: unitId picks the item first and PosX/PosY is the fallback cell, while
        /// Target and ConfSkill drive the effect.
        /// </summary>
        public class CastGemSkillAnimParam
        {
            public int PosX;
            public int PosY;
            public int unitId;
            public ConfSkill ConfSkill;
            public Hot_Project.BattleLogic.BattleUnitSnapshot Target;
            public Hot_Project.BattleLogic.BattleItemSkillDoEffectAnimParam SkillDoEffectAnimParam;

            public CastGemSkillAnimParam()
            {
            }
        }
    }

    
}
