/*
 * Plays the visual side of one immediate damage impact as a coroutine. It looks up the attacker
 * (mine) and target views, syncs them with their logic units, and shows the hit effect and damage
 * numbers on the target. It then shows protect, counter and rebound texts, and damage that is
 * shared to or spreads onto other units. Next it yields, in order, the per-unit hurt animations,
 * the recover animation and the attacker's death animation. It waits out the impact delay,
 * refreshes HP bars, starts the power and same-time animations without waiting for them, and
 * finally runs the base recursion.
 */
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project
{
    public class ImmediateHurtSkillAnimParam : AnimParam4Recursion
    {
        public BattleUnit4Attribute t;

        public BattleUnit4Attribute mine;

        public ConfImpact ConfImpact;

        /// <summary>
        /// When true, ExecuteAnim ends by yielding base.ExecuteAnim(), so the chained animations
        /// play only after everything here.
        /// </summary>
        public bool IsRecursion = true;

        public bool CommonAttack;

        public int damage;

        public int realDamage;

        public bool isCloneCommonAtk = false;

        public bool isProtect = false;

        /// <summary>
        /// The four element fields use -1 to mean unset; if any of them is above -1, the
        /// counter-attack display runs.
        /// </summary>
        public int elementPCount = -1;

        public int elementReflectBuff = -1;

        public int elementReflectBuffDamage = -1;

        public int elementThornsBuffDamage = -1;

        public int realCounterNum = 0;

        public int counterNum = 0;

        public float reboundHurtRate;

        public int reboundHurt;

        public int realReboundHurt;

        public bool isManaBuffAdd;

        public int addHpOnReflect;

        public bool shareBuff;

        /// <summary>
        /// Read by index in step with SharedDamageUnits, so both lists need the same length and
        /// order.
        /// </summary>
        public List<int> SharedDamages = new List<int>();

        public List<BattleUnitPos> SharedDamageUnits = new List<BattleUnitPos>();

        public ConfImpact diffusionBuff;

        /// <summary>
        /// DiffusionDamages, DiffusionPlayAnimDamages and DiffusionDamageUnits are read by the same
        /// index i, so they must stay aligned.
        /// </summary>
        public List<int> DiffusionDamages = new List<int>();

        public List<int> DiffusionPlayAnimDamages = new List<int>();

        public List<BattleUnitSnapshot> DiffusionDamageUnits = new List<BattleUnitSnapshot>();

        public int receiveBuffNum;

        public int realRecover;

        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public AnimParam4SameTimeShow BattleUnitRecoverAnimParam = new AnimParam4SameTimeShow();

        public List<BattleUnitRecoverAnimParam> BattleUnitRecoverAnimParamList;

        public int power;

        public bool canCanRevive = false;

        public int reviveHp = 0;

        public Impact105AnimParam Impact105AnimParam;

        public Impact44AnimParam Impact44AnimParam;

        public bool isShowBuffImgUseSubImpact;

        public string subImpactBuffIcon;

        public bool isShowCurseOfDragonBuffIcon = false;

        public string curseOfDragonBuffIcon;


        public BattleUnitAddPowerAnimParam CommonSkillImpact105AnimParam;

        public List<BattleUnitHurtAnimParam> HurtAnimParamList;

        public BattleUnitDeadAnimParam mineDead;

        public bool IsRecoverMinion;

        public override IEnumerator ExecuteAnim()
        {
            // A view can be missing, so target and Mine may be null, and every later use checks
            // for that.
            BattleHuman target = HotSingleton<BattleManager>.Instance.GetBattleHuman(t);
            target?.SyncWithLogic(t);
            BattleHuman Mine = HotSingleton<BattleManager>.Instance.GetBattleHuman(mine);
            Mine?.SyncWithLogic(mine);
            if (target != null)
            {
                MatchEffectManager.showSKillEffect(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, Mine);
            }

            if (Mine != null && target != null && CommonAttack &&
                !Mine.IsMinion)
            {
                //获取击中地面点
                MatchEffectManager.showBingzhongzhuangji_hero(target.getSkillBottomPoint());
            }

            if (target != null)
            {
                // Icon precedence: the sub-impact icon wins, then the curse-of-dragon icon, else
                // the configured buffIcon.
                string buffIcon = ConfImpact.buffIcon;
                if (isShowBuffImgUseSubImpact)
                {
                    buffIcon = subImpactBuffIcon;
                }
                else if(isShowCurseOfDragonBuffIcon){
                    buffIcon = curseOfDragonBuffIcon;
                }
                
                //克隆普攻多次攻击的打击段数处理
                if (isCloneCommonAtk)
                {
                    // Integer halving drops any remainder: damage 101 shows as two hits of 50.
                    int tmpDamage = damage / 2;
                    int tmpRealDamage = realDamage / 2;
                    for (int i = 0; i < 2; i++)
                    {
                        target.GetUI().skillHurt(ConfImpact, ConfImpact.hitNum, ConfImpact.hitTime, ConfImpact.delayTime, tmpDamage, tmpRealDamage,
                    null,null, buffIcon);
                    }
                    
                }
                else
                {
                    target.GetUI().skillHurt(ConfImpact, ConfImpact.hitNum, ConfImpact.hitTime, ConfImpact.delayTime, damage, realDamage,
                        null,null, buffIcon);
                }
            }

            if (isProtect && target != null)
            {
                target.GetUI()
                    .showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
            }

            // Counter-attack: the target shows the counter text, and the counter damage appears on
            // the attacker's side.
            if (elementPCount > -1 || elementReflectBuff > -1 || elementReflectBuffDamage > -1 ||
                elementThornsBuffDamage > -1)
            {
                if (target != null)
                {
                    target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_counterAtk"),
                        DamageUI.missSkin);
                }

                if (Mine != null)
                {
                    var mineUI = Mine.GetUI();
                    // A minion's counter damage is drawn on the UI returned by its GetGodFather
                    // instead of its own.
                    if (Mine.IsMinion)
                    {
                        mineUI = Mine.GetGodFather().GetUI();
                    }

                    mineUI.showDamageUI(realCounterNum, counterNum, null, "icon_buff_counterAtk");
                }
            }

            // Rebound works like the counter branch but uses the rebound amounts, and it can also
            // add power or restore HP on the target.
            if (reboundHurtRate > 0f)
            {
                if (target != null)
                {
                    target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_counterAtk"),
                        DamageUI.missSkin);
                }

                if (Mine != null)
                {
                    var mineUI = Mine.GetUI();
                    if (Mine.IsMinion)
                    {
                        mineUI = Mine.GetGodFather().GetUI();
                    }

                    mineUI.showDamageUI(realReboundHurt, reboundHurt, null, "icon_buff_counterAtk");
                }

                if (isManaBuffAdd && target != null)
                {
                    target.addPowerMovie(0);
                }

                if (addHpOnReflect > 0 && target != null)
                {
                    target.GetUI().skillRecover(addHpOnReflect, 0.0f, null, "", 0.0f, "huixue_fnt");
                    // The HP bar is refreshed right away so the recovered amount shows before the
                    // later refresh after the delay.
                    target.GetUI().RefreshHp(0);
                }
            }

            target?.PlayImpact107Action();
            Mine?.PlayImpact107Action();
            if (shareBuff && target != null)
            {
                var ids = SharedDamageUnits;
                for (int i = 0; i < ids.Count; i++)
                {
                    var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(ids[i]);
                    // The target already showed its hurt above, so only the other units that share
                    // the damage get numbers here; each shows SharedDamages[i] against the full
                    // damage.
                    if (battleHuman != target)
                    {
                        battleHuman.GetUI().showDamageUI(SharedDamages[i], damage, null, "");
                        battleHuman.PlayImpact107Action();
                    }
                }
            }

            if (diffusionBuff != null)
            {
                var ids = DiffusionDamageUnits;
                for (int i = 0; i < ids.Count; i++)
                {
                    var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(ids[i]);
                    if (battleHuman == null)
                    {
                        continue;
                    }
                    battleHuman.SyncWithLogic(ids[i]);
                    // A unit that is not found is skipped above, so only found units reach
                    // GetUI.
                    var battleUnit = battleHuman.GetUI();
                    // Each spread hit waits for the diffusion buff's data2 before it shows, and
                    // uses that buff's icon.
                    battleUnit.showDamageUIWithDelayTime(DiffusionDamages[i], DiffusionPlayAnimDamages[i], null,
                        diffusionBuff.buffIcon,delayTime:diffusionBuff.data2);
                    battleUnit.RefreshHp(0);
                    battleHuman.PlayImpact107Action();
                }
            }

            {
                {
                    if (HurtAnimParamList != null)
                    {
                        // Each hurt animation is yielded in turn, so they play one after another
                        // rather than together.
                        for (int i = 0; i < HurtAnimParamList.Count; i++)
                        {
                            var HurtAnimParam = HurtAnimParamList[i];
                            yield return BattleHuman.BattleUnitHurtAnim(HurtAnimParam,ConfImpact);
                        }

                    }

                    if (BattleUnitRecoverAnimParam != null)
                    {
                        yield return BattleUnitRecoverAnimParam.ExecuteAnim();
                    }

                    if (mineDead != null)
                    {
                        yield return mineDead.ExecuteAnim();
                    }
                }
                // The attacker gets receiveBuffNum shown as a heal only when this hit did damage.
                if (Mine != null && damage > 0 && receiveBuffNum > 0)
                {
                    Mine.GetUI().ShowWhiteColor(0);
                    Mine.GetUI().skillRecover(receiveBuffNum, 30.0f, null, "", 0.0f, "huixue_fnt");
                }

                if (ConfImpact != null)
                    yield return new WaitForSeconds(ConfImpact.delayTime / 1000.0f);
                if (IsRecoverMinion)
                {
                    // For a recovered minion the target is resynced without an index before the HP
                    // bars refresh.
                    target?.SyncWithLogicNoIndex(t);
                }
                // HP bars are refreshed after the wait, so they change once the hit and delay have
                // played.
                target?.GetUI().RefreshHp(0);
                Mine?.GetUI().RefreshHp(0);

                if (CommonSkillImpact105AnimParam != null)
                {
                    var battleScene = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                    // Run on the battle scene as its own coroutine, so this method goes on without
                    // waiting for it.
                    battleScene.StartCoroutine(CommonSkillImpact105AnimParam.ExecuteAnim());
                }
            }
            var battleScene2 = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
            // sameTimeShow is started without being awaited, so it plays alongside the recursion
            // that may follow.
            battleScene2.StartCoroutine(sameTimeShow.ExecuteAnim());
            if (IsRecursion)
            {
                yield return base.ExecuteAnim();
            }
        }
    }
}
