/*
 * Picks target lists for battle effects and computes a unit's effective attack and defence from
 * its buffs. It also holds small battle checks (hit rolls, resist groups, taunt), reads progress
 * values for break-through task animations and fills artifact skill description rows.
 * selectTargets and selectFriends switch on a numeric target type and build a fresh list. Several
 * of their branches call helpers that clear and refill the shared static targets list, which the
 * switch then copies out. Every random choice goes through RandomBattle with a category and the
 * target type. getAtk and getDef fold each buff into flat and percent accumulators, then rebuild
 * the value from split up and down parts when the unit has an OwnerUpDown resist buff.
 */
using Hot_Project.Script.Hot_Project.Game.Common.Util;
using Hot_Project.BattleLogic;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
    /// <summary>
    /// Every member is static, so the scratch lists below are shared by every caller of every
    /// selector and are refilled on each call that uses them.
    /// </summary>
    public class HotBattleUtils
    {
        /// <summary>
        /// 满的百分比
        /// </summary>
        private const int FULL_PERCENT = 100;

        /// <summary>
        /// 随机攻击走的索引
        /// </summary>
        private static int RandomHitNum = 0;
        public static List<BattleHuman> MinionHumanList = new List<BattleHuman>();
        /// <summary>
        /// Scratch list for RandomHitMinionTarget. It is filled with candidates and then reassigned
        /// to the list returned by HotMathUtil.RandomizeByRandomBattle, so the field's reference
        /// can change on each call.
        /// </summary>
        public static List<BattleHuman> RandomTargetList = new List<BattleHuman>();
        /// <summary>
        /// unbuffHumanList and buffHumanList split the other units into those without and with a
        /// good buff for RandomHitBuffTarget. buffHumanList is reassigned to its shuffled result on
        /// each call.
        /// </summary>
        public static List<BattleHuman> unbuffHumanList = new List<BattleHuman>();
        public static List<BattleHuman> buffHumanList = new List<BattleHuman>();
        /// <summary>
        /// Shared output buffer for RandomOtherTarget, TwoSideTarget, RandomHitTarget,
        /// RandomHitBuffTarget, RandomHitMinionTarget and SelectLessHp50. Each of these clears it
        /// first, so it holds only the last helper's output, and callers must copy it before
        /// calling another helper.
        /// </summary>
        private static List<BattleHuman> targets = new List<BattleHuman>();



        /// <summary>
        /// 选取目标
        /// target:当指定目标的时候使用
        /// </summary>
        public static List<BattleHuman> selectTargets(List<BattleHuman> allTargets, BattleHuman target, int targetType, ConfImpact confImpact)
        {
            // Each call gets a new list, so the caller owns the result. The TYPE_FRONT branches
            // replace it through the out parameter of CheckTypeItem.
            List<BattleHuman> ret = new List<BattleHuman>();
            // A targetType that matches no case leaves ret empty, and the empty list is returned.
            switch (targetType)
            {
                // 指定目标
                case (int)TargetType.NEXT:
                case (int)TargetType.OWNERBUFFTARGET:
                {
                    // An explicit target wins. Otherwise the value from GetRandomValue over
                    // allTargets.Count is used directly as an index, so this path needs a
                    // non-empty allTargets whenever target is null.
                    BattleHuman tar = target != null ? target :
                        allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_TARGET, targetType, allTargets.Count, true)];
                    ret.Add(tar);
                    break;
                }
                // 动态目标：主要目标和附加目标：主要目标+自动获取相邻目标。：如 对一个目标造成伤害，相邻的目标也会收到伤害
                case (int)TargetType.SELF_NEXT:
                case (int)TargetType.NEXT_NEXT:
                {
                    BattleHuman tar = target != null ? target :
                        allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_TARGET, targetType, allTargets.Count, true)];
                    ret.Add(tar);
                    // Neighbours come from the chosen unit's getNearTarget(false) and are not
                    // filtered against allTargets. The main unit is always first, followed by its
                    // neighbours in the order getNearTarget returns them.
                    List<BattleHuman> list = tar.getNearTarget(false);
                    for (int i = 0; i < list.Count; i++)
                    {
                        ret.Add(list[i]);
                    }
                    break;
                }
                // 全体。作用于所有的目标
                case (int)TargetType.ALlENEMY:
                {
                    // Copies every unit in allTargets order; an empty input gives an empty result.
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        ret.Add(allTargets[i]);
                    }
                    break;
                }
                // 选血量最高的目标
                case (int)TargetType.MaxHp:
                {
                    // When a target is given, the scan is skipped and that unit is returned
                    // unchanged.
                    if (target == null)
                    {
                        BattleHuman max = null;
                        // A linear scan keeps the first unit with the highest getHp. The strict
                        // comparison keeps the earlier unit on ties, e.g. HP [50, 80, 80] picks
                        // index 1. An empty allTargets leaves max null, and that null is added to
                        // ret.
                        for (int i = 0; i < allTargets.Count; i++)
                        {
                            if (max != null)
                            {
                                if (allTargets[i].getHp() > max.getHp())
                                {
                                    max = allTargets[i];
                                }
                            }
                            else
                            {
                                max = allTargets[i];
                            }
                        }
                        ret.Add(max);
                    }
                    else
                    {
                        ret.Add(target);
                    }
                }
                break;
                // 选血量最低的目标
                case (int)TargetType.MinHp:
                {
                    if (target == null)
                    {
                        BattleHuman min = null;
                        // Same scan with a strict less-than, so HP [30, 10, 10] picks index 1. An
                        // empty list adds null.
                        for (int i = 0; i < allTargets.Count; i++)
                        {
                            if (min != null)
                            {
                                if (allTargets[i].getHp() < min.getHp())
                                {
                                    min = allTargets[i];
                                }
                            }
                            else
                            {
                                min = allTargets[i];
                            }
                        }
                        ret.Add(min);
                    }
                    else
                    {
                        ret.Add(target);
                    }
                }
                break;
                // 选怒气最多的目标
                case (int)TargetType.MaxPower:
                {
                    if (target == null)
                    {
                        // Same scan as MaxHp but on getPower. The earliest unit with the top power
                        // wins ties.
                        BattleHuman max = null;
                        for (int i = 0; i < allTargets.Count; i++)
                        {
                            if (max != null)
                            {
                                if (allTargets[i].getPower() > max.getPower())
                                {
                                    max = allTargets[i];
                                }
                            }
                            else
                            {
                                max = allTargets[i];
                            }
                        }
                        ret.Add(max);
                    }
                    else
                    {
                        ret.Add(target);
                    }

                }
                break;
                // 选怒气最少的目标
                case (int)TargetType.MinPower:
                {
                    if (target == null)
                    {
                        // Lowest getPower with the earliest unit winning ties. A given target
                        // bypasses the scan as in the other extremum cases.
                        BattleHuman min = null;
                        for (int i = 0; i < allTargets.Count; i++)
                        {
                            if (min != null)
                            {
                                if (allTargets[i].getPower() < min.getPower())
                                {
                                    min = allTargets[i];
                                }
                            }
                            else
                            {
                                min = allTargets[i];
                            }
                        }
                        ret.Add(min);
                    }
                    else
                    {
                        ret.Add(target);
                    }
                }
                break;
                // 根据位置选对应的
                // 前排
                case (int)TargetType.TYPE_FRONT_0: CheckTypeItem<BattleHuman>(allTargets, 1, out ret); break;
                // 中排
                case (int)TargetType.TYPE_FRONT_1: CheckTypeItem<BattleHuman>(allTargets, 2, out ret); break;
                // 后排
                case (int)TargetType.TYPE_FRONT_2: CheckTypeItem<BattleHuman>(allTargets, 3, out ret); break;
                //随机类型
                case (int)TargetType.TYPE_FRONT_3: CheckTypeItem<BattleHuman>(allTargets, 4, out ret); break;
                // 位置类型随机锁定单位
                case (int)TargetType.TYPE_FRONT_4: CheckTypeItem<BattleHuman>(allTargets, 5, out ret); break;
                // 随机攻击某一方（impact配置）
                case (int)TargetType.RANDOM_HIT_NUM:
                    {
                        // The primary unit comes first, followed by RandomHitTarget's chain of
                        // extra picks. Each extra pick is an independent draw from the whole list,
                        // so the primary or any other unit can appear more than once.
                        BattleHuman tar = target != null ? target :
                            allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_TARGET, targetType, allTargets.Count, true)];
                        ret.Add(tar);
                        //根据impact概率随机攻击num次数
                        RandomHitTarget(confImpact, allTargets, targetType);
                        // The buffer is copied immediately, because the next helper call, in this
                        // or any later selection, clears it.
                        for (int i = 0; i < targets.Count; i++)
                        {
                            ret.Add(targets[i]);
                        }
                        break;
                    }
                //根据impact随机攻击buff次数
                case (int)TargetType.RANDOM_BUFF_NUM:
                    {
                        // The primary comes first. If it has a good buff, the other units that
                        // have one follow in shuffled order; if none of them do, one random unit
                        // without one follows. If the primary has no good buff, nothing is added
                        // after it.
                        BattleHuman tar = target != null ? target :
                            allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_TARGET, targetType, allTargets.Count, true)];
                        ret.Add(tar);
                        //根据impact概率随机攻击num次数
                        RandomHitBuffTarget(tar, confImpact, allTargets, targetType);
                        for (int i = 0; i < targets.Count; i++)
                        {
                            ret.Add(targets[i]);
                        }
                        break;
                    }
                //根据impact随机攻击苗子
                case (int)TargetType.RANDOM_Minion_NUM:
                    {
                        // The primary comes first. Extra units are added only when the primary has
                        // minions; they are the other-position units in shuffled order, up to and
                        // including the first one without minions.
                        BattleHuman tar = target != null ? target :
                            allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_TARGET, targetType, allTargets.Count, true)];
                        ret.Add(tar);
                        //根据impact概率随机攻击num次数
                        RandomHitMinionTarget(tar, confImpact, allTargets, targetType);
                        for (int i = 0; i < targets.Count; i++)
                        {
                            ret.Add(targets[i]);
                        }
                        break;
                    }
                //双方相对选取目标
                case (int)TargetType.TwoSIDE:
                    {
                        // The result is the first and last unit of allTargets. With a single unit,
                        // that unit appears twice.
                        TwoSideTarget(allTargets);
                        for (int i = 0; i < targets.Count; i++)
                        {
                            ret.Add(targets[i]);
                        }
                        break;
                    }
                //随机debuff单体沉默
                case (int)TargetType.RANDOM_HIT_Ment:
                {
                    // The chosen unit is added only if IsEnemy is true and its IsWeaked flag is
                    // set, otherwise the result is empty. Because && short-circuits, the cast to
                    // BattleEnemy runs only when IsEnemy is true.
                    BattleHuman tar = target != null ? target :
                        allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_TARGET, targetType, allTargets.Count, true)];
                    if (tar.IsEnemy && (tar as BattleEnemy).IsWeaked == true)
                    {
                        ret.Add(tar);
                    }
                    break;
                }
                //随机攻击自身之外的目标
                case (int)TargetType.RANDOM_Other:
                {
                    // RandomOtherTarget removes target from the list it is given, so the caller's
                    // allTargets loses that unit after this case.
                    RandomOtherTarget(target, allTargets);
                    for (int i = 0; i < targets.Count; i++)
                    {
                        ret.Add(targets[i]);
                    }
                    break;
                }
                //准备随机targetType类型的目标数量
                case (int)TargetType.PREPARE_RANDOM_TARGET_NUM_4:
                    {
                        // Five picks, or the given target plus four. The picks are independent
                        // draws, so repeats are possible. A fixed number is passed to
                        // GetRandomValue where other branches pass targetType.
                        int count = 5;
                        if (target != null)
                        {
                            ret.Add(target);
                            count = 4;
                        }

                        for (int i = 0; i < count; i++)
                        {
                            BattleHuman tar = allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_TARGET, 28, allTargets.Count, true)];
                            ret.Add(tar);
                        }
                    }
                    break;
                case (int)TargetType.PREPARE_RANDOM_TARGET_NUM_3:
                    {
                        // Three picks, or the given target plus two, with the same independent
                        // draws and repeats as the previous case.
                        int count = 3;
                        if (target != null)
                        {
                            ret.Add(target);
                            count = 2;
                        }

                        for (int i = 0; i < count; i++)
                        {
                            BattleHuman tar = allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_TARGET, 29, allTargets.Count, true)];
                            ret.Add(tar);
                        }
                    }
                    break;
                case (int)TargetType.EnemyMaxAttackHuman:
                {
                    // Appends the highest-attack living unit chosen by SelectMaxAtkFriend. The
                    // target parameter plays no part here.
                    SelectMaxAtkFriend(allTargets, ret);
                    break;
                }
                case (int)TargetType.Random:
                {
                    // One random unit; the given target is not used in this case.
                    var tar = allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_TARGET, (int)TargetType.Random, allTargets.Count, true)];
                    ret.Add(tar);
                    break;
                }
                case (int)TargetType.MinionMaxAttack:
                {
                    // Keeps every unit whose GetMinionFullList is non-empty, in list order. The
                    // null check covers a null return from ListUtil.FindAll before AddRange.
                    var tempTargets = ListUtil.FindAll(allTargets, t => t.GetMinionFullList().Count > 0);
                    if (tempTargets != null)
                    {
                        ret.AddRange(tempTargets);
                    }

                    break;
                }
            }

            return ret;
        }

        //筛选除了自己的随机目标
        public static void RandomOtherTarget(BattleHuman target, List<BattleHuman> allTargets)
        {
            // Clears the buffer, then removes target from the passed list; a target that is not in
            // the list removes nothing. With two or more units left, one is drawn at random; with
            // exactly one, that unit is taken; with none, targets stays empty.
            targets.Clear();
            allTargets.Remove(target);
            if (allTargets.Count > 1)
            {
                BattleHuman battleHuman = allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_TARGET, (int)TargetType.RANDOM_Other, allTargets.Count, true)];
                targets.Add(battleHuman);
            }
            else if (allTargets.Count == 1)
            {
                targets.Add(allTargets[0]);
            }
        }

        /// <summary>
        /// Takes the two ends of the list. Both branches read allTargets[0], so at least one unit
        /// is expected.
        /// </summary>
        public static void TwoSideTarget(List<BattleHuman> allTargets)
        {
            targets.Clear();
            if (allTargets.Count > 1)
            {
                targets.Add(allTargets[0]);
                targets.Add(allTargets[allTargets.Count - 1]);
            }
            else
            {
                targets.Add(allTargets[0]);
                targets.Add(allTargets[0]);
            }
        }


        //攻击苗子类型选取目标
        private static void RandomHitMinionTarget(BattleHuman t, ConfImpact confImpact, List<BattleHuman> allTargets, int targetType)
        {
            // All three scratch lists are cleared before the early return, so nothing from an
            // earlier call survives and targets is empty when t has no minions.
            targets.Clear();
            MinionHumanList.Clear();
            RandomTargetList.Clear();
            if (t.GetMinionList().Count == 0)
            {
                return;
            }

            // Candidates are the units whose GetPosition differs from t's, so t and any unit
            // sharing its position are left out.
            for (int i = 0; i < allTargets.Count; i++)
            {
                BattleHuman battleHuman = allTargets[i];
                if (battleHuman.GetPosition != t.GetPosition)
                {
                    RandomTargetList.Add(battleHuman);
                }
            }

            // Shuffling through the battle random source keeps the order tied to the battle's
            // random sequence instead of an independent generator.
            RandomTargetList = HotMathUtil.RandomizeByRandomBattle(RandomTargetList);

            // Units are added in shuffled order, and the loop stops after the first unit with no
            // minions, which is still added. For example, shuffled [A with 2, B with 0, C with 1]
            // gives [A, B].
            for (int i = 0; i < RandomTargetList.Count; i++)
            {
                BattleHuman battleHuman = RandomTargetList[i];
                targets.Add(battleHuman);
                if (battleHuman.GetMinionList().Count == 0)
                {
                    break;
                }
            }
        }

        //攻击buff类型选取目标
        private static void RandomHitBuffTarget(BattleHuman t, ConfImpact confImpact, List<BattleHuman> allTargets, int targetType)
        {
            targets.Clear();
            buffHumanList.Clear();
            unbuffHumanList.Clear();
            // If t has no good buff, targets stays empty and the case in selectTargets adds only
            // the primary.
            if (!t.HaveGoodBuff())
            {
                return;
            }

            // Every unit other than t (compared by reference) goes into one of the two lists,
            // depending on HaveGoodBuff.
            for (int i = 0; i < allTargets.Count; i++)
            {
                BattleHuman battleHuman = allTargets[i];
                if (battleHuman != t)
                {
                    if (battleHuman.HaveGoodBuff())
                    {
                        buffHumanList.Add(battleHuman);
                    }
                    else
                    {
                        unbuffHumanList.Add(battleHuman);
                    }
                }
            }

            buffHumanList = HotMathUtil.RandomizeByRandomBattle(buffHumanList);

            // All buffed units are added, not a fixed number, in the order returned by the
            // shuffle.
            for (int i = 0; i < buffHumanList.Count; i++)
            {
                targets.Add(buffHumanList[i]);
            }

            // Fallback only when no other unit has a good buff: one random unbuffed unit is drawn.
            // When both lists are empty, targets stays empty.
            if (buffHumanList.Count == 0 && unbuffHumanList.Count > 0)
            {
                var battleHuman = unbuffHumanList[RandomBattle.GetRandomValue(unbuffHumanList.Count, BattleRandomTypeInfo.SELECT_TARGET, targetType, unbuffHumanList.Count, true)];
                targets.Add(battleHuman);
            }
        }


        private static void RandomHitTarget(ConfImpact confImpact, List<BattleHuman> allTargets, int targetType)
        {
            // The counter and the buffer are reset before the recursive chain starts, so each
            // selection begins a new chain.
            RandomHitNum = 0;
            targets.Clear();
            RandomHit(confImpact, allTargets, targetType);
        }

        private static void RandomHit(ConfImpact confImpact, List<BattleHuman> allTargets, int targetType)
        {
            // Each step rolls isHit with data1 as the hit value over a range of 100. On success it
            // adds a random unit and rolls again while fewer than data2 picks exist. The chain
            // ends at the first miss or after data2 hits: data2 3 gives 0 to 3 picks, and
            // hit-then-miss gives 1. With data2 at 1 or below, at most one pick is made.
            if (isHit(confImpact.data1, 1, BattleRandomTypeInfo.RANDOM_HIT, confImpact.sn))
            {
                BattleHuman battleHuman = allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_TARGET, targetType, allTargets.Count, true)];
                targets.Add(battleHuman);
                RandomHitNum++;
                if (RandomHitNum < confImpact.data2)
                {
                    RandomHit(confImpact, allTargets, targetType);
                }
            }
        }

        /// <summary>
        /// 匹配type类型的item索引
        /// </summary>
        private static void CheckTypeItem<T>(List<T> allTargets, int relation, out List<T> result)
        {
            // Keeps, in list order, the units whose relation equals the passed number. Each
            // element goes through an as-cast to BattleHuman before relation is read, so every
            // element must be a BattleHuman.
            result = new List<T>();
            for (int i = 0; i < allTargets.Count; i++)
            {
                var t = allTargets[i] as BattleHuman;
                if (relation == t.relation)
                {
                    result.Add(allTargets[i]);
                }
            }
        }


        /// <summary>
        /// 选取我方目标
        /// </summary>
        public static List<BattleHuman> selectFriends(List<BattleHuman> allTargets, BattleHuman mine, BattleHuman target, int targetType, bool onlyDead = false)
        {
            // Own-side counterpart of selectTargets. Random picks use the SELECT_FRIENDS category
            // and pass onlyDead on to GetRandomValue. Types with no case return an empty list.
            List<BattleHuman> ret = new List<BattleHuman>();
            switch (targetType)
            {
                // Unlike selectTargets, this case never uses the target parameter; a unit is
                // always drawn at random.
                case (int)TargetType.NEXT:
                {
                    // 随机的友方
                    BattleHuman tar = allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_FRIENDS, targetType, allTargets.Count, true, onlyDead)];
                    ret.Add(tar);
                }
                break;
                case (int)TargetType.SELF_NEXT:
                case (int)TargetType.NEXT_NEXT:
                {
                    // 自己随机跟自己一起的单位
                    BattleHuman tar = allTargets[RandomBattle.GetRandomValue(allTargets.Count, BattleRandomTypeInfo.SELECT_FRIENDS, targetType, allTargets.Count, true, onlyDead)];
                    ret.Add(tar);
                    // Neighbours are fetched with getNearTarget(false) whatever onlyDead says,
                    // while SELF_AND_NEXTS passes onlyDead on.
                    List<BattleHuman> list = tar.getNearTarget(false);
                    for (int i = 0; i < list.Count; i++)
                    {
                        ret.Add(list[i]);
                    }
                }
                break;
                case (int)TargetType.ALlENEMY:
                {
                    // 全体友方
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        ret.Add(allTargets[i]);
                    }
                }
                break;
                // The caster itself is the only result.
                case (int)TargetType.SELF:
                    ret.Add(mine);
                    break;
                case (int)TargetType.SELF_AND_NEXTS:
                {
                    // 自己 和与自己相邻的友方
                    ret.Add(mine);
                    // The caster comes first, followed by its neighbours; onlyDead is passed to
                    // getNearTarget.
                    List<BattleHuman> list = mine.getNearTarget(onlyDead);
                    for (int i = 0; i < list.Count; i++)
                    {
                        ret.Add(list[i]);
                    }
                }
                break;
                // 全体友方
                case (int)TargetType.AllFriendLy:
                {
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        ret.Add(allTargets[i]);
                    }
                }
                break;
                // 根据位置选对应的
                // 前排
                case (int)TargetType.TYPE_FRONT_0: CheckTypeItem<BattleHuman>(allTargets, 1, out ret); break;
                // 中排
                case (int)TargetType.TYPE_FRONT_1: CheckTypeItem<BattleHuman>(allTargets, 2, out ret); break;
                // 后排
                case (int)TargetType.TYPE_FRONT_2: CheckTypeItem<BattleHuman>(allTargets, 3, out ret); break;
                // 随机类型
                case (int)TargetType.TYPE_FRONT_3: CheckTypeItem<BattleHuman>(allTargets, 4, out ret); break;
                // 位置类型随机锁定单位
                case (int)TargetType.TYPE_FRONT_4: CheckTypeItem<BattleHuman>(allTargets, 5, out ret); break;
                // 随机类型 调用者
                case (int)TargetType.CALLBUFFERS: ret.Add(mine); break;
                //还原buff目标
                case (int)TargetType.RESOTRE_Buff:
                    // Keeps units holding a buff in the buffGroup_updown group.
                    // IsHaveBuffWithGroup also rejects units at 0 HP or below.
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        BattleHuman human = allTargets[i];
                        if (IsHaveBuffWithGroup(human, (int)BuffGroup.buffGroup_updown))
                        {
                            ret.Add(human);
                        }
                    }
                    break;
                //除了自己以外所有
                case (int)TargetType.FOWT_OWNER:
                    // Everyone except the caster, compared by reference, in list order.
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        BattleHuman human = allTargets[i];
                        if (human != mine)
                        {
                            ret.Add(human);
                        }
                    }
                    break;
                //血量低于50%
                case (int)TargetType.LESS_HP_50:
                    // SelectLessHp50 refills the shared buffer, which is copied out before any
                    // other helper can clear it.
                    SelectLessHp50(allTargets);
                    for (int i = 0; i < targets.Count; i++)
                    {
                        ret.Add(targets[i]);
                    }
                    break;
                case (int)TargetType.TypeMAX_ATTACK:
                {
                    SelectMaxAtkFriend(allTargets, ret);
                    break;
                }
                case (int)TargetType.CALLBUFFERS_NEXT:
                    // Uses the given target only when it is on the caster's side (same IsEnemy). A
                    // null or opposing target falls back to the caster.
                    if (target != null && target.IsEnemy == mine.IsEnemy)
                    {
                        ret.Add(target); break;
                    }
                    else
                    {
                        ret.Add(mine); break;
                    }
            
                case (int)TargetType.MinionMaxAttack:
                {
                    // Same minion filter as in selectTargets: every unit with a non-empty
                    // GetMinionFullList.
                    var tempTargets = ListUtil.FindAll(allTargets, t => t.GetMinionFullList().Count > 0);
                    if (tempTargets != null)
                    {
                        ret.AddRange(tempTargets);
                    }

                    break;
                }
            }

            return ret;
        }


        public static List<BattleHuman> SelectTargets4UI(List<BattleHuman> allTargets, int targetType)
        {
            // Maps a SelectTargetType rule to a property scan. GetMaxByType and GetMinByType
            // return every unit tied at the extreme, so the result can hold several units. An
            // unmatched rule logs an error and returns the empty list.
            List<BattleHuman> ret = new List<BattleHuman>();
            switch ((BattleLogic.SelectTargetType) targetType)
            {
                case BattleLogic.SelectTargetType.SELECT_HP_HIGH:
                    ret = GetMaxByType(allTargets, BattleUnitPropertyType.Hp);
                    break;
                case BattleLogic.SelectTargetType.SELECT_HP_LOW:
                    ret = GetMinByType(allTargets, BattleUnitPropertyType.Def);
                    break;
                case BattleLogic.SelectTargetType.SELECT_DEF_HIGHEST:
                    ret = GetMaxByType(allTargets, BattleUnitPropertyType.Def);
                    break;
                // Picks the units with the smallest getMaxPower.
                case BattleLogic.SelectTargetType.SELECT_POWADD_FAST:
                    ret = GetMinByType(allTargets, BattleUnitPropertyType.PowerMax);
                    break;
                case BattleLogic.SelectTargetType.SELECT_PowerPercent_HIGHEST:
                    // Picks the units with the highest power percent, i.e. GetTotalPower over
                    // getMaxPower.
                    ret = GetMaxByType(allTargets, BattleUnitPropertyType.PowerPercent);
                    break;
                case BattleLogic.SelectTargetType.SELECT_HpPercent_lowest:
                    ret = GetMaxByType(allTargets, BattleUnitPropertyType.PowerPercent);
                    break;
                case BattleLogic.SelectTargetType.Select_AtkMax:
                    ret = GetMaxByType(allTargets, BattleUnitPropertyType.Atk);
                    break;
                default:
                    HotLog.Error($"筛选目标规则类型{targetType}没有写对应的方法");
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 根据属性类型，获取目标列表中该属性最大的所有目标
        /// </summary>
        /// <param name="allTargets">目标列表</param>
        /// <param name="type">目标属性类型</param>
        /// <returns></returns>
        static List<BattleHuman> GetMaxByType(List<BattleHuman> allTargets, BattleUnitPropertyType type)
        {
            var ret = new List<BattleHuman>();

            // Starting at int.MinValue lets the first unit always enter. A strictly higher value
            // restarts the list and an equal value is appended, so values [5, 9, 9, 3] give the
            // units at indexes 1 and 2. An empty input gives an empty list.
            int maxValue = int.MinValue;

            for (int i = 0; i < allTargets.Count; i++)
            {
                BattleHuman curHuman = allTargets[i];
                int curValue = GetPropertyByType(curHuman, type);

                if (maxValue < curValue)
                {
                    maxValue = curValue;
                    ret.Clear();
                    ret.Add(curHuman);
                }
                else if (maxValue == curValue)
                {
                    ret.Add(curHuman);
                }
            }

            return ret;
        }

        /// <summary>
        /// 获取item的某个属性
        /// </summary>
        /// <param name="item">目标对象</param>
        /// <param name="type">属性类型</param>
        /// <returns></returns>
        static int GetPropertyByType(BattleHuman item, BattleUnitPropertyType type)
        {
            // A type with no case below returns 0.
            int value = 0;
            switch (type)
            {
                case BattleUnitPropertyType.Power:
                    value = item.getPower();
                    break;
                case BattleUnitPropertyType.Hp:
                    value = (int)item.getHp();
                    break;
                case BattleUnitPropertyType.PowerPercent:
                {
                    // A unit with getMaxPower 0 gets 0 instead of a division.
                    if (item.getMaxPower() == 0)
                    {
                        value = 0;
                    }
                    else
                    {
                        // Uses GetTotalPower rather than getPower, truncated toward zero: 45 of 60
                        // gives (int)(0.75 * 100) = 75.
                        value = (int) (((float) item.GetTotalPower() / item.getMaxPower())*100);
                    }
                    break;
                }
                case BattleUnitPropertyType.HpPercent:
                    // The HP ratio is computed in float and then truncated, so 333 of 1000 gives
                    // 33.
                    value = (int)((float)item.getHp() / item.getMaxHp() * 100);
                    break;
                case BattleUnitPropertyType.Def:
                    value = item.getDef();
                break;
                case BattleUnitPropertyType.PowerMax:
                value = item.getMaxPower();
                break;
                case BattleUnitPropertyType.Atk:
                value = item.getAtk();
                break;
            }

            return value;
        }

        /// <summary>
        /// 根据属性类型，获取目标列表中该属性最小的所有目标
        /// </summary>
        /// <param name="allTargets">目标列表</param>
        /// <param name="type">目标属性类型</param>
        /// <returns></returns>
        static List<BattleHuman> GetMinByType(List<BattleHuman> allTargets, BattleUnitPropertyType type)
        {
            var ret = new List<BattleHuman>();

            // Mirror of GetMaxByType: starting at int.MaxValue, a strictly lower value restarts
            // the list and an equal one is appended. Values [4, 2, 2] give the units at indexes 1
            // and 2.
            int minValue = int.MaxValue;

            for (int i = 0; i < allTargets.Count; i++)
            {
                BattleHuman curHuman = allTargets[i];
                int curValue = GetPropertyByType(curHuman, type);

                if (minValue > curValue)
                {
                    minValue = curValue;
                    ret.Clear();
                    ret.Add(curHuman);
                }
                else if (minValue == curValue)
                {
                    ret.Add(curHuman);
                }
            }

            return ret;
        }
  

        private static void SelectMaxAtkFriend(List<BattleHuman> allTargets, List<BattleHuman> result)
        {
            if (allTargets.Count > 0)
            {
                // maxAtk starts at 0 and the first unit is the fallback, so it is returned when no
                // living unit has attack above 0. Ties keep the earlier unit. An empty list adds
                // nothing.
                int maxAtk = 0;
                BattleHuman maxAtkFriend = allTargets[0];
                for (int i = 0; i < allTargets.Count; i++)
                {
                    BattleHuman h = allTargets[i];
                    if (h.getAtk() > maxAtk && !h.isDead())
                    {
                        maxAtk = h.getAtk();
                        maxAtkFriend = h;
                    }
                }

                result.Add(maxAtkFriend);
            }
        }

        //筛选血量低于50%
        public static void SelectLessHp50(List<BattleHuman> allTargets)
        {
            // Refills the shared buffer, in list order, with units whose GetCurPerHp is below 0.5.
            // A value of exactly 0.5 is left out.
            targets.Clear();
            for (int i = 0; i < allTargets.Count; i++)
            {
                var human= allTargets[i] ;
                if (human.GetCurPerHp() < 0.5f)
                {
                    targets.Add(human);
                }
            }
        }

        /// <summary>
        /// 判断目标是否有指定buff类型
        /// </summary>
        public static bool IsHaveBuffWithGroup(BattleHuman human, int groupId)
        {
            // A unit at 0 HP or below counts as having no buff, whatever its buff list holds.
            // Otherwise the method returns true at the first buff whose getBuffGroup equals
            // groupId.
            if (human.getHp() <= 0)
            {
                return false;
            }
            List<BattleBuff> buffs = human.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff b = buffs[i];
                if (b.getBuffGroup() == groupId)
                {
                    return true;
                }
            }

            return false;
        }


        public static ConfImpact GetBulletImpact(int[] impactEnemy)
        {
            // Returns the first impact, in array order, whose config exists and has a non-empty
            // bulletID. Returns null when none qualifies or the array is empty.
            for (int i = 0; i < impactEnemy.Length; i++)
            {
                ConfImpact confImpact = ConfImpact.Get(impactEnemy[i]);
                if (confImpact != null && confImpact.bulletID.Length > 0)
                {
                    return confImpact;
                }
            }

            return null;
        }


        public static bool isBuffType(int impactType)
        {
            // Every non-zero impact type counts, negative values included.
            return impactType != 0;
        }

        /// <summary>
        /// Effective attack of h. add1 sums flat values; add2 is a percent that starts at 100 and
        /// scales base getAtk; add3up and add3low hold the positive and negative percent parts so
        /// an OwnerUpDownAtk resist buff can rescale each side. The result is add1 + base * add2 /
        /// 100 in integer math, or the rebuilt value, and never less than 1. t is the compared unit
        /// for the HP-based buffs. isSpiecalSkill turns off SHITAILONG_ATK, COMMON_ATTACK_ADD and
        /// the no-target ADD_ATK_TARGET_LESS_HP bonus.
        /// </summary>
        public static int getAtk(BattleHuman h, bool isSpiecalSkill, bool inCanClearBuff = true, BattleHuman t = null)
        {
            //攻击力=减少攻击力+（基础攻击力*增加攻击力）
            int add1 = 0;
            int add2 = FULL_PERCENT;
            int add3up = 0;
            int add3low = 0;
            BattleBuff buff = null;
            BattleBuff buffSpeicalAttack = null;
            BattleBuff resistBuff = null;
            int tmpBuffCount = 0;
            List<BattleBuff> buffs = h.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff tmpBuff = buffs[i];
                ConfImpact tmpConfImt = tmpBuff.getConf();

                // Only the last BUFFS_ADD_ATK buff in the list is kept. It is applied after the
                // loop and scaled by tmpBuffCount.
                if (tmpBuff.getType() == (int)ImpactType.BUFFS_ADD_ATK)
                {
                    resistBuff = tmpBuff;
                }
                // Counts visible buffs (hide not 1) whose impactType is 1 and whose buffGroup is
                // non-zero. The count is taken before the inCanClearBuff skip, so buffs skipped
                // below are still counted.
                if (tmpBuff.getConf().impactType == 1 && tmpBuff.getConf().hide != 1 && tmpBuff.getConf().buffGroup != 0)
                {
                    tmpBuffCount++;
                }
                // With inCanClearBuff false, buffs of buffType 1 or 2 add nothing to the stats.
                // They have already been counted and may already have set resistBuff.
                if (!inCanClearBuff && (tmpBuff.getConf().buffType == 2 || tmpBuff.getConf().buffType == 1))
                {
                    continue;
                }
                if (tmpBuff.getType() == (int)ImpactType.ATK_BUFF || tmpBuff.getType() == (int)ImpactType.DE_ATK_BUFF)
                {
                    // Levels are 1-based, so num and rate are read at getLevel() - 1. Each hit
                    // dealt or taken adds data1 to both the flat and the percent part. Example:
                    // rate 10, two attacks and one hit taken, data1 5 gives 10 + 3 * 5 = 25 added
                    // to add2 and add3up.
                    add1 += tmpConfImt.num[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data1;
                    add2 += tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data1;

                    if(tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data1 >= 0)
                    {
                        add3up += tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data1;
                    }
                    else
                    {
                        add3low += tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data1;
                    }
               
                }
                else if (tmpBuff.getType() == (int)ImpactType.Impact316_InfluencePowerSpeed)
                {
                    // Same stacking as ATK_BUFF, but the step per hit is data2 instead of data1.
                    add1 += tmpConfImt.num[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data2;
                    add2 += tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data2;

                    if (tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data2 >= 0)
                    {
                        add3up += tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data2;
                    }
                    else
                    {
                        add3low += tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data2;
                    }
                }
                else if (!isSpiecalSkill && tmpBuff.getType() == (int)ImpactType.SHITAILONG_ATK)
                {
                    // Only the last SHITAILONG_ATK buff is kept. Its rate is added after the loop,
                    // subject to the cap data1 + FULL_PERCENT.
                    buff = tmpBuff;
                }
                else if (!isSpiecalSkill && tmpBuff.getType() == (int)ImpactType.COMMON_ATTACK_ADD)
                { //是否对HP低一些的单位伤害增加（百分之多少）
                    // buffSpeicalAttack is set when data2 is 1 and t has no more HP than h, when
                    // data2 is 2 and t has no less, or whenever t is null. The last buff that
                    // qualifies wins, and its capped rate is applied after the loop.
                    if (t != null)
                    {
                        if (tmpBuff.getConf().data2 == 1 && t.getHp() <= h.getHp())
                        {
                            buffSpeicalAttack = tmpBuff;
                        }
                        if (tmpBuff.getConf().data2 == 2 && t.getHp() >= h.getHp())
                        {
                            buffSpeicalAttack = tmpBuff;
                        }
                    }
                    else
                    {
                        buffSpeicalAttack = tmpBuff;
                    }
                }
                else if (tmpBuff.getType() == (int)ImpactType.ADD_BUFF_LAYER)
                { //每存在一个buff，增加多少伤害的%
                    // Percent only: rate times AddNumber, so rate 5 with AddNumber 4 adds 20.
                    add2 += tmpConfImt.rate[tmpBuff.getLevel() - 1] * tmpBuff.AddNumber;

                    if (tmpConfImt.rate[tmpBuff.getLevel() - 1] * tmpBuff.AddNumber >= 0)
                    {
                        add3up += tmpConfImt.rate[tmpBuff.getLevel() - 1] * tmpBuff.AddNumber;
                    }
                    else
                    {
                        add3low += tmpConfImt.rate[tmpBuff.getLevel() - 1] * tmpBuff.AddNumber;
                    }

                }
                else if (tmpBuff.getType() == (int)ImpactType.BUFF_ADD_ATK)
                {
                    // The first layer adds no step: round = max(AddNumber - 1, 0). With AddNumber
                    // 3, rate 10 and data1 4, it adds 10 + 2 * 4 = 18.
                    int round = Mathf.Max(tmpBuff.AddNumber - 1, 0);
                    add2 += tmpConfImt.rate[tmpBuff.getLevel() - 1] + round * tmpBuff.getConf().data1;

                    if (tmpConfImt.rate[tmpBuff.getLevel() - 1] + round * tmpBuff.getConf().data1>= 0)
                    {
                        add3up += tmpConfImt.rate[tmpBuff.getLevel() - 1] + round * tmpBuff.getConf().data1;
                    }
                    else
                    {
                        add3low += tmpConfImt.rate[tmpBuff.getLevel() - 1] + round * tmpBuff.getConf().data1;
                    }
                }
                else if (tmpBuff.getType() == (int)ImpactType.ADD_ATK_TARGET_LESS_HP)
                {//如果目标生命值比自己高,自己的攻击力增加20%
                    // With a t, the bonus applies only when t has strictly more HP than h. Without
                    // a t, it applies only outside special skills.
                    if (t != null)
                    {
                        if (t.getHp() > h.getHp())
                        {
                            add1 += tmpConfImt.num[tmpBuff.getLevel() - 1];
                            add2 += tmpConfImt.rate[tmpBuff.getLevel() - 1];

                            if (tmpConfImt.rate[tmpBuff.getLevel() - 1] >= 0)
                            {
                                add3up += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                            }
                            else
                            {
                                add3low += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                            }
                        }
                    }
                    else if (!isSpiecalSkill)
                    {
                        add1 += tmpConfImt.num[tmpBuff.getLevel() - 1];
                        add2 += tmpConfImt.rate[tmpBuff.getLevel() - 1];

                        if (tmpConfImt.rate[tmpBuff.getLevel() - 1] >= 0)
                        {
                            add3up += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                        }
                        else
                        {
                            add3low += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                        }


                    }
                }
                else if (tmpBuff.getType() == (int)ImpactType.Impact285_ATK_BUFF)
                {
                    // Once h has been hit, the rate grows by hits * data1 and is clamped by
                    // magnitude to data2, taking data2's value and sign. Example: rate 10, 3 hits,
                    // data1 5 gives 25, which becomes 20 when data2 is 20. Before any hit, only
                    // the level rate counts.
                    if (tmpBuff.GetAttackedNum() > 0)
                    {
                        var cappedRate = tmpConfImt.rate[tmpBuff.getLevel() - 1] + tmpBuff.GetAttackedNum() * tmpBuff.getConf().data1;
                        if (Math.Abs(cappedRate) > Math.Abs(tmpBuff.getConf().data2))
                        {
                            cappedRate = tmpBuff.getConf().data2;
                        }
                        add2 += cappedRate;
                        if (cappedRate >= 0)
                        {
                            add3up += cappedRate;
                        }
                        else
                        {
                            add3low += cappedRate;
                        }

                    }
                    else
                    {
                        add2 += tmpConfImt.rate[tmpBuff.getLevel() - 1];

                        if (tmpConfImt.rate[tmpBuff.getLevel() - 1] >= 0)
                        {
                            add3up += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                        }
                        else
                        {
                            add3low += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                        }

                    }

                }
                else if (tmpBuff.getType() == (int)ImpactType.Impact416)//416 自身的当前防御增加 攻击 
                {
                    // Percent only, taken from the level entry with no stacking.
                    add2 += tmpConfImt.rate[tmpBuff.getLevel() - 1];

                    if (tmpConfImt.rate[tmpBuff.getLevel() - 1] >= 0)
                    {
                        add3up += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                    }
                    else
                    {
                        add3low += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                    }


                }
            }

            //战斗中添加加攻击比率

            List<BattleBuff> resistbuffs = h.GetResistBuffs();
            // Impact240 among the resist buffs adds data1 scaled by h's truncated HP percent.
            // data1 30 at 50% HP adds (int)(30 * 50 / 100.0) = 15.
            for (int i = 0; i < resistbuffs.Count; i++)
            {
                BattleBuff b = resistbuffs[i];
                if (b.getType() == (int)ImpactType.Impact240_AddAtkByPercentHP)
                {
                    int prop = GetPropertyByType(h, BattleUnitPropertyType.HpPercent);

                    add2 += (int)(b.getConf().data1 * prop / 100.0f);

                    if (b.getConf().data1 * prop / 100.0f >= 0)
                    {
                        add3up += (int)(b.getConf().data1 * prop / 100.0f);
                    }
                    else
                    {
                        add3low += (int)(b.getConf().data1 * prop / 100.0f);
                    }
                }
                
            }

            // Adds data1 for each visible buff counted above, so data1 3 with 4 counted buffs adds
            // 12 to add2.
            if (resistBuff != null )
            {
                add2 += resistBuff.getConf().data1 * tmpBuffCount;
                if (resistBuff.getConf().data1 * tmpBuffCount >= 0)
                {
                    add3up += resistBuff.getConf().data1 * tmpBuffCount;
                }
                else
                {
                    add3low += resistBuff.getConf().data1 * tmpBuffCount;
                }
            }
            // The cap limits the whole running add2, not just this buff: after adding the rate,
            // add2 may not exceed data1 + 100. add3up grows by however much add2 actually changed.
            // Example: add2 120, rate 30, data1 40 gives 150, which is capped to 140, so add3up
            // gains 20.
            if (buff != null)
            {
                ConfImpact conf = buff.getConf();
                int add2Temp = add2;
                add2 += conf.rate[buff.getLevel() - 1];
                if (add2 > conf.data1 + FULL_PERCENT)
                {
                    add2 = conf.data1 + FULL_PERCENT;
                }
                add3up += add2 - add2Temp;
            }
            // Same capping for the special-attack buff. It runs after the SHITAILONG_ATK step, so
            // its cap is checked against the add2 already raised by that step.
            if (buffSpeicalAttack != null)
            {
                ConfImpact conf = buffSpeicalAttack.getConf();
                int add2Temp = add2;
                add2 += conf.rate[buffSpeicalAttack.getLevel() - 1];
                if (add2 > conf.data1 + FULL_PERCENT)
                {
                    add2 = conf.data1 + FULL_PERCENT;
                }
                add3up += add2 - add2Temp;
            }
            // Integer math with the multiplication before the division: base 1000, add1 50, add2
            // 125 gives 50 + 1000 * 125 / 100 = 1300.
            int Atk = add1 + h.getAtk() * add2 / FULL_PERCENT;

            // When an OwnerUpDownAtk resist buff with a config is present, Atk is rebuilt from the
            // split parts. Only one side is amplified by data1 percent: data2 0 boosts the
            // positive part when it is non-zero, data2 1 boosts the negative part, floored at -100
            // first.
            BattleBuff resistAtkBuff = h.GetResistBuff((int)BuffGroup.OwnerUpDownAtk);
            if (resistAtkBuff != null)
            {
                ConfImpact conf = resistAtkBuff.getConf();
                if (conf != null)
                {
                    // Example with base 1000, add3up 30, data1 50, data2 0: up = 300 + (int)(1000
                    // * 130 / 100 * 50 / 100) = 300 + 650 = 950. Atk is then add1 + 1000 + 950 +
                    // the low part.
                    int item3UpTmp = (int)(h.getAtk() * add3up / 100.0f);
                    int item3LowTmp =(int) (h.getAtk() * add3low / 100.0f);
                    if (conf.data2 == 0 && add3up != 0)
                    {
                        item3UpTmp += (int)(h.getAtk() * (FULL_PERCENT + add3up) / 100.0f * conf.data1 / 100.0f);
                    }
                    else if (conf.data2 == 1 && add3low != 0)
                    {
                        if (add3low <= -100)
                        {
                            add3low = -100;
                        }
                        item3LowTmp += (int)(h.getAtk() * (FULL_PERCENT + add3low) / 100.0f * conf.data1 / 100.0f);
                    }
                    Atk = add1 + h.getAtk() + item3UpTmp + item3LowTmp;
                }
            }
       
            // Any result of 0 or below becomes 1, so attack stays positive.
            if (Atk <= 0)
            {
                Atk = 1;
            }
            return Atk;
        }

        /// <summary>
        /// Effective defence of h. add1 sums flat values and add2 is the defence percent starting
        /// at 100. p2 is a separate percent that only special-defend buffs change, and only when
        /// isSpecialSkill is set; it is also returned to the caller. add4 is a reduction percent
        /// from Impact286. The result is floor(add1 + base * add2% * p2% * add4%), rebuilt from
        /// up/down parts under an OwnerUpDownDef resist buff, with a minimum of 10.
        /// ClearBuffWithType is also called on h.
        /// </summary>
        public static int getDef(BattleHuman h, out int p2, bool isSpecialSkill = false, int talentsPassType = -1)
        {
            //防御力:max(减少防御力的数值+（基础防御力*增加防御的百分比*无视防御减少的百分比）,10). (物防 的max（攻击力-当前生命值的万分比,0）
            talentsPassType = Mathf.Max(talentsPassType, 0);
            int add1 = 0;
            int add2 = FULL_PERCENT;//防御增加增加比例
            p2 = FULL_PERCENT;//无视防御减少的百分比
            int add4 = FULL_PERCENT; //减少伤害 总体值
            int addUp = 0; //防御拆分 增加部分的值
            int addLow = 0;//无视防御拆分 给debuff做应用 现在系统页面拆分不能显示了
            int add4Up = 0; //减少伤害拆分 增加部分的值
            int add4Low = 0; //减少伤害拆分 减少部分的值
            List<BattleBuff> buffs = h.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff tmpBuff = buffs[i];
                if (tmpBuff.getType() == (int)ImpactType.DEF_BUFF || tmpBuff.getType() == (int)ImpactType.TALENTS_Protect_73 || tmpBuff.getType() == (int)ImpactType.DE_DEFEND_BUFF || tmpBuff.getType() == (int)ImpactType.Impact429)
                {
                    // A buff is skipped only when its non-zero buffGroup2 bits are all set in
                    // talentsPassType. buffGroup2 6 is skipped for pass type 7 but applied for
                    // pass type 2.
                    if (tmpBuff.getConf().buffGroup2 == 0 || (tmpBuff.getConf().buffGroup2 & talentsPassType) != tmpBuff.getConf().buffGroup2)
                    {
                        ConfImpact tmpConfImt = tmpBuff.getConf();
                        add1 += tmpConfImt.num[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data1;
                        add2 += tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data1;

                        if (tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data1 >= 0)
                        {
                            addUp += tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data1;
                        }
                        else
                        {
                            addLow += tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data1;
                        }
                    }
                    // This check is outside the mask test: a DEF_BUFF with data6 3 also adds data5
                    // per GetLeftCountNum, so data5 4 with 3 left adds 12.
                    if (tmpBuff.getType() == (int)ImpactType.DEF_BUFF && tmpBuff.getConf().data6 == 3)
                    {
                        add2 += tmpBuff.getConf().data5 * tmpBuff.GetLeftCountNum();

                        if (tmpBuff.getConf().data5 * tmpBuff.GetLeftCountNum() >= 0)
                        {
                            addUp += tmpBuff.getConf().data5 * tmpBuff.GetLeftCountNum();
                        }
                        else
                        {
                            addLow += tmpBuff.getConf().data5 * tmpBuff.GetLeftCountNum();
                        }
                    }
                }
                if (tmpBuff.getType() == (int)ImpactType.Impact515_BrightMemoryBuff)
                {
                    if (tmpBuff.getConf().buffGroup2 == 0 || (tmpBuff.getConf().buffGroup2 & talentsPassType) != tmpBuff.getConf().buffGroup2)
                    {
                        ConfImpact tmpConfImt = tmpBuff.getConf();
                        // Flat and percent values come from the level entry with no hit stacking.
                        add1 += tmpConfImt.num[tmpBuff.getLevel() - 1];
                        add2 += tmpConfImt.rate[tmpBuff.getLevel() - 1];

                        if (tmpConfImt.rate[tmpBuff.getLevel() - 1] >= 0)
                        {
                            addUp += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                        }
                        else
                        {
                            addLow += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                        }
                    }
                }
                if (tmpBuff.getType() == (int)ImpactType.EXTRA_LOW_DEF_BY_MATCH_ITEM_COUNT)
                {
                    ConfImpact tmpConfImt = tmpBuff.getConf();
                    // rate + matchItemCount * data2 is clamped to the range from -data3 to data3.
                    // For example, rate 5 with 4 items and data2 10 gives 45, which is capped to
                    // 30 when data3 is 30.
                    int rate = tmpConfImt.rate[tmpBuff.getLevel() - 1];
                    int itemRate = tmpBuff.matchItemCount * tmpConfImt.data2;
                    int resultRate = rate + itemRate;
                    if (resultRate > 0)
                    {
                        if (resultRate > tmpConfImt.data3)
                            resultRate = tmpConfImt.data3;
                    }
                    else if (resultRate < -tmpConfImt.data3)
                        resultRate = -tmpConfImt.data3;

                    add2 += resultRate;
                    if (resultRate >= 0)
                    {
                        addUp += resultRate;
                    }
                    else
                    {
                        addLow += resultRate;
                    }
                }
                // Only for special skills: these buffs add their percent, with a per-hit step of
                // data2, to p2 instead of add2. Their flat part goes to add1 with a step of data1.
                // p2 is not split into up and down parts.
                if (isSpecialSkill)
                {
                    if (tmpBuff.getType() == (int)ImpactType.SPECIAL_DEFEND_BUFF || tmpBuff.getType() == (int)ImpactType.Impact433)
                    { //25类型不清除指定类型的buff不受这个buff影响
                        if (tmpBuff.getConf().buffGroup2 == 0 || (tmpBuff.getConf().buffGroup2 & talentsPassType) != tmpBuff.getConf().buffGroup2)
                        {
                            ConfImpact tmpConfImt = tmpBuff.getConf();
                            add1 += tmpConfImt.num[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data1;
                            p2 += tmpConfImt.rate[tmpBuff.getLevel() - 1] + (tmpBuff.GetAttackNum() + tmpBuff.GetAttackedNum()) * tmpBuff.getConf().data2;
                        }
                    }
                }

                if (tmpBuff.getType() == (int)ImpactType.ARMOUR_PIERCING_198)//198 每受到一次攻击，防御力下降百分比，每个回合结束会恢复，
                {
                    // ARMOUR_PIERCING_198 adds data1 to add2 with no level lookup and is not split
                    // into addUp or addLow. It therefore counts only in the plain formula.
                    ConfImpact tmpConfImt = tmpBuff.getConf();
                    add2 += tmpConfImt.data1;
                }
                if (tmpBuff.getType() == (int)ImpactType.Impact286_DEF_BUFF)
                {
                    ConfImpact tmpConfImt = tmpBuff.getConf();
                    if (tmpBuff.GetAttackedNum() > 0)
                    {
                        // Hit-scaled rate capped by magnitude to data2, as for Impact285 in
                        // getAtk, but it feeds add4 and its own split instead of add2.
                        var cappedRate = tmpConfImt.rate[tmpBuff.getLevel() - 1] + tmpBuff.GetAttackedNum() * tmpBuff.getConf().data1;
                        if (Math.Abs(cappedRate) > Math.Abs(tmpBuff.getConf().data2))
                        {
                            cappedRate = tmpBuff.getConf().data2; ;
                        }
                        add4 += cappedRate;
                        if (cappedRate >= 0)
                        {
                            add4Up += cappedRate;
                        }
                        else
                        {
                            add4Low += cappedRate;
                        }
                    }
                    else
                    {
                        add4 += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                        if (tmpConfImt.rate[tmpBuff.getLevel() - 1] >= 0)
                        {
                            add4Up += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                        }
                        else
                        {
                            add4Low += tmpConfImt.rate[tmpBuff.getLevel() - 1];
                        }
                    }
                }
            }
            // Called on every getDef call, after the loop has read the ARMOUR_PIERCING_198 buffs.
            h.ClearBuffWithType((int)ImpactType.ARMOUR_PIERCING_198);

            //战斗中添加防御上下百分比
            int def = (int)Math.Floor((add1 + h.getDef() * (add2 / 100.0f) * (p2 / 100.0f) * (add4 / 100.0f)));
            
            BattleBuff buff = h.GetResistBuff((int)BuffGroup.OwnerUpDownDef);
            if (buff != null)
            {
                ConfImpact conf = buff.getConf();

                float addUpTmp = addUp;
                float addLowTmp = addLow;
                // With data2 0, only non-zero positive parts grow, by data1 percent of (100 +
                // part); with data2 1, only negative parts grow, after being floored at -100. For
                // example, addUp 20 with data1 50 gives 20 + 120 * 50 / 100 = 80.
                if (conf.data2 == 0 && addUp != 0)
                {
                    addUpTmp += (100 + addUpTmp) * conf.data1 / 100;
                }
                else if (conf.data2 == 1 && addLow != 0)
                {
                    if (addLowTmp <= -100)
                    {
                        addLowTmp = -100;
                    }
                    addLowTmp += (100 + addLowTmp) * conf.data1 / 100;
                }

                float add4UpTmp = add4Up;
                float add4LowTmp = add4Low;
                // The same one-sided amplification is applied separately to the add4 reduction
                // parts.
                if (conf.data2 == 0 && add4Up != 0)
                {
                    add4UpTmp += (100 + add4UpTmp) * conf.data1 / 100;
                }
                else if (conf.data2 == 1 && add4Low != 0)
                {
                    if (add4LowTmp <= -100)
                    {
                        add4LowTmp = -100;
                    }
                    add4LowTmp += (100 + add4LowTmp) * conf.data1 / 100;
                }
                
                // The rebuilt defence uses 100 + up + low in place of add2 and of add4, keeping
                // add1 and p2 as they are. It replaces the def computed above.
                def = (int)Math.Floor((add1 + h.getDef() * ((100 + addUpTmp + addLowTmp) / 100.0f) 
                    * (p2 / 100.0f) * ((100 + add4UpTmp+add4LowTmp) / 100.0f)));
                
            }



            // Defence never ends below 10.
            if (def < 10)
            {
                def = 10;
            }

            return def;
        }

        public static int GetElementExtraLastHurt(ConfImpact impact, int elementType)
        {
            // elementType is 1-based and indexes the table at elementType - 1. If that entry
            // equals impact.type, data1 is returned, otherwise 0.
            if (BattleLogicUtils.IMPACT_EXTRA_LASTHURT[elementType - 1].Equals(impact.type))//影响类型（1物理，2魔法，3物理+魔法）
            {
                return impact.data1;
            }

            return 0;
        }
        
        public static int GetElementExtraLastHurtPlus(ConfImpact impact, int elementType)
        {
            // Same lookup as GetElementExtraLastHurt, against the IMPACT_EXTRA_LASTHURT_PLUS
            // table.
            if (BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS[elementType - 1].Equals(impact.type))//影响类型（1物理，2魔法，3物理+魔法）
            {
                return impact.data1;
            }

            return 0;
        }

        /// <summary>
        /// 命中
        /// <param name="amount">实际数量</param>
        /// <param name="totalHit">命中率基值</param>
        /// </summary>
        public static bool isHit(int totalHit, int amount, BattleRandomClass randomType, params object[] msgParam)
        {
            // Draws a value from RandomBattle with range amount * 100 under randomType, passing
            // msgParam along. It is a hit when the value is below totalHit.
            return RandomBattle.GetRandomValue(amount * FULL_PERCENT, randomType, msgParam) < totalHit;
        }

        /// <summary>
        /// 抵抗某个攻击回合数
        /// </summary>
        public static bool ResistAddAttackRound(BattleHuman target, ConfImpact confImpact)
        {
            bool ret = false;
            // A null target, a null config or a resistGroup of 0 means no resistance.
            if (target == null || confImpact == null || confImpact.resistGroup == 0)
            {
                return false;
            }

            List<BattleBuff> buffs = target.GetResistBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff b = buffs[i];
                // Resisted when some resist buff's data1 contains every bit of resistGroup.
                // resistGroup 5 is matched by data1 7 or 5 but not by 4.
                if (confImpact.resistGroup != 0 && (b.getConf().data1 & confImpact.resistGroup) == confImpact.resistGroup)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 判断是否有挑衅
        /// </summary>
        public static bool IsHaveTaunt(BattleHuman h)
        {
            if (h == null)
            {
                return false;
            }

            // Taunt counts only while h has a TAUNT_BUFF and GetIsGhost_Skill_logic is false.
            return h.GetBuffWithType((int)ImpactType.TAUNT_BUFF) != null && !h.GetIsGhost_Skill_logic();
        }

        /// <summary>
        /// 判断当前攻击对象是否可以选择  小天狗中毒技能也需要
        /// </summary>
        public static bool IsCanSelect(BattleEnemy h)
        {
            // A taunting unit is always selectable and shows no text.
            if (IsHaveTaunt(h))
            {
                return true;
            }

            bool ret = false;
            // Scans every enemy from the BattleManager singleton. The loop does not stop at the
            // first match, so each living taunter shows the taunt text.
            List<BattleEnemy> enemies = HotSingleton<BattleManager>.Instance.battleInfo.getAllEnemies();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleEnemy e = enemies[i];
                if (e.getHp() > 0 && IsHaveTaunt(e))
                {
                    ret = true;
                    e.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_name_taunt"), DamageUI.ReadSkin);
                }
            }

            // Any living taunter blocks a non-taunting h: h shows the protect text and false is
            // returned. Each call that reaches this point also triggers UI text.
            if (ret)
            {
                h.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_name_protect"), DamageUI.xueliangrSkin);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Reads the progress value for one break-through condition from taskAnimParam, chosen by
        /// condition type. Unknown types and failed guards return 0. heroId 0 means no particular
        /// hero; per-hero dictionaries then fall back to the first entry or to the highest value,
        /// depending on the case.
        /// </summary>
        public static int GetTaskAnimData(ConfBreakThroughCondition confCondition, HeroBreakTaskAnimParam taskAnimParam, int heroId = 0)
        {
            int value = 0;
            switch (confCondition.type)
            {
                case (int)BreakTaskType.BreakTaskType_EnemyDebuffRound:
                    value = taskAnimParam.monsterDebuffLastRoundMax;
                    break;
                case (int)BreakTaskType.BreakTaskType_TotalKillEnemyCount:
                    // A non-positive maxKillCount leaves value at 0.
                    if (taskAnimParam.maxKillCount > 0)
                    {
                        value = taskAnimParam.maxKillCount;
                    }
                    break;
                case (int)BreakTaskType.BreakTaskType_RecordImpactTotalAmount:
                    if (taskAnimParam.impactTotalAmount4HeroDic != null)
                    {
                        // Sums the counters keyed data4 and data6 for hero data3, then again for
                        // hero data5 when it is non-zero. data6 is read only when data4 exists for
                        // that hero, so entries {data4: 3, data6: 2} give 5.
                        if (taskAnimParam.impactTotalAmount4HeroDic.ContainsKey(confCondition.data3) &&
                            taskAnimParam.impactTotalAmount4HeroDic[confCondition.data3].ContainsKey(confCondition.data4))
                        {
                            value += taskAnimParam.impactTotalAmount4HeroDic[confCondition.data3][confCondition.data4];
                            if (taskAnimParam.impactTotalAmount4HeroDic[confCondition.data3].ContainsKey(confCondition.data6))
                            {
                                value += taskAnimParam.impactTotalAmount4HeroDic[confCondition.data3][confCondition.data6];
                            }
                        }

                        if (confCondition.data5 != 0 &&
                            taskAnimParam.impactTotalAmount4HeroDic.ContainsKey(confCondition.data5) &&
                            taskAnimParam.impactTotalAmount4HeroDic[confCondition.data5].ContainsKey(confCondition.data4))
                        {
                            value += taskAnimParam.impactTotalAmount4HeroDic[confCondition.data5][confCondition.data4];
                            if (taskAnimParam.impactTotalAmount4HeroDic[confCondition.data5].ContainsKey(confCondition.data6))
                            {
                                value += taskAnimParam.impactTotalAmount4HeroDic[confCondition.data5][confCondition.data6];
                            }
                        }
                    }

                    break;
                case (int)BreakTaskType.BreakTaskType_HeroDebuffRound:
                    value = taskAnimParam.heroDebuffLastRoundMax;
                    break;
                case (int)BreakTaskType.BreakTaskType_ReleaseSkill:
                    if (taskAnimParam.task_AssignHeroReleaseSkill != null)
                    {
                        // Adds the cast counts of heroes data1 and data5. A zero id or a missing
                        // key adds 0, because TryGetValue sets the out value to default.
                        int firstHeroCasts = 0, secondHeroCasts = 0;
                        if (confCondition.data1 != 0)
                        {
                            taskAnimParam.task_AssignHeroReleaseSkill.TryGetValue(confCondition.data1, out firstHeroCasts);
                        }

                        if (confCondition.data5 != 0)
                        {
                            taskAnimParam.task_AssignHeroReleaseSkill.TryGetValue(confCondition.data5, out secondHeroCasts);
                        }

                        value = firstHeroCasts + secondHeroCasts;
                    }

                    break;
                case (int)BreakTaskType.BreakTaskType_LossBlood:
                    if (taskAnimParam.task_RecordLossblood != null && confCondition.data1 != 0)
                    {
                        // With a heroId the entry is read through the indexer. Without one, the
                        // first key in the dictionary's enumeration order is used.
                        if (heroId != 0)
                        {
                            value = taskAnimParam.task_RecordLossblood[heroId].Hp;
                        }
                        else
                        {
                            foreach (var id in taskAnimParam.task_RecordLossblood.Keys)
                            {
                                value = taskAnimParam.task_RecordLossblood[id].Hp;
                                break;
                            }
                        }
                    }

                    break;
                case (int)BreakTaskType.BreakTaskType_ReduceEnemyAttact:
                    if (taskAnimParam.task_ReduceEnemyAttact != null && confCondition.data1 != 0)
                    {
                        // Same pattern as LossBlood: direct lookup by heroId, or the first entry
                        // when heroId is 0.
                        if (heroId != 0)
                        {
                            value = taskAnimParam.task_ReduceEnemyAttact[heroId].Finishenemys;
                        }
                        else
                        {
                            foreach (var id in taskAnimParam.task_ReduceEnemyAttact.Keys)
                            {
                                value = taskAnimParam.task_ReduceEnemyAttact[id].Finishenemys;
                                break;
                            }
                        }
                    }

                    break;
                case (int)BreakTaskType.BreakTaskType_RecordImpactValidTimes:
                    if (taskAnimParam.task_recordImpactValidTimes4HeroDic != null)
                    {
                        if (heroId != 0)
                        {
                            value = taskAnimParam.task_recordImpactValidTimes4HeroDic[heroId].validTimes;
                        }
                        else
                        {
                            // Without a heroId, the highest validTimes across all heroes is taken.
                            // value starts at 0, so values of 0 or below never replace it.
                            foreach (var kv in taskAnimParam.task_recordImpactValidTimes4HeroDic)
                            {
                                if (kv.Value.validTimes > value)
                                {
                                    value = kv.Value.validTimes;
                                }
                            }
                        }
                    }

                    break;
                case (int)BreakTaskType.BreakTaskType_ParalyzeTotalCount: // 全场睡眠数
                    value = taskAnimParam.maxDotCount;
                    break;
                case (int)BreakTaskType.BreakTaskType_ElementalDamageAssignHeroAtkPercent: // 造成属性伤害转换为一定伤害(大公)
                    if (taskAnimParam.task_SkillDamage != null && taskAnimParam.task_SkillDamage.TryGetValue(confCondition.data1, out var skillDamageParam))
                    {
                        value = skillDamageParam.FinishTimes;
                    }
                    break;
                case (int)BreakTaskType.BreakTaskType_RecordBattleValueWithLimitCount:
                    if (taskAnimParam.task_recordBattleValueWithLimitDic != null)
                    {
                        // Looks up condition data1 first. When found, data6 names a different key
                        // and the found entry's recordBattleValueType is 0, data6's achieveCount
                        // is added. When not found, heroId is tried as a key, then the first entry
                        // whose heroConfId equals data1.
                        if (taskAnimParam.task_recordBattleValueWithLimitDic.TryGetValue(confCondition.data1,
                            out var recordBattleValueWithLimitParam))
                        {
                            value = recordBattleValueWithLimitParam.achieveCount;
                            // 最大值为两者相加(暂时只实现同类型的数值增幅)
                            if ((confCondition.data6 != 0) &&
                                (confCondition.data1 != confCondition.data6) &&
                                (recordBattleValueWithLimitParam.recordBattleValueType == 0))
                            {
                                taskAnimParam.task_recordBattleValueWithLimitDic.TryGetValue(confCondition.data6,
                                    out var recordBattleValueWithLimitParam2);
                                value += recordBattleValueWithLimitParam2.achieveCount;
                            }
                        }
                        else
                        {
                            if (taskAnimParam.task_recordBattleValueWithLimitDic.TryGetValue(heroId,
                                out var param))
                            {
                                value = param.achieveCount;
                            }
                            else
                            {
                                foreach (var kv in taskAnimParam.task_recordBattleValueWithLimitDic)
                                {
                                    if (kv.Value.heroConfId == confCondition.data1)
                                    {
                                        value = kv.Value.achieveCount;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    break;
                case (int)BreakTaskType.BreakTaskType_MinionRecoverHp:
                    if (taskAnimParam.task_MinionRecoverHp != null &&
                        taskAnimParam.task_MinionRecoverHp.TryGetValue(confCondition.data1,
                            out var minionRecoverHpParam))
                    {
                        value = minionRecoverHpParam.FinishTimes;
                    }

                    break;
                case (int)BreakTaskType.BreakTaskType_DivinityReliesOnHeaven:
                    // This per-hero task reports only when it is open and bound to hero data1, as
                    // do the Cyrus, Anne and 5217 tasks below. The ulupi and counter tasks check
                    // only isOpenTask.
                    if (taskAnimParam.himikoBreakTask.isOpenTask && taskAnimParam.himikoBreakTask.heroConfId == confCondition.data1)
                    {
                        value = taskAnimParam.himikoBreakTask.achieveCount;
                    }
                    break;
                case (int)BreakTaskType.BreakTaskType_JimmyBreakTask:
                    if (taskAnimParam.task_JimmyBreakTask != null)
                    {
                        if (heroId != 0)
                        {
                            value = taskAnimParam.task_JimmyBreakTask[heroId].skillHurtTimes;
                        }
                        else
                        {
                            // Without a heroId, the highest skillHurtTimes across all heroes is
                            // used.
                            foreach (var kv in taskAnimParam.task_JimmyBreakTask)
                            {
                                if (kv.Value.skillHurtTimes > value)
                                {
                                    value = kv.Value.skillHurtTimes;
                                }
                            }
                        }
                    }

                    break;
                case (int)BreakTaskType.BreakTaskType_CyrusTask:
                    if (taskAnimParam.cyrusTheGreat.isOpenTask && taskAnimParam.cyrusTheGreat.heroConfId == confCondition.data1)
                    {
                        value = taskAnimParam.cyrusTheGreat.achieveDamage;
                    }
                    break;
                case (int)BreakTaskType.BreakTaskType_TheNominalHarm:
                    if (taskAnimParam.anneTask.isOpenTask && taskAnimParam.anneTask.heroConfId == confCondition.data1)
                    {
                        value = taskAnimParam.anneTask.achieveCount;
                    }
                    break;
                case (int)BreakTaskType.BreakTaskType_LaneTash5217:
                    if (taskAnimParam.hero5217Task.isOpenTask && taskAnimParam.hero5217Task.heroConfId == confCondition.data1)
                    {
                        value = taskAnimParam.hero5217Task.achieveCount;
                    }
                    break;
                case (int)BreakTaskType.BreakTaskType_UlupiTask:
                    if (taskAnimParam.ulupiTask.isOpenTask)
                    {
                        value = taskAnimParam.ulupiTask.achieveSkillTimes;
                    }
                    break;
                case (int)BreakTaskType.BreakTaskType_RecoverHpOnce:
                    if (taskAnimParam.totalRecoverHpOnce != null &&
                        taskAnimParam.totalRecoverHpOnce.TryGetValue(confCondition.data1,
                            out var skillRecoverHpOnceParam))
                    {
                        value = skillRecoverHpOnceParam.MaxRecover;
                    }

                    break;
                case (int)BreakTaskType.BreakTaskType_enemyRoundBuffCount:
                    if (taskAnimParam.enemyRoundBuffCountTask.isOpenTask)
                    {
                        value = taskAnimParam.enemyRoundBuffCountTask.curRound;
                    }
                    break;
                case (int)BreakTaskType.BreakTaskType_addAndTransDemonMinion:
                    if (taskAnimParam.addAndTransDemonMinionTask.isOpenTask)
                    {
                        value = taskAnimParam.addAndTransDemonMinionTask.curCount;
                    }
                    break;
                case (int)BreakTaskType.BreakTaskType_immediateHurtCount:
                    if (taskAnimParam.immediateHurtCountTask.isOpenTask)
                    {
                        value = taskAnimParam.immediateHurtCountTask.curCount;
                    }
                    break;
                case (int)BreakTaskType.BreakTaskType_immediateHurtCountWholeBattle:
                    if (taskAnimParam.immediateHurtCountWholeBattleTask.isOpenTask)
                    {
                        value = taskAnimParam.immediateHurtCountWholeBattleTask.curCount;
                    }
                    break;
                //目标期间造成多少伤害的满足条件
                case (int)BreakTaskType.BreakTaskType_totalDamageDuringSpellBuff:
                    if(taskAnimParam.totalDamageDuringSpellBuffTask.isOpenTask){
                        value = taskAnimParam.totalDamageDuringSpellBuffTask.curDamageValue;
                    }     
                    break;    
            }

            return value;
        }


        public static void UpdateArtifactSkillDescView(ArtifactEvolveSkillItem1Script item1Script, int index, ArtifactData artifactData, ConfArtifacts confArtifacts, HotConfArtifactSkill confArtifactSkill, bool isSkillDesc = true)
        {
            // The row is hidden first and shown again only at the end, so a null argument leaves
            // it hidden.
            item1Script.gameObject.SetActive(false);
            if (artifactData == null || confArtifacts == null || confArtifactSkill == null)
            {
                return;
            }

            item1Script.Text_Index.text = index.ToString();

            //UI传进来的的这个是种族ID
            ConfRelation confRelation = ConfRelation.Get(confArtifacts.relation);
            if (confRelation != null)
            {
                Color color;
                // The background tint comes from the relation's cardFrameColor HTML string. The
                // tint is skipped when the relation config is missing.
                ColorUtility.TryParseHtmlString(confRelation.cardFrameColor, out color);
                item1Script.Image_Bg.color = color;
            }

            item1Script.Text_Desc.text = GetArtifactSkillDesc(confArtifactSkill, isSkillDesc);
            Color32 grayColor = new Color32(153, 153, 153, 255);
            Color32 whiteColor = new Color32(255, 255, 255, 255);
            // Rows with an index above the artifact's Rank are greyed, with grey text and the grey
            // shader. Rank 2 greys rows 3 and up.
            bool isGray = index > artifactData.Rank;
            item1Script.Text_Desc.color = isGray ? grayColor : whiteColor ;
            ShaderManager.SetEffect(item1Script.transform, isGray ? ShaderType.SPINE_GRAY : ShaderType.NORMAL);
            item1Script.gameObject.SetActive(true);

            // The row height is set to the text's preferredHeight after the description has been
            // assigned.
            Vector2 rectSize = item1Script.Rect_Item.sizeDelta;
            rectSize.y = item1Script.Text_Desc.preferredHeight;
            item1Script.Rect_Item.sizeDelta = rectSize;
        }

        public static void UpdateArtifactSkillDescView(ArtifactEvolveSkillItem2Script item2Script, int index, int type, ArtifactData artifactData, ConfArtifacts confArtifacts, HotConfArtifactSkill confArtifactSkill, bool isSkillDesc = true)
        {
            // Background, selection and effect states are reset first, so a highlight from an
            // earlier update of the same item does not carry over.
            item2Script.gameObject.SetActive(false);
            if (artifactData == null || confArtifacts == null || confArtifactSkill == null)
            {
                return;
            }
            item2Script.Image_Bg.gameObject.SetActive(true);
            item2Script.Image_Selected.gameObject.SetActive(false);
            item2Script.Image_Effect.gameObject.SetActive(false);
            item2Script.Rect_Effect.SetActive(false);

            item2Script.Text_Index.text = index.ToString();

            item2Script.Text_Desc.text = GetArtifactSkillDesc(confArtifactSkill, isSkillDesc);
            Color32 grenColor = new Color32(173, 255, 49, 255); 
            Color32 grayColor = new Color32(153, 153, 153, 255);
            Color32 whiteColor = new Color32(255, 255, 255, 255);
            bool isGray = index > artifactData.Rank;
            item2Script.Text_Desc.color = isGray ? grayColor : whiteColor; ;
            ShaderManager.SetEffect(item2Script.Rect_Level.transform, isGray ? ShaderType.SPINE_GRAY : ShaderType.NORMAL);
            // Type 1 highlights the row for the next rank (Rank + 1) with the selected frame, the
            // effect, the normal shader and green text, overriding the grey. Type 2 highlights the
            // current rank's row and leaves the text colour as set above.
            if (type == 1)
            {
                if (index == artifactData.Rank + 1)
                {
                    item2Script.Image_Bg.gameObject.SetActive(false);
                    item2Script.Image_Selected.gameObject.SetActive(true);
                    item2Script.Image_Effect.gameObject.SetActive(true);
                    item2Script.Rect_Effect.SetActive(true);
                    item2Script.Text_Desc.color = whiteColor;
                    ShaderManager.SetEffect(item2Script.Rect_Level.transform, ShaderType.NORMAL);
                    item2Script.Text_Desc.color = grenColor;
                }
            }
            else if (type == 2)
            {
                if (index == artifactData.Rank)
                {
                    item2Script.Image_Bg.gameObject.SetActive(false);
                    item2Script.Image_Selected.gameObject.SetActive(true);
                    item2Script.Image_Effect.gameObject.SetActive(true);
                    item2Script.Rect_Effect.SetActive(true);
                }
            }
            item2Script.gameObject.SetActive(true);
        }

        public static string GetArtifactSkillDesc(HotConfArtifactSkill confArtifactSkill, bool isSkillDesc)
        {
            if (confArtifactSkill == null)
            {
                return string.Empty;
            }

            // Twelve slots for the format arguments are filled in a fixed field order, each field
            // that passes its check taking the next slot. The nth present field therefore fills
            // the nth placeholder, and unused slots stay 0.
            int[] valueIndexs = new int[4 * 3];
            int index = 0;
            // specialSkillAddLevel is used as it is. The damage and stat fields below are divided
            // by 10 with integer division, so 155 shows as 15.
            if (confArtifactSkill.specialSkillAddLevel > 0)
            {
                valueIndexs[index] = confArtifactSkill.specialSkillAddLevel;
                index++;
            }

            // elementalDamage only gates the entry; the value written is elementalDamageValue.
            if (confArtifactSkill.elementalDamage > 0)
            {
                valueIndexs[index] = confArtifactSkill.elementalDamageValue / 10;
                index++;
            }

            if (confArtifactSkill.skillDamageValue != (int)UseforMath.hzro)
            {
                valueIndexs[index] = confArtifactSkill.skillDamageValue / 10;
                index++;
            }

            if (confArtifactSkill.attackDameageValue != (int)UseforMath.hzro)
            {
                valueIndexs[index] = confArtifactSkill.attackDameageValue / 10;
                index++;
            }

            if (confArtifactSkill.magicRecoveryValue != (int)UseforMath.hzro)
            {
                valueIndexs[index] = confArtifactSkill.magicRecoveryValue / 10;
                index++;
            }

            if (confArtifactSkill.critValue != (int)UseforMath.hzro)
            {
                valueIndexs[index] = confArtifactSkill.critValue / 10;
                index++;
            }

            if (confArtifactSkill.treatmentValue != (int)UseforMath.hzro)
            {
                valueIndexs[index] = confArtifactSkill.treatmentValue / 10;
                index++;
            }

            if (confArtifactSkill.critDamage != (int)UseforMath.hzro)
            {
                valueIndexs[index] = confArtifactSkill.critDamage / 10;
                index++;
            }

            // Fields that hold a skill are turned into a displayed rate by GetArtifactImpactValue.
            // The number passed chooses between rate and talentRate.
            if (confArtifactSkill.skillPer != (int)UseforMath.hzro)
            {
                valueIndexs[index] =
                    GetArtifactImpactValue(confArtifactSkill.skillPer, 1);
                index++;
            }

            if (confArtifactSkill.skillResist != (int)UseforMath.hzro)
            {
                valueIndexs[index] =
                    GetArtifactImpactValue(confArtifactSkill.skillResist,
                        2);
                index++;
            }

            if (confArtifactSkill.skillTalent != (int)UseforMath.hzro)
            {
                valueIndexs[index] =
                    GetArtifactImpactValue(confArtifactSkill.skillTalent,
                         3);
                index++;
            }

            if (confArtifactSkill.additionalSkill != (int)UseforMath.hzro)
            {
                valueIndexs[index] =
                    GetArtifactImpactValue(confArtifactSkill.additionalSkill,
                        4);
                index++;
            }

            // isSkillDesc chooses the text key: skillDesc when true, buffDes otherwise.
            var desc = isSkillDesc ? confArtifactSkill.skillDesc : confArtifactSkill.buffDes;

            // All twelve values are passed as absolute values, so signs never appear in the text.
            return LanguageManager.Instance.GetLanguageText(desc, Mathf.Abs(valueIndexs[0]), Mathf.Abs(valueIndexs[1]),
                Mathf.Abs(valueIndexs[2]), Mathf.Abs(valueIndexs[3]), Mathf.Abs(valueIndexs[4]),
                Mathf.Abs(valueIndexs[5]),
                Mathf.Abs(valueIndexs[6]), Mathf.Abs(valueIndexs[7]), Mathf.Abs(valueIndexs[8]),
                Mathf.Abs(valueIndexs[9]),
                Mathf.Abs(valueIndexs[10]), Mathf.Abs(valueIndexs[11]));
        }

        private static int GetArtifactImpactValue(int skillSn, int skillType)
        {
            // A missing skill gives 0. Otherwise the first friend impact is used, or the first
            // enemy impact when the skill has no friend impacts.
            var confSkill = ConfSkill.Get(skillSn);
            ConfImpact confImpact = null;
            if (confSkill == null)
            {
                return 0;
            }
            else
            {
                if (confSkill.impactFriend.Length > 0)
                {
                    confImpact = ConfImpact.Get(confSkill.impactFriend[0]);
                }
                else
                {
                    confImpact = ConfImpact.Get(confSkill.impactEnemy[0]);
                }
            }
            
            int rate;
            // Types 1 and 4 read rate[0] and types 2 and 3 read talentRate[0]. An empty array
            // gives 0, and type 4 is made non-negative.
            if (skillType == 1 || skillType == 4)
            {
                rate = confImpact.rate.Length > 0 ? confImpact.rate[0] : 0;
            }
            else
            {
                rate = confImpact.talentRate.Length > 0 ? confImpact.talentRate[0] : 0;
            }

            if (rate != 0 && skillType == 4)
            {
                rate = Mathf.Abs(rate);
            }

            return rate;
        }
   
    }
}
