/*
 * Moves one demon minion off target to a random enemy of mine. Both the demon and the receiving
 * unit are picked with the model's random source. If the receiving unit resists demon minions,
 * only a resist animation is recorded and nothing changes. Otherwise a copy joins the receiver and
 * the original is killed silently and removed. The target then heals data1% of its max HP, its
 * buffs are snapshotted and Impact554 runs on it. Every piece goes into one group that
 * Impact399AnimParam awaits.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact399_TransferDemonMinion : ImpactFuncInterface
    {
        private static Impact399_TransferDemonMinion instance;

        /// <summary>
        /// 从攻击者转移恶魔小兵到防守者
        /// </summary>
        /// <param name="mine">攻击方</param>
        /// <param name="target">防守方</param>
        /// <param name="model"></param>
        /// <returns></returns>
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact)
        {
            if (mine == null || target == null)
            {
                return null;
            }
            //获得恶魔小兵
            List<BattleMinion> demons = new List<BattleMinion>();
            // Runs parallel to demons, keeping each demon's index in target's minion list for the
            // removal below.
            List<int> demonsPosInList = new List<int>();
            List<BattleMinion> minionList = target.getMinionList();
            for (int i = 0; i < minionList.Count; i++)
            {
                BattleMinion minion = minionList[i];
                if (minion.IsDemon)
                {
                    demons.Add(minion);
                    demonsPosInList.Add(i);
                }
            }
            // A target with no demons gives null and no change.
            if (demons.Count <= 0)
            {
                return null;
            }
            //选择一个攻击方的角色（随机）
            List<AbstractBattleUnit> enemies = mine.getEnemies();
            if (enemies == null || enemies.Count <= 0)
            {
                return null;
            }
            Impact399AnimParam anim = new Impact399AnimParam();
            int size = enemies.Count;
            // The result indexes enemies, so it must fall in 0 to size-1.
            int selectIndex = model.rand.nextInt(model, size, BattleRandomType.SELECT_TARGET, -1, size, false);
            AbstractBattleUnit heroForReveiveDemon = enemies[selectIndex];
            // On resist, the target keeps its demon and gets no heal.
            if (BattleLogicUtils.isResistDemonMinion(heroForReveiveDemon))
            {

                AnimParam4Resist subAnim = new AnimParam4Resist()
                {
                    target = BattleUnitPos.Allocate(heroForReveiveDemon)
                };
                anim.sameTimeShow.Add(subAnim);
            }
            else
            {
                AnimParam4AddMinion subAnim = new AnimParam4AddMinion();
                //选择一个恶魔随之带入对面的手下
                int demonCount = demons.Count;
                int selectDemonIndex = model.rand.nextInt(model, demonCount, BattleRandomType.RANDOM_TARGET_ONE_MINION, target.getConfId(), target.isMonster(), target.getPosition(), demonCount);
                BattleMinion selectMinion = demons[selectDemonIndex];
                int selectMinionPos = demonsPosInList[selectDemonIndex];
                // The copy takes the original's config, current HP and both stored impact configs,
                // so it carries on from the same state.
                BattleMinion newMinion = new BattleMinion(selectMinion.config, mine, heroForReveiveDemon, model)
                {
                    ConfImpact207 = selectMinion.ConfImpact207,
                    ConfImpact293 = selectMinion.ConfImpact293,
                };
                newMinion.Hp = selectMinion.Hp;
                heroForReveiveDemon.AddMinion(newMinion, null, false);
                // AddMinionAnimParam and RefreshMinionListAnimParam are read right after the calls
                // that set them.
                subAnim.MinionAnimParamList.Add(heroForReveiveDemon.AddMinionAnimParam);
                heroForReveiveDemon.RefreshMinionList();
                subAnim.t = BattleUnitSnapshot.Allocate(heroForReveiveDemon);
                subAnim.RefreshMinionListAnimParam = heroForReveiveDemon.RefreshMinionListAnimParam;
                anim.sameTimeShow.Add(subAnim);

                selectMinion.Hp = 0;
                selectMinion.MinionDeadNoEffect();
                // The saved index is still valid because nothing has been removed from target's
                // list since the scan.
                target.removeMinion(selectMinionPos);
                if (selectMinion.MBattleUnitDeadAnimParam != null)
                {
                    Impact399RefreshMinionListAnimParam refreshAnim = new Impact399RefreshMinionListAnimParam();
                    refreshAnim.t = BattleUnitSnapshot.Allocate(target);
                    refreshAnim.RefreshMinionListAnimParam.Add(selectMinion.MBattleUnitDeadAnimParam);
                    anim.sameTimeShow.Add(refreshAnim);
                }
                // Example: max HP 12000 and data1 = 10 give 1200.
                int recover = (int)(target.getMaxHp() * confImpact.data1 / 100.0f);
                object impact371Param = ImpactRecover.getInstance().Execute(target, recover, confImpact, true, false);
                if (impact371Param != null)
                {
                    anim.sameTimeShow.Add(impact371Param);
                }
                AnimParam4Buffs subAnimParam = new AnimParam4Buffs();
                // Allocated after the heal, so the buff snapshot reflects the target after the
                // transfer.
                subAnimParam.Allocate(target, true, false);
                anim.sameTimeShow.Add(subAnimParam);
                object impact554Param = Impact554_AddPowerWhenDemonMinionGone.getInstance().Execute(target, model);
                if (impact554Param != null)
                {
                    anim.sameTimeShow.Add(impact554Param);
                }
            }
            return anim;
        }

        public static Impact399_TransferDemonMinion getInstance()
        {
            if (instance == null)
            {
                instance = new Impact399_TransferDemonMinion();
            }
            return instance;
        }
    }

    public class Impact399AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        public override IEnumerator ExecuteAnim()
        {
            yield return this.sameTimeShow.ExecuteAnim();
        }
    }

    /// <summary>
    /// Syncs the losing unit's view, then starts the removed minion's death animation without
    /// waiting for it.
    /// </summary>
    public class Impact399RefreshMinionListAnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow RefreshMinionListAnimParam = new AnimParam4SameTimeShow();
        public BattleUnitSnapshot t;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman human = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (human == null)
            {
                yield break;
            }
            human.SyncWithLogic(t);
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
            yield break;
        }
    }
}
