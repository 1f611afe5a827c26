/*
 * Deals fixed damage data1 to the target and removes at most one demon minion from it. If the hit
 * kills the target and the caller's isTriggeredClear flag is still false, it also clears debuffs
 * from every friend of mine. When a demon is removed, Impact554 also runs on the target. The
 * caller owns isTriggeredClear and passes it by ref, so the friend debuff clear runs at most once
 * for as long as the caller reuses that flag. Impact386AnimParam replays the damage, then the
 * minion death and friend buff refreshes, and finally awaits the grouped debuff and Impact554
 * visuals.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{

    public class Impact386_ReplaceMinionWithDamage : ImpactFuncInterface
    {
        private static Impact386_ReplaceMinionWithDamage instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact, ref bool isTriggeredClear)
        {
            // Only the HP is checked here, so target must not be null.
            if (target.Hp <= 0)
            {
                return null;
            }
            Impact386AnimParam anim = new Impact386AnimParam() { ConfImpact = confImpact };
            int damage = confImpact.data1;
            // Hurt fills realDamage and playAnimDamage. Both are zeroed beforehand and read back
            // after the call.
            HurtParam hurtParam = new HurtParam();
            hurtParam.damage = damage;
            hurtParam.realDamage = 0;
            hurtParam.playAnimDamage = 0;
            hurtParam.isSpecialSkill = true;
            target.Hurt(hurtParam);
            int realDamage = hurtParam.realDamage;
            damage = hurtParam.playAnimDamage;
            anim.hurtDataAnimParam = new HurtDataAnimParam()
            {
                damage = damage,
                playDamage = realDamage,
                BattleUnitHurtAnimParam = target.MBattleUnitHurtAnimParam,
                hurtTarget = BattleUnitSnapshot.Allocate(target),
                confImpact = confImpact
            };
            //清掉一个小恶魔
            bool isClearSmallDemon = false;
            List<BattleMinion> target_listMinions = target.getMinionList();
            // Scans from the end and breaks on the first demon, so only the demon nearest the end
            // goes. Example: for [A, D1, B, D2], D2 is removed and D1 stays.
            for (int i = target_listMinions.Count - 1; i >= 0; i--)
            {
                BattleMinion minion = target_listMinions[i];
                if (minion.IsDemon)
                {
                    // The minion is zeroed, cleared and marked dead, then dropped from its owner's
                    // list by index. Its death animation is collected afterwards.
                    minion.Hp = 0;
                    minion.ClearMinion();
                    minion.BattleUnitDead(true);
                    target.removeMinion(i);
                    isClearSmallDemon = true;
                    if (minion.MBattleUnitDeadAnimParam != null)
                    {
                        if (anim.clearMinionListAnimParam == null)
                        {
                            anim.clearMinionListAnimParam = new AnimParam4SameTimeShow();
                        }
                        anim.clearMinionListAnimParam.Add(minion.MBattleUnitDeadAnimParam);
                    }
                    break;
                }
            }
            // The check uses target HP after the damage. Setting isTriggeredClear here prevents a
            // second clear.
            if (target.Hp <= 0 && !isTriggeredClear)
            {
                anim.sameTimeShow = new AnimParam4SameTimeShow();
                anim.param4BuffList = new List<AnimParam4Buffs>();
                isTriggeredClear = true;
                // The friends come from mine, the caster, not from the damaged target.
                List<AbstractBattleUnit> friends = mine.getFriends();
                for (int i = 0; i < friends.Count; i++)
                {
                    AbstractBattleUnit friend = friends[i];
                    friend.clearDebuff();
                    // The clear animation is moved into the group and the field nulled, so it
                    // cannot be played twice.
                    if (friend.clearBuffEffectAnimParam != null)
                    {
                        anim.sameTimeShow.Add(friend.clearBuffEffectAnimParam);
                        friend.clearBuffEffectAnimParam = null;
                    }
                    AnimParam4Buffs param4Buffs = new AnimParam4Buffs();
                    // Snapshots each friend's buffs after the debuffs are removed.
                    param4Buffs.Allocate(friend, false, false);
                    anim.param4BuffList.Add(param4Buffs);

                }
            }
            if (isClearSmallDemon)
            {
                object impact554Param = Impact554_AddPowerWhenDemonMinionGone.getInstance().Execute(target, model);
                if (impact554Param != null)
                {
                    // sameTimeShow may still be null here when no friend clear happened, so it is
                    // created on demand.
                    if (anim.sameTimeShow == null)
                    {
                        anim.sameTimeShow = new AnimParam4SameTimeShow();
                    }
                    anim.sameTimeShow.Add(impact554Param);
                }
            }
            return anim;
        }

        public static Impact386_ReplaceMinionWithDamage getInstance()
        {
            if (instance == null)
            {
                instance = new Impact386_ReplaceMinionWithDamage();
            }
            return instance;
        }
    }

    public class Impact386AnimParam : AnimParamBase
    {
        public ConfImpact ConfImpact;
        public HurtDataAnimParam hurtDataAnimParam;
        public AnimParam4SameTimeShow clearMinionListAnimParam;
        public List<AnimParam4Buffs> param4BuffList;
        public AnimParam4SameTimeShow sameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            // Without a config there are no effect settings to play, so playback stops.
            if (ConfImpact == null)
            {
                yield break;
            }
            if (this.hurtDataAnimParam != null)
            {
                HurtDataAnimParam hurtItem = this.hurtDataAnimParam;
                ConfImpact confImpact = hurtItem.confImpact;
                BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtItem.hurtTarget);
                if (target != null)
                {
                    target.SyncWithLogic(hurtItem.hurtTarget);
                    if (hurtItem.BattleUnitHurtAnimParam != null)
                    {
                        // The hurt animation runs detached while the UI damage numbers and hurt
                        // movie play.
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtItem.BattleUnitHurtAnimParam, confImpact));
                    }
                    target.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime, confImpact.delayTime, hurtItem.damage, hurtItem.playDamage, null, null, confImpact.buffIcon);
                    target.GetUI().RefreshHp(0);
                    target.HurtMovie(null);
                }
            }
            if (this.clearMinionListAnimParam != null)
            {
                // Minion death visuals run detached and are not awaited.
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.clearMinionListAnimParam.ExecuteAnim());
            }
            if (this.param4BuffList != null)
            {
                for (int i = 0; i < param4BuffList.Count; i++)
                {
                    AnimParam4Buffs param4Buff = param4BuffList[i];
                    BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param4Buff.target);
                    if (battleHuman != null)
                    {
                        HotSingleton<BattleManager>.Instance.BattleScene.StartCoroutine(param4Buff.ExecuteAnim());
                        // With a delay, each hit effect is scheduled through SetTimeOut instead of
                        // a wait, so the loop continues without blocking. The lambda captures its
                        // own battleHuman for each friend.
                        if (this.ConfImpact.delayEffect2 > 0)
                        {
                            UnityUtil.SetTimeOut(this.ConfImpact.delayEffect2 / 1000.0f, ()=> {
                                MatchEffectManager.showSKillEffectNew(battleHuman, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                                ShowWhiteColor(this.ConfImpact, battleHuman);
                            });
                        }
                        else
                        {
                            MatchEffectManager.showSKillEffectNew(battleHuman, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                            ShowWhiteColor(this.ConfImpact, battleHuman);
                        }
                    }
                }
            }
            if (this.sameTimeShow != null)
            {
                // The grouped debuff-clear and Impact554 visuals are the only part that is
                // awaited, and they come last.
                yield return this.sameTimeShow.ExecuteAnim();
            }
        }
    }
}
