/*
 * Heals every living friend minion of a unit by the data2 amount without a recovery movie, and
 * records a replay entry for each minion in the list. After each minion it checks a breakthrough
 * mission counter kept on the model. Impact214AnimParam later syncs the owner and each minion,
 * starts their recovery animations, and refreshes the HP bars of living minions.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    //回血
    public class Impact214_Minion_Recover : ImpactFuncInterface
    {
        private static Impact214_Minion_Recover instance;
        /// <summary>
        /// level, battleHuman and isEnemy are not read here. Entries are added even for dead
        /// minions, which are not healed.
        /// </summary>
        public object Execute(AbstractBattleUnit targetHuman, ConfImpact conf, int level, AbstractBattleUnit battleHuman, bool isEnemy, BattleLogicModel model)
        {
            if (targetHuman.isLogicDead())
            {
                return null;
            }
            if (conf == null) return null;

            var animParam = new Impact214AnimParam();

            List<BattleMinion> minions = targetHuman.getFriendMinionList();
            for (int index = 0; index < minions.Count; index++)
            {
                var minion = minions[index];
                if (!minion.isLogicDead())
                    minion.recoverNoMovie(conf.data2, RecoverType.RecoverSkill);

                // The list stays null when the unit has no friend minions, and ExecuteAnim checks
                // for that.
                if (animParam.Impact214NoMovieAnimList == null)
                {
                    animParam.Impact214NoMovieAnimList = new List<Impact214AnimParam.Impact214NoMovieAnim>();
                }
                animParam.Impact214NoMovieAnimList.Add(new Impact214AnimParam.Impact214NoMovieAnim()
                {
                    MinionId = minion.id,
                    minionSnapshot = BattleUnitSnapshot.Allocate(minion),
                    NoMovieAnimParam = minion.MBattleUnitRecoverNoMovieAnimParam
                });

                BreakthroughMission(model, targetHuman, minion);
            }
            animParam.t = BattleUnitSnapshot.Allocate(targetHuman);
            return animParam;
        }

        /// <summary>
        /// Applies only when the battle type is 1. The first of targetHuman's friends with a
        /// task_MinionRecoverHp entry decides the outcome. If that entry has already succeeded, or
        /// the minion's HP is below NeedHp, checking stops. Otherwise FinishTimes goes up by one
        /// and IsSuccess is set, so later minions cannot count for that entry again.
        /// </summary>
        public void BreakthroughMission(BattleLogicModel model, AbstractBattleUnit targetHuman, BattleMinion minion)
        {
            if (model.getBattleType() == 1)
            {
                List<AbstractBattleUnit> friends = targetHuman.getFriends();
                for (int ii = 0; ii < friends.Count; ii++)
                {
                    AbstractBattleUnit friend = friends[ii];
                    if (model.task_MinionRecoverHp.ContainsKey(friend.getConfId()))
                    {
                        MinionRecoverHp.Param param = model.task_MinionRecoverHp[friend.getConfId()];
                        if (param.IsSuccess || minion.Hp < param.NeedHp)
                            break;
                        param.FinishTimes += 1;
                        param.IsSuccess = true;
                        // Storing the entry back keeps the dictionary up to date whether Param is
                        // a class or a struct.
                        model.task_MinionRecoverHp[friend.getConfId()] = param;
                        return;
                    }
                }
            }
        }

        public static Impact214_Minion_Recover getInstance()
        {
            if (instance == null)
            {
                instance = new Impact214_Minion_Recover();
            }
            return instance;
        }
    }

    /// <summary>
    /// Each entry pairs a minion id with its post-heal snapshot and recovery animation, for replay
    /// by ExecuteAnim.
    /// </summary>
    public class Impact214AnimParam : BaseBattleImpactAnimParam
    {
        public List<Impact214NoMovieAnim> Impact214NoMovieAnimList = null;

        public class Impact214NoMovieAnim
        {
            public int MinionId;
            public BattleUnitSnapshot minionSnapshot;//用于播放动画时同步
            public Impact213AnimParam NoMovieAnimParam;
        }

        /// <summary>
        /// Each minion's recovery animation is started as a separate coroutine on the battle scene
        /// and is not awaited. Minions missing from battleInfo are skipped. HP bars of the owner's
        /// living minions are refreshed afterwards.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            var human = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (human == null)
            {
                yield break;
            }
            human.SyncWithLogic(t);
            if (Impact214NoMovieAnimList != null)
            {
                for (var i = 0; i < Impact214NoMovieAnimList.Count; i++)
                {
                    var noAnimTargetParam = Impact214NoMovieAnimList[i];
                    if (noAnimTargetParam != null)
                    {
                        var minion = HotSingleton<BattleManager>.Instance.battleInfo.GetMinion(noAnimTargetParam.MinionId);
                        if (minion != null)
                        {
                            minion.SyncWithLogic(noAnimTargetParam.minionSnapshot);
                            if (noAnimTargetParam.NoMovieAnimParam != null)
                            {
                                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(noAnimTargetParam.NoMovieAnimParam.ExecuteAnim());
                            }
                        }
                    }
                }
            }

            var minions = human.GetMinionList();
            for (var i = 0; i < minions.Count; i++)
            {
                if (!minions[i].isLogicDead())
                {
                    minions[i].GetUI().RefreshHp(0, false);
                }
            }

            yield return null;
        }
    }
}
