/*
 * Keeps the render-side state of one battle and plays back, as Unity coroutines, the animation
 * parameters that a separate logic layer produces. It owns a five-slot hero list, the enemy list,
 * the selected enemy, the wave counter, the S2 round-skill power and the alliance-skill power, and
 * it rebuilds family and realm groupings from those lists. init or initPvp must run first, because
 * they set the stage references, the enemy map and the skill points that later code reads. A
 * match-3 result enters through CommonActtackAnim, which pulls parameters from a queue for soldier
 * movement, kill checks and the after-attack step; minion attacks, the enemy round and
 * BMEndRoundAnim follow, and BMEndRoundAnim then ends the battle, moves to the next wave or calls
 * BeginRoundAnim. Item and level skills are sent as input events through BattleRenderBridge, and
 * the code waits on a BattleEventCenter consumer for the logic result before animating it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using msg;
using DG.Tweening;
using System.Collections;
using Object = UnityEngine.Object;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class BattleModel
    {
        /// <summary>
        /// Number of the current wave. nextWave first reports the old value to data collection and
        /// the server and then increments it, so starting from 0 the first call shows wave 1, and
        /// KillWaveCollection ignores the 0.
        /// </summary>
        public int waveAmount;
        /// <summary>
        /// Wave count used by nextWave to pick the boss banner. init replaces the default with
        /// levelData.battleNum, and initPvp sets it to 1.
        /// </summary>
        public int waveAmountTotal = 3;
        /// <summary>
        /// Round counter. BeginRoundAnim increments the copy on BattleManager's battleInfo each
        /// time a round starts that is not the initial wave.
        /// </summary>
        public int roundTimes;
        public int pvpIncreaseDmg = AllianceSkillMaxPower;
        /// <summary>
        /// Grid of enemy slots that init or initPvp builds over enemyStage. ClearEnemyMap,
        /// AddEnemyToMap and RefreshEnemyPos only forward to it, so they need one of those init
        /// calls first.
        /// </summary>
        protected BattleMap enemyMap;
        /// <summary>
        /// Enemies of the current wave. SetNewEnemies replaces the whole list and clearEnemy
        /// empties it. Some loops here skip null entries, while tick, getAliveEnemies, GetEnemy and
        /// GetAliveEnemyNum dereference every entry, so the list holds no nulls when those run.
        /// </summary>
        protected List<BattleEnemy> enemies = new List<BattleEnemy>();
        /// <summary>
        /// Hero slots indexed by team position, with null as an empty slot. The list starts with
        /// five nulls and SetNewHeros pads it back to five, but clearHeros leaves it at length
        /// zero, so every loop bounds on heros.Count rather than 5.
        /// </summary>
        List<BattleHeroData> heros = new List<BattleHeroData>() { null, null, null, null, null };
        private BattleItem items;
        /// <summary>
        /// Item the player is currently aiming. itemChooseClear and the scheduled input in
        /// ItemSkillAttackAim reset it to null.
        /// </summary>
        public BattleItem itemChoose;
        public GameObject heroGroup;
        public RectTransform enemyStage;
        public ScreenBattle battleScene;
        /// <summary>
        /// True while the player may act. beginRound (same wave), enemyRefreshFinish and
        /// BeginRoundAnim set it, resultEnd clears it, and isWaitingResult exposes it.
        /// </summary>
        bool waitingResult;

        /// <summary>
        /// Height at which a soldier with no target stops. CommonActtackAnim sets it once, to
        /// endPoint.y + 1, when it first computes endPoint.
        /// </summary>
        private float dispearY;

        /// <summary>
        /// Enemy the player has tapped. getSelectedTarget hides it once it is dead or has zero hp,
        /// and the clear methods call cancelSelect on it before dropping it.
        /// </summary>
        private BattleEnemy selectedEnemy;
        /// <summary>
        /// Stage centres captured by init and initPvp. The enemy point uses z = 10, while
        /// heroSkillPoint is built from a Vector2 and so gets z = 0. getHeroSkillPoint reads
        /// heroGroup's live position instead of this cached value.
        /// </summary>
        public Vector3 enemySkillPoint = Vector3.zero;
        public Vector3 heroSkillPoint = Vector3.zero;

        /// <summary>
        /// Unit picked as the target of the current item. ItemSkillAttackAim reads it to fill
        /// targetType and targetPos and then clears it.
        /// </summary>
        public BattleHuman itemTarget;
        public int teamId = 1;
        public int levelId;
        public ConfLevelData levelData;
        public int dropAmount;
        public int dropMaterialAmount;
        public string token;
        /// <summary>
        /// Compared with BattleType constants to choose the kill-wave collection path, whether
        /// ResetBossWeak acts, whether GetObserver searches, and which round notifications
        /// BeginRoundAnim sends.
        /// </summary>
        public int battleType;
        public List<CommonAttackItem> CurMoveTroopList;
        public int SuperElement;
        /// <summary>
        /// Count of ReviveAllHero calls. init sets it back to 0.
        /// </summary>
        public int ReviveNum;
        public CommonLevelInfo LevelInfo;
        /// <summary>
        /// Formation array remembered by initNear, so that SetNewEnemies can rebuild neighbour
        /// links for a new enemy list without being given the array again.
        /// </summary>
        protected HotConfArray CurConfArray;
        /// <summary>
        /// Delay value that ShowGeneratePowerPointAnim sets after the power points fly: 0.6 when
        /// the soldier hit a target and 0.3 when it did not.
        /// </summary>
        public float EnemyRoundTime;
        string modelInfo;
        /// <summary>
        /// Sets the alliance-skill power to 0 and empties its slider. The null check allows a call
        /// before init has set battleScene. The alliance, S2 and blessing skill animations call it
        /// just before they play their effect.
        /// </summary>
        public void ClearAllianceSkillPower()
        {
            curAllianceSkillPower = 0;
            if (battleScene != null)
                battleScene.ClearAllianceBattleSlider();
        }

        //家族相关——////家族相关——家族相关————家族相关——————家族相关——————————家族相关—家族相——相关
        private List<BattleMinionData> _allHeroMinions = new List<BattleMinionData>();
        /// <summary>
        /// Scratch buffer for GetEnemyMinions, working like _allHeroMinions above. Each call clears
        /// it, refills it and returns the same instance, so a result kept across a second call is
        /// overwritten. This is why GetMinion copies both buffers into a fresh list.
        /// </summary>
        private List<BattleMinionData> _allEnemyMinions = new List<BattleMinionData>();
        /// <summary>
        /// Alliance skill for this battle, set by initPvp from its optional argument.
        /// </summary>
        public int AllianceSkillId;
        /// <summary>
        /// Full charge of the alliance skill. It is the maximum shown by the slider in
        /// AddAllianceSkillPowerAnim and the starting value of pvpIncreaseDmg.
        /// </summary>
        const int AllianceSkillMaxPower = 100;
        /// <summary>
        /// Alliance-skill charge. AddAllianceSkillPowerAnim copies it from the logic layer, and
        /// ClearAllianceSkillPower zeroes it.
        /// </summary>
        int curAllianceSkillPower;
        bool IsCanAllianceSkill;
        /// <summary>
        /// S2 skill state filled by InitS2Skill. _s2CurPower counts down from _s2MaxPower once per
        /// round in UseS2RoundSkill and is refilled by ResetS2RoundSkill. The three start-skill ids
        /// are cast once by UseS2StartSkill.
        /// </summary>
        int _startSkillId, _roundSkillId, _s2MaxPower, _s2PowerCast, _s2CurPower, _startSkillId2, _startSkillId3;
        /// <summary>
        /// Family id mapped to the units of that family present on each side. UpdateHeroFamily and
        /// UpdateEnemyFamily rebuild these maps. CheckHeroFamilyNum reads the list length, which
        /// counts units rather than the weighted totals below.
        /// </summary>
        public Dictionary<int, List<BattleHuman>> FamilyTeamHeroDic = new Dictionary<int, List<BattleHuman>>();
        public Dictionary<int, List<BattleHuman>> FamilyTeamEnemyDic = new Dictionary<int, List<BattleHuman>>();
        /// <summary>
        /// Weighted member count per family. IncFamilyCount adds 2 for a unit that reports
        /// IsDoubleFamilyMember and 1 for any other unit, so this can exceed the list length in the
        /// matching map.
        /// </summary>
        public Dictionary<int, int> _memberHeroCount = new Dictionary<int, int>();
        public Dictionary<int, int> _memberEnemyCount = new Dictionary<int, int>();
        /// <summary>
        /// Rebuilds hero family groups and applies family buffs. With families off it clears the
        /// groups and returns. _memberHeroCount is cleared here too, so a second call starts again
        /// from zero.
        /// </summary>
        public void UpdateHeroFamily()
        {
            FamilyTeamHeroDic.Clear();
            _memberHeroCount.Clear();
            if (!HotSingleton<BattleServerModel>.Instance.HasFamily)
            {
                return;
            }
            for (int i = 0; i < heros.Count; i++)
            {
                var data = heros[i];
                if(data == null)
                    continue;
                // A family id of 0 or below means the hero has no family, so it is neither grouped
                // nor counted.
                var family = data.confHero.family;
                if (family <= 0)
                    continue;
                if (FamilyTeamHeroDic.ContainsKey(family))
                {
                    FamilyTeamHeroDic[family].Add(data);
                }
                else
                {
                    FamilyTeamHeroDic[family] = new List<BattleHuman>() { data };
                }
                IncFamilyCount(_memberHeroCount, family, data);
            }
            foreach(var item in FamilyTeamHeroDic)
            {
                // The buff level comes from the weighted count. For example, a normal member plus
                // a double member of the same family give a count of 3; both heroes pass the > 1
                // test and UseFamilySkill receives 3, which it turns into level 2. A lone double
                // member counts 2, so it also gets the buff.
                var familyCount = _memberHeroCount[item.Key];
                for (int i = 0; i < item.Value.Count; i++)
                {
                    var hero = item.Value[i];
                    if(familyCount > 0)
                    {
                        (hero as BattleHeroData).RefreshFamilyIcon();//刷新武将图标显示
                        if(familyCount > 1)//只有家族人数大于1时才加buff
                            UseFamilySkill(item.Key, hero, _memberHeroCount[item.Key]);
                    }
                }
            }
        }

        /// <summary>
        /// Enemy counterpart of UpdateHeroFamily. It rebuilds the realm groups first, and this
        /// still happens when families are disabled. It does not refresh family icons. Enemies
        /// without a hero config take their family from the monster config.
        /// </summary>
        public void UpdateEnemyFamily()
        {
            UpdateEnemyRealm();

            FamilyTeamEnemyDic.Clear();
            _memberEnemyCount.Clear();
            if (!HotSingleton<BattleServerModel>.Instance.HasFamily)
            {
                return;
            }
            for (int i = 0; i < enemies.Count; i++)
            {
                var data = enemies[i];
                if (data == null)
                    continue;
                int family = 0;
                if (data.confHero == null)
                {
                    family = data.confMonster.family;
                }
                else
                {
                    family = data.confHero.family;
                }
                if (family <= 0)
                    continue;

                if (FamilyTeamEnemyDic.ContainsKey(family))
                {
                    FamilyTeamEnemyDic[family].Add(data);
                }
                else
                {
                    FamilyTeamEnemyDic[family] = new List<BattleHuman>() { data };
                }
                IncFamilyCount(_memberEnemyCount, family, data);
            }
            foreach (var item in FamilyTeamEnemyDic)
            {
                if(_memberEnemyCount[item.Key] > 1)//只有家族人数大于1时才加buff
                    for (int i = 0; i < item.Value.Count; i++)
                    {
                        var hero = item.Value[i];
                        UseFamilySkill(item.Key, hero, _memberEnemyCount[item.Key]);
                    }
            }
        }
        /// <summary>
        /// Adds one unit to a family's weighted count: 2 when the unit is a double family member,
        /// otherwise 1. A missing key starts at that amount. For example, a normal member then a
        /// double member give 1 and then 3.
        /// </summary>
        void IncFamilyCount(Dictionary<int, int> list, int family, BattleHuman item)
        {
            if(list.ContainsKey(family))
            {
                if(item.IsDoubleFamilyMember())
                {
                    list[family] += 2;
                }
                else
                {
                    list[family] += 1;
                }
            }
            else
            {
                if (item.IsDoubleFamilyMember())
                {
                    list[family] =2;
                }
                else
                {
                    list[family] = 1;
                }
            }
        }
        /// <summary>
        /// Number of hero units grouped under a family id, taken from the last UpdateHeroFamily
        /// call. It returns 0 for an unknown id or when families are disabled, and it ignores the
        /// double-member weighting.
        /// </summary>
        public int CheckHeroFamilyNum(int type)
        {
            int heroCount = 0;
            if(FamilyTeamHeroDic.TryGetValue(type, out var famlyHero))
            {
                heroCount = famlyHero.Count;
            }
            else
            {
                heroCount = 0;//没有检查到的需求直接返回0数量
            }

            return heroCount;
        }
        /// <summary>
        /// Applies the family's first passive skill to a single unit. It does nothing for id 0 or
        /// below or when ConfFamily has no entry. The skill takes the target's side and level
        /// skillLv - 1, and doEffect runs immediately on that target.
        /// </summary>
        private void UseFamilySkill(int familyId, BattleHuman target, int skillLv)
        {
            if (familyId <= 0) //如果为0的话这把没有加成
                return;
            var familyConf = ConfFamily.Get(familyId);
            if(familyConf == null)
            {
                return;
            }
            var skill = new AllianceBattleSkill(this, ConfSkill.Get(familyConf.passiveSkillId1), null, null, target.IsEnemy, skillLv-1, familyConf.passiveSkillType);
            skill.doEffect(target);
        }

        //===============家族相关=========================================================================================================
        //===============成就活动相关=========================================================================================================
        public int RealMSkillHpRate 
        {
            get 
            {
                // Parsed on first read from the REALM_LOW_HEALTH_TRIGGER constant and then cached,
                // with 0 meaning not yet loaded. Int32.Parse throws if the configured text is not
                // an integer.
                if(_realMSkillHpRate == 0)
                {
                    _realMSkillHpRate = Int32.Parse(ConfConstants.Get("REALM_LOW_HEALTH_TRIGGER").value);
                }
                return _realMSkillHpRate; 
            }
        }
        int _realMSkillHpRate;
        /// <summary>
        /// Realm lookup table: keys 1 to 3 map to themselves, and 4 and 5 both map to 3.
        /// </summary>
        public static Dictionary<int, int> RealmConfDic = new Dictionary<int, int>() 
        {
            {1,1 },
            {2,2 },
            {3,3 },
            {4,3 },
            {5,3 },
        };

        /// <summary>
        /// Realm id mapped to the distinct config serials of the units holding it. Two copies of
        /// the same config add a single entry.
        /// </summary>
        public Dictionary<int, List<int>> RealmTeamHeroDic = new Dictionary<int, List<int>>();
        public Dictionary<int, List<int>> RealmTeamEnemyDic = new Dictionary<int, List<int>>();

        private int valueChange = -1;
        private int indexChange = -1;
        /// <summary>
        /// Attack destination above the enemy stage. Vector2.zero means CommonActtackAnim has not
        /// computed it yet, so the computation happens only on the first attack.
        /// </summary>
        private Vector2 endPoint = Vector2.zero;
        private int commonAttackCallBackAmount;
        /// <summary>
        /// Grid column x mapped to a row y. When a soldier from that exact cell moves,
        /// ShowSoliderMoveAnim removes the entry and draws a trail.
        /// </summary>
        private Dictionary<int, int> arrDic = new Dictionary<int, int>();
        /// <summary>
        /// Combo number of the first common attack that found every enemy already dead. It is set
        /// only while still 0.
        /// </summary>
        public int deadComboNum;
        private bool isHit;
        private bool IsDodge;
        private bool isCrit;
        private List<BattleEnemy> CurAtkEnemys_Skill = new List<BattleEnemy>();
        public bool onChoosingItem;
        /// <summary>
        /// Payload sent with the SHOW_BATTLE_STAGE_VISIBLE notification by clearTap.
        /// </summary>
        private ArrayList dataResult = new ArrayList() { "close" };
        /// <summary>
        /// Flattened XLEN × YLEN board indexed by GetMatchMapIndex. CommonAttackImpAnim fills it
        /// from the saved matches. Cells not written by the current attack keep their earlier
        /// values.
        /// </summary>
        private MatchFightData[] matchMap = new MatchFightData[BattleGridsModel.XLEN * BattleGridsModel.YLEN];

        /// <summary>
        /// Groups living and dead hero slots by realm id, skipping ids of 0 or below. Unlike the
        /// family pass, it does not check HasFamily.
        /// </summary>
        public void UpdateHeroRealm()
        {
            RealmTeamHeroDic.Clear();
            for (int i = 0; i < heros.Count; i++)
            {
                var data = heros[i];
                if (data == null)
                    continue;
                var id = data.RealMId;
                if (id <= 0)
                    continue;
                if (RealmTeamHeroDic.ContainsKey(id))
                {
                    if (!RealmTeamHeroDic[id].Contains(data.GetConfSn))
                        RealmTeamHeroDic[id].Add(data.GetConfSn);
                }
                else
                {
                    RealmTeamHeroDic[id] = new List<int>() { data.GetConfSn };
                }
            }
        }

        /// <summary>
        /// Enemy counterpart of UpdateHeroRealm. UpdateEnemyFamily calls it before its own rebuild.
        /// </summary>
        public void UpdateEnemyRealm()
        {
            RealmTeamEnemyDic.Clear();
            for (int i = 0; i < enemies.Count; i++)
            {
                var data = enemies[i];
                if (data == null)
                    continue;
                var realm = data.RealMId;
                if (realm <= 0)
                    continue;

                if (RealmTeamEnemyDic.ContainsKey(realm))
                {
                    if (!RealmTeamEnemyDic[realm].Contains(data.GetConfSn))
                        RealmTeamEnemyDic[realm].Add(data.GetConfSn);
                }
                else
                {
                    RealmTeamEnemyDic[realm] = new List<int>() { data.GetConfSn };
                }
            }
        }

        /// <summary>
        /// True only on the hit that first carries a unit below the threshold. For example, with a
        /// threshold of 30 and max hp 1000, a drop from 400 (40%) to 250 (25%) returns true, but a
        /// later drop from 250 to 100 returns false because the old value was already under 30.
        /// </summary>
        public bool IsCanUseRealMHpSkill(BattleHuman human,int _oldHp)
        {
            var rate = (float)human.getHp() / (float)human.getMaxHp()*100;
            var old = (float)_oldHp / (float)human.getMaxHp() * 100;
            if (rate < RealMSkillHpRate && old >= RealMSkillHpRate)
                return true;
            return false;
        }

        /// <summary>
        /// True while current hp, as a percentage of max hp, is under the realm threshold.
        /// </summary>
        public bool IsInRealMHpBuff(BattleHuman human)
        {
            var rate = (float)human.getHp() / (float)human.getMaxHp() * 100;
            if (rate < RealMSkillHpRate)
                return true;
            return false;
        }

        //清除成就活动buff——清除成就活动buff——清除成就活动buff——清除成就活动buff——清除成就活动buff——清除成就活动buff——清除成
        public bool ClearRealmBuff_ReveiveHp(BattleHuman heroData)
        {
            // Acts only for a living unit with an active skill whose IsTriggerActiveSkill2Clear
            // flag is set. If no other living ally is still under the threshold, it removes that
            // skill's buffs from every living unit on both sides. The return value tells whether
            // the buffs were removed.
            if(heroData.getHp() <= 0)
                return false;
            if (heroData.ActiveSkillId <= 0)
                return false;
            if(!heroData.IsTriggerActiveSkill2Clear)
                return false;

            // The flag is consumed before the check, so a unit whose check fails is not tried
            // again until something sets the flag once more.
            heroData.IsTriggerActiveSkill2Clear = false;
            var isClear = CheckRealmClearBuff(heroData);
            if (isClear)
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    if (heros[i] != null && heros[i].getHp() > 0)
                        heros[i].ClearBuffWithSkillId(heroData.ActiveSkillId);
                }

                for (int i = 0; i < enemies.Count; i++)
                {
                    var data = enemies[i];
                    if (data != null && data.getHp() > 0)
                        data.ClearBuffWithSkillId(heroData.ActiveSkillId);
                }
            }
                    
            return isClear;
        }

        /// <summary>
        /// Dead-unit version of the clearing above. It needs no trigger flag, but it still needs an
        /// active skill id and the same empty-threshold check on the unit's own side.
        /// </summary>
        public bool ClearRealmBuff_Dead(BattleHuman heroData)
        {
            if (heroData.getHp() > 0)
                return false;
            if (heroData.ActiveSkillId <= 0)
                return false;
            var isClear = CheckRealmClearBuff(heroData);
            if (isClear)
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    if (heros[i] != null && heros[i].getHp() > 0)
                        heros[i].ClearBuffWithSkillId(heroData.ActiveSkillId);
                }

                for (int i = 0; i < enemies.Count; i++)
                {
                    var data = enemies[i];
                    if (data != null && data.getHp() > 0)
                        data.ClearBuffWithSkillId(heroData.ActiveSkillId);
                }
            }

            return isClear;
        }

        /// <summary>
        /// True when no living unit on humanData's side, other than humanData itself, is under the
        /// realm hp threshold. A side with no other living units therefore gives true.
        /// </summary>
        public bool CheckRealmClearBuff(BattleHuman humanData)
        {
            var isClear = true;
            if (!humanData.IsEnemy)
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    var data = heros[i];
                    if (data == null || data == humanData || data.getHp() <= 0)
                        continue;
                    if (IsInRealMHpBuff(data))
                    {
                        isClear = false;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    var data = enemies[i];
                    if (data == null || data == humanData || data.getHp() <= 0)
                        continue;
                    if (IsInRealMHpBuff(data))
                    {
                        isClear = false;
                        break;
                    }
                }
            }

            return isClear;
        }

        /// <summary>
        /// Redraws buff icons for every living unit on both sides. CheckRealMSkill2_ClearBuff hands
        /// it back as the follow-up action.
        /// </summary>
        public void RefreshBuffUI()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                var data = heros[i];
                if (data == null || data.getHp() <= 0)
                    continue;
                data.refreshBuffUI();
            }

            for (int i = 0; i < enemies.Count; i++)
            {
                var data = enemies[i];
                if (data == null || data.getHp() <= 0)
                    continue;
                data.refreshBuffUI();
            }
        }

        /// <summary>
        /// Tries the revive-triggered clear for each living hero and then each enemy. Once a realm
        /// id has cleared buffs, later units with the same id are skipped, across both sides
        /// because the dictionary is shared. It returns RefreshBuffUI when anything cleared and
        /// null otherwise, and the caller runs the returned action.
        /// </summary>
        public Action CheckRealMSkill2_ClearBuff()
        {
            Dictionary<int, bool> ids = new Dictionary<int, bool>();
            for (int i = 0; i < heros.Count; i++)
            {
                var data = heros[i];
                if (data == null || data.getHp() <= 0)
                    continue;

                if (ids.ContainsKey(data.RealMId))
                    continue;

                var ret =  ClearRealmBuff_ReveiveHp(data);
                if (ret)
                    ids.Add(data.RealMId, ret);
            }

            for (int i = 0; i < enemies.Count; i++)
            {
                var data = enemies[i];
                if (data == null || data.getHp() <= 0)
                    continue;
                
                if (ids.ContainsKey(data.RealMId))
                        continue;

                var ret = ClearRealmBuff_ReveiveHp(data);
                if (ret)
                    ids.Add(data.RealMId, ret);
            }

            if (ids.Count > 0)
            {
                ids.Clear();
                return RefreshBuffUI;
            }
            return null;
        }

        //清除成就活动buff——清除成就活动buff——清除成就活动buff——清除成就活动buff——清除成就活


        //战斗初始化
        public void init(int levelId, int teamId, RectTransform enemyStage, ScreenBattle battleScene,GameObject heroGroup,CommonLevelInfo _LevelInfo)
        {      
            // Prepares a level battle. It stores the scene references, builds the enemy map,
            // captures the skill points, copies level data and SuperElement, takes waveAmountTotal
            // from levelData.battleNum and resets the troop list, pvpIncreaseDmg and ReviveNum.
            // _LevelInfo and its LevelData are dereferenced, so neither may be null.
            this.enemyStage = enemyStage;
            this.battleScene = battleScene;
            this.heroGroup = heroGroup;
            // The map covers the stage's sizeDelta with zero offsets, and it must be initialised
            // before enemies are added to it.
            enemyMap = new BattleMap(enemyStage, enemyStage.sizeDelta.x,enemyStage.sizeDelta.y,0,0);
            enemyMap.init();
            enemySkillPoint = new Vector3(enemyStage.transform.position.x,enemyStage.transform.position.y,10);
            heroSkillPoint = new Vector2(heroGroup.transform.position.x,heroGroup.transform.position.y);
            this.teamId = teamId;
            this.levelId = levelId;
            LevelInfo = _LevelInfo;
            levelData = LevelInfo.LevelData;
            SuperElement = LevelInfo.SuperElement;
            waveAmountTotal = levelData.battleNum;
            CurMoveTroopList = new List<CommonAttackItem>();
            pvpIncreaseDmg = AllianceSkillMaxPower;

            ReviveNum = 0;

        }

        /// <summary>
        /// PVP setup: a single wave, level id 0, no super element, the given alliance skill and
        /// zero alliance power. The rest matches init, except that no level info is read.
        /// </summary>
        public void initPvp(int teamId, RectTransform enemyStage, ScreenBattle battleScene,GameObject heroGroup, int allinceSkillId = 0)
        {      
            this.enemyStage = enemyStage;
            this.battleScene = battleScene;
            this.heroGroup = heroGroup;
            enemyMap = new BattleMap(enemyStage, enemyStage.sizeDelta.x,enemyStage.sizeDelta.y,0,0);
            enemyMap.init();
            enemySkillPoint = new Vector3(enemyStage.transform.position.x,enemyStage.transform.position.y,10);
            heroSkillPoint = new Vector2(heroGroup.transform.position.x,heroGroup.transform.position.y);
            this.teamId = teamId;
            levelId = 0;
            waveAmountTotal = 1;
            CurMoveTroopList = new List<CommonAttackItem>();
            waveAmountTotal = 1;
            pvpIncreaseDmg = AllianceSkillMaxPower;
            SuperElement = 0;

            AllianceSkillId = allinceSkillId;
            curAllianceSkillPower = 0;
        }

        /// <summary>
        /// Rebuilds the hero slots from replay data. It clears the power of the old heroes and
        /// empties every slot, creates one BattleSHero per non-null entry at the same index, then
        /// binds each scene slot and neighbour links, and finally rebuilds the family and realm
        /// groups.
        /// </summary>
        public void InitHeroForReplay(BattleInitInfo initInfo)
        {
            for (int i = 0; i < heros.Count; i++)
            {
                var hero = heros[i];
                hero?.clearPower();
                heros[i] = null;
            }

            var battleHeros = initInfo.battleHeros;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                var hero = battleHeros[i];
                if (hero == null)
                    continue;
                // Copies each snapshot field into a DBattleHero message. breakTask is true unless
                // breakTaskIndex holds the value -1.
                var dhero = new BattleSHero();
                dhero.Init(new msg.DBattleHero
                {
                    sn = hero.confId,
                    skillLevel = hero.skillLevel,
                    rank = hero.rank,
                    level = hero.level,
                    position = hero.positionId,
                    soldierSn = hero.troopSn,
                    id = hero.heroId,
                    soldierLevel = hero.troopLevel,
                    soldierGrade = hero.troopGrade,
                    equipmentSn = hero.equipmentSn,
                    equipmentLevel = hero.equipmentLevel,
                    equipmentRank = hero.equipmentRank,
                    talentsList = hero.talents,
                    grade = hero.grade,
                    passiveSkillLv = hero.passiveSkillLv,
                    count = hero.count,
                    breakCount = hero.breakCount,
                    breakHeroLevel = hero.breakHeroLevel,
                    breakTask = hero.breakTaskIndex != -1,
                    comBreakTasks = hero.comBreakTasks,
                    assistSkills = hero.assistSkills,
                    assistAtk = hero.assistAtk,
                    assistDef = hero.assistDef,
                    assistHp = hero.assistHp
                });
                heros[i] = new BattleHeroData(hero.UnitId, dhero, dhero.ConfHeroData, dhero.Dhero.position);
            }

            // This runs after all slots are filled because initNear reads the whole heros list to
            // find neighbours. Empty slots are blanked on the scene and filled slots are activated
            // and initialised.
            for (int i = 0; i < heros.Count; i++)
            {
                var data = heros[i];
                if (data == null)
                {
                    //no hero.
                    battleScene.heroList[i].setEmpty();
                }
                else
                {
                    battleScene.heroList[i].gameObject.SetActive(true);
                    battleScene.heroList[i].init(data.GetPosition, data, battleType);
                    data.initNear(i, heros);
                }
            }
            UpdateHeroFamily();
            UpdateHeroRealm();
        }

        public void initItemForReplay(BattleInitInfo initInfo)
        {
            // All four item buttons are blanked first, so slots missing from the replay stay
            // empty. Filled slots receive their 1-based slot number.
            battleScene.battleItemList[0].setEmpty();
            battleScene.battleItemList[1].setEmpty();
            battleScene.battleItemList[2].setEmpty();
            battleScene.battleItemList[3].setEmpty();
            var items = initInfo.battleItems;
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    if (item == null)
                    {
                        battleScene.battleItemList[i].setEmpty();
                    }
                    else
                    {
                        battleScene.battleItemList[i].setItem(item.sn, item.amount, i + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected enemy only while it is neither dead nor at 0 hp, and otherwise
        /// null. The stored reference is not cleared here.
        /// </summary>
        public BattleEnemy getSelectedTarget()
        {
            if (selectedEnemy != null && !selectedEnemy.isDead() && selectedEnemy.getHp() != 0)
            {
                return selectedEnemy;
            }
            return null;
        }

        /// <summary>
        /// Sound 7 plays on every call, including ignored ones. Choosing the current target or a
        /// ghost-state enemy changes nothing. Otherwise a live previous target is deselected, and a
        /// null argument leaves nothing selected.
        /// </summary>
        public void chooseTarget(BattleEnemy enemy)
        {
            SoundManager.Instance.PlaySound(7);
            if (selectedEnemy == enemy || (enemy != null && enemy.IsGhostState()))
            {
                return;
            }
            if (selectedEnemy != null && !selectedEnemy.isDead() && selectedEnemy.getHp() != 0)
            {
                selectedEnemy.cancelSelect();
            }
            selectedEnemy = enemy;
        }

        /// <summary>
        /// Sound 8 plays only when a live target was actually deselected. The reference is dropped
        /// in every case.
        /// </summary>
        public void clearTarget()
        {
            if (selectedEnemy != null && !selectedEnemy.isDead() && selectedEnemy.getHp() != 0)
            {
                selectedEnemy.cancelSelect();
                SoundManager.Instance.PlaySound(8);
            }
            selectedEnemy = null;
        }
        /// <summary>
        /// Drops the selection only when the selected enemy is in ghost state, for example after it
        /// turned into a ghost while selected.
        /// </summary>
        public void clearTarget_Ghost()
        {
            if(selectedEnemy != null && selectedEnemy.IsGhostState())
            {
                if (selectedEnemy != null && !selectedEnemy.isDead() && selectedEnemy.getHp() != 0)
                {
                    selectedEnemy.cancelSelect();
                    SoundManager.Instance.PlaySound(8);
                }
                selectedEnemy = null;
            }
        }
        /// <summary>
        /// When an enemy becomes the forced target, any other selected enemy is dropped. Hero
        /// targets and the already-selected enemy are ignored, and this method does not select the
        /// target itself.
        /// </summary>
        public void clearTarget_Taunt(BattleHuman target)
        {
            if (!target.IsEnemy)
            {
                return;
            }
            if (target == selectedEnemy)
            {
                return;
            }
            if (selectedEnemy != null && !selectedEnemy.isDead() && selectedEnemy.getHp() != 0)
            {
                selectedEnemy.cancelSelect();
            }
            selectedEnemy = null;
        }

        /// <summary>
        /// Disposes every enemy, empties the list and then removes all children of the stage,
        /// passing null to UnityUtil.ClearChildren.
        /// </summary>
        public void clearEnemy()
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i] != null)
                    enemies[i].DisposeSelf();
            }
            enemies.Clear();
            UnityUtil.ClearChildren(enemyStage, null);
        }

        /// <summary>
        /// Disposes every hero and shrinks the list to zero entries, not to five nulls.
        /// </summary>
        public void clearHeros()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                if (heros[i] != null)
                    heros[i].DisposeSelf();
            }
            heros.Clear();
        }

        /// <summary>
        /// A new wave advances the counter, clears the target and refills S2 power. Otherwise the
        /// round reopens input, updates weak points and spends one S2 charge.
        /// </summary>
        public void beginRound(bool newWave)
        {
            if (newWave)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_BG_ROAD_START_RUN");
                nextWave();
                clearTarget();

                ResetS2RoundSkill();
            }
            else
            {
                waitingResult = true;
                HotLog.Info("新回合，通知可以开始操作~!");
                NotificationManager.Instance.Notify("ApplicationCMD_PLAYER_OPERATE_TURN");
                UpdateEnemyWeakPoint();
                UseS2RoundSkill();
            }
        }
        
        /// <summary>
        /// Empty here; a derived class may override it to spawn enemies.
        /// </summary>
        public virtual void refreshEnemy()
        {
        }

        /// <summary>
        /// Orders enemy views by row: row 3 moves to the end of the sibling list and row 1 to the
        /// front. Other rows keep their place.
        /// </summary>
        protected void ReSortEnemyPos()
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleEnemy e = enemies[i];
                if (e.positionY == 3)
                {
                    e.SetAsLastSibling();
                }
                else if (e.positionY == 1)
                {
                    e.SetAsFirstSibling();
                }
            }
        }

        /// <summary>
        /// Stores the formation array for later SetNewEnemies calls and links each enemy to its
        /// neighbours by index.
        /// </summary>
        protected void initNear(List<BattleEnemy> es,HotConfArray array)
        {
            CurConfArray = array;
            for (int i = 0; i < es.Count; i++)
            {
                es[i].initNear(i, es, array);
            }
        }

        public void tick()
        {
            // Enemies tick before heroes. Enemy entries are not null-checked here, while hero
            // slots are.
            BattleModel m = this;
            //敌人竟然先tick
            for (int i = 0; i < m.enemies.Count; i++)
            {
                m.enemies[i].tick();
            }
            for (int i = 0; i < m.heros.Count; i++)
            {
                BattleHeroData hero = m.heros[i];
                if (hero != null)
                {
                    hero.tick();
                }
            }

        }

        //获取战场上所有存在的随从
        private List<BattleMinionData> GetHeroMinions()
        {
            // Only minions of heroes with hp above 0 are collected, so minions of a dead owner
            // cannot be found through this buffer.
            _allHeroMinions.Clear();
            for (int i = 0; i < heros.Count; i++)
            {
                var hero = heros[i];
                if (hero != null && hero.getHp() > 0)
                {
                    var _alllMinionDataList = hero.GetMinionFullList();
                    _allHeroMinions.AddRange(_alllMinionDataList);
                }
            }
            return _allHeroMinions;
        }

        private List<BattleMinionData> GetEnemyMinions()
        {
            _allEnemyMinions.Clear();
            for (int i = 0; i < enemies.Count; i++)
            {
                var hero = enemies[i];
                if (hero != null && hero.getHp() > 0)
                {
                    var _alllMinionDataList = hero.GetMinionFullList();
                    _allEnemyMinions.AddRange(_alllMinionDataList);
                }
            }
            return _allEnemyMinions;
        }

        /// <summary>
        /// Takes the first hero off the given list on each call and recurses until the list is
        /// empty, no hero lives or no enemy lives, then ends the enemy round. A hero with full
        /// power that is not silenced, asleep or dizzy, has a valid skill and has a targetable hero
        /// alive gets its power cleared. The list is consumed, and num is passed through unchanged.
        /// </summary>
        private void HeroAttackNext(List<BattleHeroData> enemys,int num)
        {
            if (enemys == null || enemys.Count == 0)
            {
                afterEnemyAttack();
                return;
            }

            if(!IsHaveAliveHero())
            {
                afterEnemyAttack();
                return;
            }

            if(IsRoundOverQuickly())
            {
                afterEnemyAttack();
                return;
            }

            var hero = enemys[0];
            enemys.RemoveAt(0);
            
            bool aliveHuman = IsAliveHerosHumanForSelectTarget();
            if (hero.isFullPower()
                && !hero.silence
                && !hero.sleep
                && !hero.dizziness
                && hero.RealSkillId > 0
                && ConfSkill.Get(hero.RealSkillId) != null
                && aliveHuman)
            {
                //晕眩或沉默就不放技能了啊~强行开大！！！
                
                hero.clearPower();
                HeroAttackNext(enemys,num);
            }
            else
            {
                HeroAttackNext(enemys,num);
            }
        }

        /// <summary>
        /// Hands control to BattleManager.enemyRoundEnd.
        /// </summary>
        private void afterEnemyAttack()
        {
           HotSingleton<BattleManager>.Instance.enemyRoundEnd();
        }

        /// <summary>
        /// Counts enemies with hp above 0. Entries are dereferenced without a null check.
        /// </summary>
        public int GetAliveEnemyNum()
        {
            int aliveCount = 0;
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].getHp() > 0)
                {
                    aliveCount++;
                }
            }
            return aliveCount;
        }

        /// <summary>
        /// Builds a new list on each call, so callers may change it without touching the model.
        /// </summary>
        public List<BattleEnemy> getAliveEnemies()
        {
            List<BattleEnemy> _enemies = new List<BattleEnemy>();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleEnemy e = enemies[i];
                if (e.getHp() > 0)
                {
                    _enemies.Add(e);
                }
            }
            return _enemies;
        }

        public List<BattleHuman> getAliveEnemiesHuman()
        {
            List<BattleHuman> _enemies = new List<BattleHuman>();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleEnemy e = enemies[i];
                if (e.getHp() > 0)
                {
                    _enemies.Add(e);
                }
            }
            return _enemies;
        }

        /// <summary>
        /// True when no enemy has hp above 0, including when the list is empty. Unlike
        /// IsRoundOverQuickly it dereferences every entry.
        /// </summary>
        public bool IsRoundOver()
        {
            bool roundOver = true;
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].getHp() > 0)
                {
                    roundOver = false;
                    break;
                }
            }
            return roundOver;
        }

        /// <summary>
        /// Same answer as IsRoundOver, but null entries are skipped.
        /// </summary>
        public bool IsRoundOverQuickly()
        {
            bool roundOver = true;
            for (int i = 0; i < enemies.Count; i++)
            {
                var enemy = enemies[i];
                if (enemy != null && enemy.getHp() > 0)
                {
                    roundOver = false;
                    break;
                }
            }
            return roundOver;
        }

        /// <summary>
        /// Returns the model's own list, so changes by the caller change the battle state.
        /// </summary>
        public List<BattleEnemy> getAllEnemies()
        {
            return enemies;
        }

        /// <summary>
        /// Replaces the enemy list and rebuilds neighbour links with the array from the last
        /// initNear. An entry that is not a BattleEnemy makes the cast throw InvalidCastException.
        /// </summary>
        public void SetNewEnemies(List<BattleHuman> list)
        {
            enemies.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                enemies.Add((BattleEnemy)list[i]);
            }
            initNear(enemies, CurConfArray);
        }

        /// <summary>
        /// Rebuilds exactly five slots: entries past the fifth are dropped and missing ones become
        /// null. Empty slots are blanked on the scene, but filled slots are not re-bound to their
        /// UI here, unlike in InitHeroForReplay.
        /// </summary>
        public void SetNewHeros(List<BattleHuman> list)
        {
            heros.Clear();
            //鱼组合武将了 需要强行先补齐5个数据
            int len = list.Count;
            for (int i = 0; i < 5; i++)
            {
                if (i < len)
                {
                    heros.Add((BattleHeroData)list[i]);
                }
                else
                {
                    heros.Add(null);
                }
            }
            
            for (int i = 0; i < heros.Count; i++)
            {
                var data = heros[i];
                if (data == null)
                {
                    //no hero.
                    battleScene.heroList[i].setEmpty();
                }
                else
                {
                    data.initNear(i, heros);
                }
            }
        }

        /// <summary>
        /// Returns the live five-slot list, null entries included.
        /// </summary>
        public List<BattleHeroData> GetAllHerosData()
        {
            return heros;
        }

        public bool IsHaveAliveHero()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHeroData hero = heros[i];
                if (hero != null && hero.getHp() > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only alliance titan and world boss battles reset boss weak points. Every other battle
        /// type returns at once.
        /// </summary>
        public void ResetBossWeak()
        {
            if(battleType != BattleType.ALLIANCE_TITAN && battleType != BattleType.WORLDBOSS_BATTLE)
            {
                return;
            }
            
            for (int i = 0; i < enemies.Count; i++)
            {
                var enemy = enemies[i];
                if (enemy != null && !enemy.isDead() && enemy.getHp() > 0)
                {
                    enemy.WeakPointAttackEnd();
                }
            }
        }

        /// <summary>
        /// Unlike getAliveHerosHuman, this also excludes heroes that report isDead even while their
        /// hp is above 0.
        /// </summary>
        public List<BattleHeroData> getAliveHeros()
        {
            List<BattleHeroData> _heros = new List<BattleHeroData>();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHeroData hero = heros[i];
                if (hero != null && !hero.isDead() && hero.getHp() > 0)
                {
                    _heros.Add(hero);
                }
            }
            return _heros;
        }

        public List<BattleHuman> getAliveHerosHuman()
        {

            List<BattleHuman> _heros = new List<BattleHuman>();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHeroData hero = heros[i];
                if (hero != null && hero.getHp() > 0)
                {
                    _heros.Add(hero);
                }
            }
            return _heros;
        }

        /// <summary>
        /// True when at least one living hero is not in ghost state, which means an enemy skill has
        /// something to select.
        /// </summary>
        public bool IsAliveHerosHumanForSelectTarget()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHeroData hero = heros[i];
                if (hero != null && hero.getHp() > 0 && !hero.GetIsGhost_Skill_logic())
                {
                    return true;
                }
            }
            return false;
        }

        public List<BattleHuman> getAliveHerosHumanForSelectTarget()
        {
            List<BattleHuman> _heros = new List<BattleHuman>();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHeroData hero = heros[i];
                if (hero != null && hero.getHp() > 0 && !hero.GetIsGhost_Skill_logic())
                {
                    _heros.Add(hero);
                }
            }
            return _heros;
        }
        
        /// <summary>
        /// Living, non-ghost enemies. Entries are dereferenced without a null check.
        /// </summary>
        public List<BattleHuman> getAliveEnemiesHumanForSelectTarget()
        {
            List<BattleHuman> _enemies = new List<BattleHuman>();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleEnemy e = enemies[i];
                if (e.getHp() > 0 && !e.GetIsGhost_Skill_logic())
                {
                    _enemies.Add(e);
                }
            }
            return _enemies;
        }

        /// <summary>
        /// Living units on t's side, t itself included when alive.
        /// </summary>
        public List<BattleHuman> getAliveFriend(BattleHuman t)
        {
            List<BattleHuman> _h = new List<BattleHuman>();
            if (!t.IsEnemy)
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    var hero = heros[i];
                    if (hero != null && hero.getHp() > 0)
                    {
                        _h.Add(hero);
                    }
                }
            }
            else
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    var hero = enemies[i];
                    if (hero != null && hero.getHp() > 0)
                    {
                        _h.Add(hero);
                    }
                }
            }
            return _h;
        }

        public void resultEnd()
        {
            waitingResult = false;
        }

        public bool isWaitingResult()
        {
            return waitingResult;
        }

        /// <summary>
        /// Level types take their ids from the world map level info and report each id only when it
        /// is above 0. The quest-style types read ConfActiveInfo and pass both ids on for their
        /// type.
        /// </summary>
        private void KillWaveCollection(int wave)
        {
            //这里是统计每次击杀第几波的信息 第一波0~1 杀掉第0波
            //作战数据收集(第一次击杀第几波)
            if (wave <= 0)
            {
                return;
            }
            //剧情关卡采集击杀波次信息
            if (battleType != BattleType.QUEST_ACTIVITY_LEVEL &&
                battleType != BattleType.QUEST_MONTH_RACE &&
                battleType != BattleType.NEWBIE_BATTLE &&
                battleType != BattleType.NEW_PVE_BATTLE &&
                battleType != BattleType.FAMILY_QUEST)
            {
                LevelInfo levelInfo = Singleton<WorldMapModel>.Instance.GetLevelInfo(levelId);
                if (levelInfo != null)
                {
                    var firstKillWave = levelInfo.ConfLevelInfo.firstKillWaveData;
                    if (firstKillWave > 0)
                        Singleton<DataCollectionManager>.Instance.FirstKillWaveCollection(firstKillWave, wave);

                    var killWaveData = levelInfo.ConfLevelInfo.killWaveData;
                    if (killWaveData > 0)
                        Singleton<DataCollectionManager>.Instance.KillWaveCollection(killWaveData, wave, levelId);
                }
            }
            else
            {
                var ConfLevelInfo = ConfActiveInfo.Get(levelId);
                int firstKillWave = 0, killWaveData = 0;
                if (ConfLevelInfo != null)
                {
                    firstKillWave = ConfLevelInfo.firstKillWaveData;
                    killWaveData = ConfLevelInfo.killWaveData;

                    if (battleType == BattleType.QUEST_ACTIVITY_LEVEL)
                    {
                        Singleton<DataCollectionManager>.Instance.FirstQuestFirstKillWave(firstKillWave, wave, levelId);
                        Singleton<DataCollectionManager>.Instance.QuestKillWaveCollection(killWaveData, wave, levelId);
                    }
                    else if (battleType == BattleType.QUEST_MONTH_RACE)
                    {
                        Singleton<DataCollectionManager>.Instance.EQuestFirstKillWaveCollection(firstKillWave, levelId, wave);
                        Singleton<DataCollectionManager>.Instance.EQuestKillWaveCollection(killWaveData, levelId, wave);
                    }
                    else if (battleType == BattleType.FAMILY_QUEST)
                    {
                        Singleton<DataCollectionManager>.Instance.EQuestFirstKillWaveCollection(firstKillWave, levelId, wave);
                        Singleton<DataCollectionManager>.Instance.EQuestKillWaveCollection(killWaveData, levelId, wave);
                    }
                    else if (battleType == BattleType.NEWBIE_BATTLE)
                    {
                        Singleton<DataCollectionManager>.Instance.EQuestFirstKillWaveCollection(firstKillWave, levelId, wave);
                        Singleton<DataCollectionManager>.Instance.EQuestKillWaveCollection(killWaveData, levelId, wave);
                    }
                    else if (battleType == BattleType.NEW_PVE_BATTLE)
                    {
                        Singleton<DataCollectionManager>.Instance.EQuestFirstKillWaveCollection(firstKillWave, levelId, wave);
                        Singleton<DataCollectionManager>.Instance.EQuestKillWaveCollection(killWaveData, levelId, wave);
                    }
                }
            }
        }

        /// <summary>
        /// Reports the wave just finished, but not during replays, before incrementing the counter.
        /// The boss banner shows when there is no level data, or on the last wave when
        /// levelData.enemyListEnd has entries. For example, with a total of 3 and a non-empty end
        /// list, waves 1 and 2 show "n/3" and wave 3 shows the boss text.
        /// </summary>
        public void nextWave()
        {
            KillWaveCollection(this.waveAmount);

            if (!ScreenBattle.IsReplay)
            {
                HotSingleton<BattleServerModel>.Instance.UpdateBattleWaveEnd(waveAmount);
                HotSingleton<BattleServerModel>.Instance.SetWaveStartTime();
            }
                
            waveAmount++;
            HotLog.Info("刷新怪物，开始新波次"+waveAmount);
            if (levelData == null || (waveAmount == waveAmountTotal && levelData.enemyListEnd.Length > 0))
            {
                battleScene.UpdateRound(LanguageManager.Instance.GetLanguageText("battle_wave_boss_txt"),true,
                    delegate (){});
            }
            else
            {
                battleScene.UpdateRound(LanguageManager.Instance.GetLanguageText("battle_wave_num_txt",waveAmount,waveAmountTotal),
                    false,delegate(){});
            }

            battleScene.UpdateMonthRaceRound(waveAmount);
        }

        /// <summary>
        /// Called when an enemy refresh has finished. During the initial wave it starts
        /// BeginRoundAnim with the init event's parameter. It then reopens input, sends
        /// NPC_REFRESH_FINISH with the wave number, and sends the operate-turn notification through
        /// UnityUtil.SetFrameOut(2, …) rather than immediately.
        /// </summary>
        public void enemyRefreshFinish(object obj)
        {
            HotLog.Info("刷怪结束, 可以才是操作~~~！！！");
            var initEvt = Match3Manager.InitEvent;
            if (initEvt != null && initEvt.beginRoundAnimParam != null && initEvt.beginRoundAnimParam.IsInitWave)
            {
                var param = initEvt.beginRoundAnimParam;
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(HotSingleton<BattleManager>.Instance.battleInfo.BeginRoundAnim(param));
            }
            waitingResult = true;
            NotificationManager.Instance.Notify("ApplicationCMD_NPC_REFRESH_FINISH",waveAmount);
            HotLog.Info("通知玩家可以操作");
            UnityUtil.SetFrameOut(2,delegate {
                NotificationManager.Instance.Notify("ApplicationCMD_PLAYER_OPERATE_TURN");
            });
            UpdateEnemyWeakPointWithLogic();
        }

        /// <summary>
        /// Applies the first weak-point position from the init event to every enemy.
        /// </summary>
        private void UpdateEnemyWeakPointWithLogic()
        {
            var initEvt = Match3Manager.InitEvent;
            // Returns early when InitEvent, any parameter on the way, or the weak point parameter
            // itself is null.
            if (initEvt?.beginRoundAnimParam?.refreshEnemyAnimParam?.updateEnemyWeakPointAnimparam == null)
                return;
            var pos = initEvt.beginRoundAnimParam.refreshEnemyAnimParam.updateEnemyWeakPointAnimparam.weakPointPos[0];
            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].SyncWeakPointWithLogic(pos);
            }
        }

        /// <summary>
        /// Lets each enemy recompute its own weak point locally, without logic-layer data.
        /// </summary>
        private void UpdateEnemyWeakPoint()
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].UpdateWeakPoint();
            }
        }

        /// <summary>
        /// Highlights every living enemy as an item target. It returns true when at least one enemy
        /// is alive.
        /// </summary>
        public bool itemChooseEnenmy()
        {
            bool happen = false;
            List<BattleEnemy> aliveEnemy = getAliveEnemies();
            for (int i = 0; i < aliveEnemy.Count; i++)
            {
                aliveEnemy[i].itemChoose();
                happen = true;
            }
            return happen;
        }

        /// <summary>
        /// Picks the heroes an item can target from its skill's friend impacts, with later impacts
        /// overriding earlier ones. For example, RECOVER then POWER ends with checkIndex 2. REVIVE
        /// keeps onlyDead set, so only dead heroes qualify. Otherwise mode 1 requires missing hp,
        /// mode 2 requires power below its maximum, and mode 0 accepts any living hero. The item
        /// and its skill must exist, since both are dereferenced.
        /// </summary>
        public List<BattleHuman> GetItemChooseHeros(int itemSn)
        {
            ConfItem item = ConfItem.Get(itemSn);
            ConfSkill attackSkill = ConfSkill.Get(item.skill);
            int checkIndex = 0;
            bool onlyDead = false;
            for (int i = 0; i < attackSkill.impactFriend.Length; i++)
            {
                ConfImpact confImpact = ConfImpact.Get(attackSkill.impactFriend[i]);
                if (confImpact != null)
                {
                    if (confImpact.type == (int)ImpactType.REVIVE)
                    {
                        onlyDead = true;
                    }
                    else if (confImpact.type == (int)ImpactType.RECOVER || confImpact.type == (int)ImpactType.LAST_RECOVER)
                    {
                        checkIndex = 1;
                    }
                    else if (confImpact.type == (int)ImpactType.POWER || confImpact.type == (int)ImpactType.LAST_POWER)
                    {
                        checkIndex = 2;
                    }
                    else if (confImpact.type == (int)ImpactType.CLEAR_DEBUFF)
                    {
                        checkIndex = 0;
                    }
                }
            }

            List<BattleHuman> listResult = new List<BattleHuman>();
            var heros = GetAllHerosData();
            for (int i = 0; i < heros.Count; i++)
            {

                BattleHeroData heroData = heros[i];
                if (heroData != null)
                {
                    if (heroData.isDead() || heroData.getHp() <= 0)
                    {
                        if (onlyDead)
                        {
                            heroData.itemChoose();
                            listResult.Add(heroData);
                        }
                    }
                    else
                    {
                        if (!onlyDead)
                        {
                            if (checkIndex == 1)
                            {
                                //检查
                                if (heroData.getMaxHp() != heroData.getHp())
                                {
                                    heroData.itemChoose();
                                    listResult.Add(heroData);
                                }
                            }
                            else if (checkIndex == 2)
                            {
                                //大招
                                if (!heroData.IsFullPowerMax())
                                {
                                    heroData.itemChoose();
                                    listResult.Add(heroData);
                                }
                            }
                            else
                            {
                                heroData.itemChoose();
                                listResult.Add(heroData);
                            }
                        }
                    }
                }
            }

            return listResult;
        }

        /// <summary>
        /// Same filter as GetItemChooseHeros, but the revive flag and the mode come from the caller
        /// and only a bool is returned.
        /// </summary>
        public bool itemChooseHero(bool onlyDead, int useItemType = 0)
        {
            bool happen = false;
            //死的话只能使用复活,活的话除了复活还不能用
            var heros = GetAllHerosData();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHeroData heroData = heros[i];
                if (heroData != null)
                {
                    if (heroData.isDead() || heroData.getHp() <= 0)
                    {
                        if (onlyDead)
                        {
                            heroData.itemChoose();
                            happen = true;
                        }
                    }
                    else
                    {
                        if (!onlyDead)
                        {
                            
                            if (useItemType == 1)
                            {
                                //检查
                                if (heroData.getMaxHp() != heroData.getHp())
                                {
                                    heroData.itemChoose();
                                    happen = true;
                                }
                            }
                            else if (useItemType == 2)
                            {
                                //大招
                                if (!heroData.IsFullPowerMax())
                                {
                                    heroData.itemChoose();
                                    happen = true;
                                }
                            }
                            else
                            {
                                heroData.itemChoose();
                                happen = true;
                            }
                        }
                    }
                }
            }
            return happen;
        }

        /// <summary>
        /// Removes the click handler from the view root, clears the highlight from living enemies
        /// and from every non-null hero slot, and drops the item target and choice. Dead enemies
        /// are not cleared.
        /// </summary>
        public void itemChooseClear()
        {
            BattleModel m = this;
            UIEventListener.Get(battleScene.ViewRoot).onClick = null;
            List<BattleEnemy> aliveEnemy = m.getAliveEnemies();
            for (int i = 0; i < aliveEnemy.Count; i++)
            {
                aliveEnemy[i].clearItemChoose();
            }
			
            var heros = m.GetAllHerosData();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHeroData heroData = heros[i];
                if (heroData != null)
                {
                    heroData.clearItemChoose();
                }
            }
            itemTarget = null;
            itemChoose = null;
        }

        /// <summary>
        /// Goes through BattleManager's battleInfo rather than this instance to clear item choice,
        /// then asks the stage to close its item view.
        /// </summary>
        public void clearTap()
        {
            HotSingleton<BattleManager>.Instance.battleInfo.itemChooseClear();
            NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_STAGE_VISIBLE", dataResult);
        }

        /// <summary>
        /// Reads heroGroup's position at call time, unlike the heroSkillPoint field cached at init.
        /// </summary>
        public Vector3 getHeroSkillPoint()
        {
            return heroGroup.transform.position;
        }

        /// <summary>
        /// Restores every non-null hero slot to max hp, living heroes included, with the revive
        /// effect and animation. ReviveNum rises by one per call, not per hero.
        /// </summary>
        public void ReviveAllHero()
        {
            ReviveNum++;
            for (int i = 0; i < heros.Count; i++)
            {
                if (heros[i] != null)
                {
                    MatchEffectManager.ShowReviveHeroEffect(heros[i].getSkillEndPoint());
                    heros[i].revive(heros[i].getMaxHp());
                    heros[i].reviveMovie((int)heros[i].getMaxHp());
                }
            }
        }

        /// <summary>
        /// Unlike IsRoundOver, an empty or null list gives false here, so a wave with no enemies
        /// loaded does not count as cleared.
        /// </summary>
        public bool IsAllEnemyDead()
        {
            if(enemies == null || enemies.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < enemies.Count; i++)
            {
                var enemy = enemies[i];
                if(enemy != null && enemy.getHp() > 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stores the S2 skill ids and power and starts power at its maximum. Start skills fire
        /// immediately unless isUseSkillQuickly is false.
        /// </summary>
        public void InitS2Skill(int startSkillId, int roundSkillId, int manaMax, int manaCast,int startSkillid2 = 0,int startSkillid3 =0,bool isUseSkillQuickly = true)
        {
            _startSkillId = startSkillId;
            _startSkillId2 = startSkillid2;
            _startSkillId3 = startSkillid3;
            _roundSkillId = roundSkillId;
            _s2MaxPower = manaMax;
            _s2PowerCast = manaCast;
            _s2CurPower = _s2MaxPower;
            if (isUseSkillQuickly)
            {
                UseS2StartSkill();
            }
        }

        /// <summary>
        /// Fires each start skill whose id is above 0, in order, at level 1 with no target. The
        /// side argument, which UseFamilySkill fills with target.IsEnemy, is true here.
        /// </summary>
        public void UseS2StartSkill()
        {
            if (_startSkillId > 0)
            {
                var skill = new AllianceBattleSkill(this, ConfSkill.Get(_startSkillId), null, null, true, 1, 0);
                skill.doEffect(null);
            }
            if(_startSkillId2 > 0)
            {
                var skill = new AllianceBattleSkill(this, ConfSkill.Get(_startSkillId2), null, null, true ,1, 0);
                skill.doEffect(null);
            }

            if (_startSkillId3 > 0)
            {
                var skill = new AllianceBattleSkill(this, ConfSkill.Get(_startSkillId3), null, null, true, 1, 0);
                skill.doEffect(null);
            }
        }

        /// <summary>
        /// Spends one charge per round and fires the round skill when power reaches 1. For example,
        /// with a maximum of 3, power goes 3 → 2 → 1 (skill fires) → 0, and after that nothing
        /// happens until ResetS2RoundSkill.
        /// </summary>
        void UseS2RoundSkill()
        {
            if (_roundSkillId <= 0)
                return;

            if (_s2CurPower > 0)
            {
                _s2CurPower--;
                HotLog.Info($"s2战斗场景技能能量降低 cur:{_s2CurPower},add:{_s2MaxPower}");
                if(battleScene != null)
                        battleScene.UpdateS2Slider(_s2CurPower, _s2MaxPower);
                if (_s2CurPower == 1)
                {
                    var skill = new AllianceBattleSkill(this, ConfSkill.Get(_roundSkillId), null, null, true ,1, 0);
                    skill.doEffect(null);
                }
            }
        }

        /// <summary>
        /// Refills S2 power for a new wave and resets its slider when a scene is bound.
        /// </summary>
        public void ResetS2RoundSkill()
        {
            _s2CurPower = _s2MaxPower;
            if (battleScene != null)
                battleScene.ResetS2Slider();
        }

        public void ClearEnemyMap()
        {
            enemyMap.clearMap();
        }

        public void AddEnemyToMap(BattleEnemy e)
        {
            enemyMap.AddGridData(e);
        }

        public void RefreshEnemyPos(BattleEnemy e)
        {
            enemyMap.UpdateEnemyPos(e);
        }

        /// <summary>
        /// Non-null hero slots as a new list, with dead heroes included.
        /// </summary>
        public List<BattleHuman> GetAllHerosData_Unnull()
        {
            List<BattleHuman> humens = new List<BattleHuman>();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHeroData heroData = heros[i];
                if (heroData != null)
                {
                    humens.Add(heroData);
                }
            }
            return humens;
        }
        
        /// <summary>
        /// Row-major index into matchMap: row y starts at y × XLEN and x is the offset within that
        /// row.
        /// </summary>
        private int GetMatchMapIndex(int x, int y)
        {
            return y * BattleGridsModel.XLEN + x;
        }

        #region BattleLog
        /// <summary>
        /// Static switch shared by all instances. When it is false, both LogInfo overloads return
        /// without logging.
        /// </summary>
        public static bool ShowBattleLog = false;
        public static void LogInfo(string msg)
        {
            if (!ShowBattleLog)
                return;
            LogUtil.LogInfo(string.Format("[battlelogic][render]<color=#00ffFF>{0}</color>", msg));
        }
        /// <summary>
        /// With a non-null param this overload writes nothing. It logs only the null case.
        /// </summary>
        public static void LogInfo(object param)
        {
            if (!ShowBattleLog)
                return;
            if (param == null)
            {
                LogUtil.LogInfo("param is null");
                return;
            }
        }
        #endregion




        //用于战斗回放，因为逻辑层和表现层分离的关系，回放需要进行一层映射
        //这个计算是根据位置计算
        public SkillPoint GetSkillPoint(BattleUnitSnapshot snapshot)
        {
            // Replay lookup by board position. It returns the first hero or enemy whose position
            // matches the snapshot's type and position. Enemy entries are not null-checked.
            if (snapshot == null)
                return null;
            //hero
            if (snapshot.type == BattleUnitSnapshot.Type.Hero)
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    var hero = heros[i];
                    if (hero != null && hero.GetPosition == snapshot.position)
                    {
                        return hero;
                    }
                }
            }
            if (snapshot.type == BattleUnitSnapshot.Type.Enemy)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    var enemy = enemies[i];
                    if (enemy.GetPosition == snapshot.position)
                    {
                        return enemy;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on position alone and ignores the snapshot type. snapshot must be non-null.
        /// </summary>
        public BattleHeroData GetHero(BattleUnitSnapshot snapshot)
        {
            for (int i = 0; i < heros.Count; i++)
            {
                var hero = heros[i];
                if (hero != null && hero.GetPosition == snapshot.position)
                {
                    return hero;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search by position that logs the position of every enemy it passes. Callers add 1
        /// to the logic-layer index before calling.
        /// </summary>
        public BattleEnemy GetEnemy(int pos)
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                var enemy = enemies[i];
                HotLog.Info("还活着的怪物位置:{0}", enemy.GetPosition);
                if (enemy.GetPosition == pos)
                {
                    return enemy;
                }
            }
            return null;
        }

        /// <summary>
        /// type 0 searches heroes, type 1 searches enemies, and any other value returns null.
        /// </summary>
        public BattleHuman GetBattleHuman(int type, int position)
        {
            if (type == 0)
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    var hero = heros[i];
                    if (hero != null && hero.GetPosition == position)
                    {
                        return hero;
                    }
                }
            }
            if (type == 1)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    var enemy = enemies[i];
                    if (enemy != null && enemy.GetPosition == position)
                    {
                        return enemy;
                    }
                }
            }
            return null;
        }

        //要获取随从就必须要保证移动是同步的
        public BattleMinionData GetMinion(BattleMinionSnapshot snapshot)
        {
            if(snapshot != null)
                return GetMinion(snapshot.id);
            return null;
        }

        //要获取随从就必须要保证移动是同步的
        public BattleMinionData GetMinion(int id)
        {
            // Builds a fresh list from both sides' buffers so that the second fill cannot
            // overwrite the first, then returns the first minion with that unit id. Minions of
            // dead owners are never found.
            List<BattleMinionData> _alllMinionDataList = new List<BattleMinionData>();
            _alllMinionDataList.AddRange(GetHeroMinions());
            _alllMinionDataList.AddRange(GetEnemyMinions());

            for (int i = 0; i < _alllMinionDataList.Count; i++)
            {
                var minion = _alllMinionDataList[i];
                if (minion.unitId == id)
                {
                    return minion;
                }
            }
            return null;
        }

        //要获取随从就必须要保证移动是同步的
        public BattleObserverData GetObserver(BattleObserverSnapshot snapshot)
        {
            if (snapshot != null)
                return GetObserver(snapshot.id);
            return null;
        }

        //要获取随从就必须要保证移动是同步的
        public BattleObserverData GetObserver(int id)
        {
            // Searches only in world boss battles, reading the first enemy's observer list, so
            // enemies must be non-empty then. An observer whose UI fails the ObserverObj test is
            // removed from that list and reported as null.
            if (battleType != BattleType.WORLDBOSS_BATTLE)
                return null;
            var _alllMinionDataList = enemies[0].ObserverDataList;
            for (int i = 0; i < _alllMinionDataList.Count; i++)
            {
                var observer = _alllMinionDataList[i];
                if (observer.id == id)
                {
                    if(observer != null && !(observer.GetUI() as ObserverObj))
                    {
                        _alllMinionDataList.RemoveAt(i);
                        return null;
                    }
                    return observer;
                }
            }
            return null;
        }
        //通过列表查询
        public BattleHuman GetBattleHuman(BattleUnitSnapshot snapshot)
        {
            // Looks units up by unit id within the snapshot's type, and sends minions to
            // GetMinion.
            if (snapshot == null)
            {
                return null;
            }
            if (snapshot.type == BattleUnitSnapshot.Type.Minion)
            {
                return GetMinion(snapshot.id);
            }
            if (snapshot.type == BattleUnitSnapshot.Type.Hero)
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    var hero = heros[i];
                    if (hero != null && hero.unitId == snapshot.id)
                    {
                        return hero;
                    }
                }
            }
            if (snapshot.type == BattleUnitSnapshot.Type.Enemy)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    var enemy = enemies[i];
                    if (enemy != null && enemy.unitId == snapshot.id)
                    {
                        return enemy;
                    }
                }
            }
            return null;
        }

        //通过列表查询
        public BattleHuman GetBattleHuman(BattleUnitPos snapshot)
        {
            // Same lookup as the snapshot overload, driven by a BattleUnitPos. Its type is
            // compared against BattleUnitSnapshot.Type values.
            if (snapshot == null)
            {
                return null;
            }
            if (snapshot.type == BattleUnitSnapshot.Type.Minion)
            {
                return GetMinion(snapshot.id);
            }
            if (snapshot.type == BattleUnitSnapshot.Type.Hero)
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    var hero = heros[i];
                    if (hero != null && hero.unitId == snapshot.id)
                    {
                        return hero;
                    }
                }
            }
            if (snapshot.type == BattleUnitSnapshot.Type.Enemy)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    var enemy = enemies[i];
                    if (enemy != null && enemy.unitId == snapshot.id)
                    {
                        return enemy;
                    }
                }
            }
            return null;
        }

        private BattleHuman GetActionTarget(VanishGridFightData.ActionData actionData)
        {
            return GetBattleHuman(actionData.target);
        }

        /// <summary>
        /// Records deadComboNum on the first combo that finds no enemy alive. It computes the
        /// run-to point once, 1.2 above the stage centre, with the vanish height 1 higher, and then
        /// starts the attack coroutine.
        /// </summary>
        public void CommonActtackAnim(List<MatchFightData> checkSaveArr, bool isEnd, int comboNum, Dictionary<int, MoveTeam> moveDic, Dictionary<int, MoveTeam> removePreDic, BMMatch3ResultAnimParam param)
        {
            LogInfo(param);
            //模拟跑过去的目标
            if (IsRoundOverQuickly() && deadComboNum == 0)
            {
                deadComboNum = comboNum;
            }

            if (endPoint.Equals(Vector2.zero))
            {
                endPoint = new Vector2(enemyStage.transform.position.x, enemyStage.transform.position.y + 1.2f); //（0,0）是原点
                dispearY = endPoint.y + 1f;
            }

            battleScene.StartCoroutine(CommonAttackImpAnim(checkSaveArr, param, removePreDic));
        }

        /// <summary>
        /// Takes parameters from the shared queue until a CommonAttackAnimParam appears; anything
        /// before it is discarded. The loop does not yield, so it relies on that parameter already
        /// being queued.
        /// </summary>
        public IEnumerator CommonAttackImpAnim(List<MatchFightData> checkSaveArr, BMMatch3ResultAnimParam param, Dictionary<int, MoveTeam> removePreDic)
        {
            LogInfo("commonAttack start");
            BaseAnimParam tempParam = null;
            CommonAttackAnimParam commonAttackParam = null;
            while(commonAttackParam == null)
            {
                param.paramQueue.TryDequeue(out tempParam);
                commonAttackParam = tempParam as CommonAttackAnimParam;
            }
            var finnalPowerMapList = commonAttackParam.finnalHeroPowerMap;
            var gridFightDatas = commonAttackParam.fightDatas;
            // Copies each saved match into its board cell, one frame per cell, so the lookups
            // below find this attack's grids.
            for (int i = 0; i < checkSaveArr.Count; i++)
            {
                MatchFightData m = checkSaveArr[i];
                matchMap[GetMatchMapIndex(m.gridPos.x, m.gridPos.y)] = m;
                yield return null;
            }

            // The context waits for one callback per fight datum. When all have arrived, the
            // kill-check and after-attack steps run.
            var context = new CallBackContext();
            var arrLen = gridFightDatas.Count;
            context.waitAmount = arrLen;
            context.callBack = delegate (object[] data)
            {
                LogInfo("commonAttack end");
                OnAllGridSoliderAttackComplete(param);
            };

            // Each fight datum is matched to its board cell by x and y, and the soldier animations
            // run in parallel.
            for (int i = 0; i < arrLen; i++)
            {
                var fightData = gridFightDatas[i];
                var g = matchMap[GetMatchMapIndex(fightData.x, fightData.y)];
                battleScene.StartCoroutine(gridAttackImp(finnalPowerMapList, g, fightData, context, removePreDic));
            }

        }

        private void OnAllGridSoliderAttackComplete(BMMatch3ResultAnimParam param)
        {
            battleScene.StartCoroutine(OnAllGridSoliderAttackCompleteImp(param));
        }

        /// <summary>
        /// Runs the kill check and then the after-attack step, each waiting for its own parameter
        /// type in the queue and each awaited before the next.
        /// </summary>
        private IEnumerator OnAllGridSoliderAttackCompleteImp(BMMatch3ResultAnimParam param)
        {
            BaseAnimParam tempParam = null;
            CheckHumanKillAnimParam checkHumanKillParam = null;
            while (checkHumanKillParam == null)
            {
                param.paramQueue.TryDequeue(out tempParam);
                checkHumanKillParam = tempParam as CheckHumanKillAnimParam;
            }
            yield return CheckHumanKillAnim(checkHumanKillParam);

            AfterCommonAttackParam afterCommonAttackParam = null;
            while (afterCommonAttackParam == null)
            {
                param.paramQueue.TryDequeue(out tempParam);
                afterCommonAttackParam = tempParam as AfterCommonAttackParam;
            }
            yield return AfterCommonAttack(afterCommonAttackParam);
        }

        public IEnumerator ShowSoliderMoveAnim(VanishGridFightData fightData, CommonAttackItem m, MatchFightData g, Dictionary<int, MoveTeam> removePreDic, Action OnArrivedCallBack)
        {
            // Re-parents the pooled item under the attack group, resets its scale and places it on
            // the grid cell. The cell's special sound moves to the attacker and is zeroed on the
            // cell, so it plays once.
            m.transform.SetParent(battleScene.commonAttItemGroup);
            m.rectTransform.localScale = new Vector3(1f, 1f, 1f);
            m.transform.position = new Vector2(g.pos.x, g.pos.y);
            MatchItem item = HotSingleton<SysModel>.Instance.getItem(g.gridPos.x, g.gridPos.y);
            m.SpecialSoundId = item.SpecilSoundId;
            item.SpecilSoundId = 0;

            // Kills and pauses any tween left on the pooled transform before the show animation,
            // so a reused item does not keep an old move.
            DOTween.Kill(m.transform);
            DOTween.Pause(m.transform);
            m.ShowAnim();

            //preload 是0.33
            yield return new WaitForSeconds(0.12f);
            float targetY = 0f;
            if (fightData.notarget)
            {
                targetY = dispearY;
            }
            else
            {
                // The logic index is shifted by 1 to the render position that GetEnemy compares.
                var enmyTarget = fightData.enemys[0] + 1;
                var enemy = GetEnemy(enmyTarget);
                // A missing enemy is logged and the soldier moves to the no-target height.
                if (enemy == null)
                {
                    HotLog.Error("怪物找不到??{0}", fightData.enemys[0] + 1);
                }
                targetY = enemy != null ? enemy.getAttackY() : dispearY;
            }

            m.PlayMove(OnArrivedCallBack, targetY, !fightData.notarget);
            // Draws a trail only when this soldier comes from the exact row stored for its column,
            // and removes that entry so later soldiers from the same column do not draw it again.
            if (arrDic.ContainsKey(g.gridPos.x))
            {
                if (arrDic[g.gridPos.x].Equals(g.gridPos.y))
                {
                    arrDic.Remove(g.gridPos.x);
                    int addHeight = 1;
                    MoveTeam moveTeam;
                    if (removePreDic.TryGetValue(g.gridPos.x, out moveTeam))
                    {
                        // Trail height spans from this row to the top of the removed run. For
                        // example, maxY 5 and row 2 give 3; with no run recorded it stays 1.
                        addHeight = moveTeam.maxY - g.gridPos.y;
                    }
                    MatchEffectManager.showNewTuowei(m, g.type, addHeight, targetY);
                }
            }
        }

        /// <summary>
        /// Chooses the soldier icon by gem type: 2 green, 3 blue, 4 purple, 5 gold, anything else
        /// red. The first hero whose relation equals the type overrides it with that hero's troop
        /// card.
        /// </summary>
        private string GetArmyRes(MatchFightData g)
        {
            string armyRes = "icon_army_red";
            if (g.type == 2)
            {
                armyRes = "icon_army_green";
            }
            else if (g.type == 3)
            {
                armyRes = "icon_army_blue";
            }
            else if (g.type == 4)
            {
                armyRes = "icon_army_purple";
            }
            else if (g.type == 5)
            {
                armyRes = "icon_army_gold";
            }

            var heros = GetAllHerosData();
            for (int j = 0; j < heros.Count; j++)
            {
                var hero = heros[j];
                if (hero != null && hero.getRelation() == g.type)
                {
                    armyRes = hero.GetTroopCard();
                    break;
                }
            }
            return armyRes;
        }

        /// <summary>
        /// Takes a pooled attack item for the icon and runs its move. On arrival the item goes back
        /// to the pool and the hit effects are scheduled.
        /// </summary>
        public IEnumerator gridAttackImp(BattleUnitSnapshot[] finnalHeroPowerMap, MatchFightData g, VanishGridFightData fightData, CallBackContext context, Dictionary<int, MoveTeam> removePreDic)
        {
            string armyRes = GetArmyRes(g);
            CommonAttackItem m = BattlePreLoadRes.getFreeAttackItem(armyRes);
            yield return ShowSoliderMoveAnim(fightData, m, g, removePreDic, () => OnSoliderMoveAnimComplete(finnalHeroPowerMap, g, fightData, context, removePreDic, m));
        }

        private void OnSoliderMoveAnimComplete(BattleUnitSnapshot[] finnalHeroPowerMap, MatchFightData g, VanishGridFightData fightData, CallBackContext context, Dictionary<int, MoveTeam> removePreDic, CommonAttackItem m)
        {
            // The position is read before the item returns to the pool, because the power-point
            // animation below starts from it.
            Vector3 pos = m.transform.position;
            BattlePreLoadRes.unSpawnAttackItem(m);
            // Five tasks are queued on BattleTask in this order: enemy hit actions, hero power
            // sync, simultaneous actions, power points, and finally the context callback that
            // counts this soldier as done.
            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                if (!fightData.notarget)
                {
                    for (int i = 0; i < fightData.enemys.Count; i++)
                    {
                        var e = GetEnemy(fightData.enemys[i] + 1);
                        var actions = fightData.actions[i];
                        for (int j = 0; j < actions.Count; j++)
                        {
                            var action = actions[j];
                            battleScene.StartCoroutine(action.ExecuteAnim());
                        }
                        // Plays a zero-amount power animation on each hit enemy. The GetEnemy
                        // result is dereferenced, so every index must resolve.
                        e.addPowerMovie(0);
                    }
                }
            });

            //更新物体
            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                var heros = GetAllHerosData();
                for (int j = 0; j < heros.Count; j++)
                {
                    var hero = heros[j];
                    if (hero != null && hero.getRelation() == g.type)
                    {
                        // The final power map is indexed by hero slot, so it must follow the same
                        // order as the five-slot list.
                        var updataHero = finnalHeroPowerMap[j];
                        if (updataHero != null)
                        {
                            hero.SyncWithLogic(updataHero);
                        }
                    }
                }
            });

            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                var actions = fightData.sameTimeActions;
                for (int j = 0; j < actions.Count; j++)
                {
                    var action = actions[j];
                    battleScene.StartCoroutine(action.ExecuteAnim());
                }
            });

            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                battleScene.StartCoroutine(ShowGeneratePowerPointAnim(fightData, pos, g));
            });

            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                context.doCallBack();
            });
        }

        /// <summary>
        /// For each living hero whose relation equals the gem type, a power point flies from the
        /// soldier's stop down by 1 and adds its amount on arrival. Buff layers and two frames
        /// separate the heroes. Sound 24 plays once per living hero when there was no target. The
        /// coroutine ends only after every point has arrived.
        /// </summary>
        private IEnumerator ShowGeneratePowerPointAnim(VanishGridFightData fightData, Vector3 pos,MatchFightData g)
        {
            bool hasTarget = !fightData.notarget;
            var heroCount = heros.Count;
            int couter = 0;
            for (int j = 0; j < heros.Count; j++)
            {
                var hero = heros[j];
                if (hero != null && !hero.isDead() && hero.getHp() > 0)
                {
                    if (!hasTarget)
                        SoundManager.Instance.PlaySound(24);

                    if (hero.getRelation() == g.type)
                    {
                        var heroPosAnimParam = fightData.generatePowerData.heroSnapShotMap[j];
                        var amount = fightData.generatePowerData.amountMap[j];
                        couter++;
                        MatchEffectManager.showPowerPoint(
                            new Vector3(pos.x, pos.y, pos.z),
                            new Vector3(pos.x, pos.y - 1, pos.z), g.type, () =>
                        {
                            // hero and amount are declared inside the loop, so each callback adds
                            // its own hero's amount.
                            if (hero == null)
                                return;
                            hero.addPowerMovie(amount);
                            couter--;
                        }, hero.ParticalPos);

                        var buffParam = fightData.generatePowerData.cellAddBuffLayerMap[j];
                        if (buffParam != null)
                        {
                            yield return buffParam.ExecuteAnim();
                        }
                        yield return null;
                        yield return null;
                    }
                }
            }

            if (hasTarget)
                EnemyRoundTime = 0.6f;
            else
                EnemyRoundTime = 0.3f;
            while (couter > 0)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Starts each death animation for enemies and heroes in parallel and returns without
        /// waiting for them.
        /// </summary>
        public IEnumerator CheckHumanKillAnim(CheckHumanKillAnimParam param)
        {
            LogInfo("CheckHumanKillAnim");
            if (param == null)
                yield break;
            if (param.deadEnemys != null)
            {
                for (int i = 0; i < param.deadEnemys.Count; i++)
                {
                    var dead = param.deadEnemys[i];
                    if (dead != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(dead.ExecuteAnim());
                    }
                }
            }
            if (param.deadHeros != null)
            {
                for (int i = 0; i < param.deadHeros.Count; i++)
                {
                    var dead = param.deadHeros[i];
                    if (dead != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(dead.ExecuteAnim());
                    }
                }
            }
        }

        /// <summary>
        /// Plays the weak-point reaction on the enemy at the reported position, and starts the
        /// Impact102 icons through EventHelper so they do not wait for settlement. Only the final
        /// attack of the combo, where isEnd is set, moves on to hero minion attacks.
        /// </summary>
        public IEnumerator AfterCommonAttack(AfterCommonAttackParam param)
        {
            LogInfo("AfterCommonAttack");
            LogInfo(param);
            if (param.weakPointData != null)
            {
                var enemy = this.GetBattleHuman(1, param.weakPointData.pos) as BattleEnemy;
                if (enemy != null)
                    enemy.WeakPointActionAnim();
            }
            //这个动画表现是技能原地冒个icon 没必要和结算一起
            for (int i = 0; i < param.Impact102AnimParamList.Count; i++)
            {
                var impact102AnimParam = param.Impact102AnimParamList[i];
                EventHelper.Instance.Do(delegate {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(impact102AnimParam.ExecuteAnim());
                });
            }
            yield return WeakPointAnim(new AnimaData());
            if (param.isEnd)
            {
                yield return HeroMinionAttackAnim(param.heroMinionAttackAnimParam);
            }
        }

        /// <summary>
        /// Steps 0 and 2 run the next-attack chain first. The alliance skill and its callback, then
        /// the S2 skill effect and its callback, follow when their parameters exist.
        /// </summary>
        public IEnumerator EnemyAttackAnim(EnemyAttackAnimParam param)
        {
            LogInfo("EnemyAttackAnim");
            if (param.endStep == 0 || param.endStep == 2)
            {
                yield return EnemyAttackNextAnim(param.enemyAttackNextAnimaParam);
            }
            //联盟战技能
            if (param.allianceSkillAttackAnimParam != null)
            {
                yield return AllianceSkillAttackAnim(param.allianceSkillAttackAnimParam);
                yield return AlliacneSkillAttackCallBackAnim(param.allianceSkillCallBackAnimParam);
            }
            //ACT3S2技能
            if (param.s2SkillEffectParam != null)
            {
                yield return param.s2SkillEffectParam.ExecuteAnim();
                battleScene.ClearS2Skill4FullEnergy();
                yield return AlliacneSkillAttackCallBackAnim(param.s2SkillCallBackAnimParam);
            }
            
        }
        
        /// <summary>
        /// The alliance charge is zeroed before the effect plays, so the slider empties as the
        /// skill fires.
        /// </summary>
        public IEnumerator AllianceSkillAttackAnim(AllianceSkillAttackAnimParam param)
        {
            var skillId = param.skillId;
            HotLog.Info("#联盟战# 联盟战技能展示效果,技能id:{0}", skillId);
            var skill = new AllianceBattleSkill(this, ConfSkill.Get(skillId), null, () => { }, true, 1, 0);
            ClearAllianceSkillPower();
            yield return skill.DoEffectAnim(param.skillEffectParam);
        }

        public IEnumerator AlliacneSkillAttackCallBackAnim(AllianceSkillCallBackAnimParam param)
        {
            yield return EnemyAttackNextAnim(param.enemyAttackNextAnimaParam);
        }

        public IEnumerator EnemyAttackNextAnim(EnemyAttackNextAnimaParam param)
        {
            LogInfo("EnemyAttackNextAnim");
            // Parameters from a different battle token are skipped. While the model has no token,
            // every parameter is accepted.
            if (!string.IsNullOrEmpty(HotSingleton<BattleServerModel>.Instance.battleToken) && !HotSingleton<BattleServerModel>.Instance.battleToken.Equals(param.battleToken))
            {
                yield break;
            }
            BattleEnemy curAtkEnemy = HotSingleton<BattleManager>.Instance.GetBattleHuman(param.enemySnapshot) as BattleEnemy;
            // endStep selects the phase: 0 (no enemy left to act) and 2 (a stunned enemy) end with
            // minion attacks, 1 (every hero dead) ends with the after-attack step, 3 is a skill or
            // trigger that chains to the next step, 4 is a skill without the attack action, 5 is a
            // plain attack, 6 is the alliance skill, and 7 is the S2 skill.
            if (param.endStep == 0 || param.endStep == 2)
            {
                LogInfo("EnemyAttackNextAnim 0");
                yield return EnemyMinionAttackAnim(param.enemyMinionAttackAnimParam);
            }
            else if (param.endStep == 1)
            {
                LogInfo("EnemyAttackNextAnim 1");
                yield return param.afterEnemyAttackAnimParam.ExecuteAnim();
            }
            else if (param.endStep == 3)
            {
                LogInfo("EnemyAttackNextAnim 3");
                if (param.battleSkillDoEffectAnimParam != null)
                {
                    // The three skill timings are treated as milliseconds and multiplied by 0.001
                    // to get seconds.
                    UnityUtil.SetTimeOut(((param.battleSkillDoEffectAnimParam.confSkill?.bulletTime ?? 0) + param.battleSkillDoEffectAnimParam.maxDelayTime +
                                          param.battleSkillDoEffectAnimParam.SkillExtroAddTime) * 0.001f, () =>
                    {
                    });
                    curAtkEnemy?.clearPower();

                    if (!param.battleSkillDoEffectAnimParam.NotShowAnim)
                    {
                        // With no attacking enemy, the flag starts true so the wait loop below
                        // cannot block.
                        bool attackActionEnd = curAtkEnemy == null;

                        BattleEnemy e = curAtkEnemy;
                        e?.attackAction(() =>
                        {
                            attackActionEnd = true;
                            e?.attackEndAction(() => { });
                        });
                        HeroBattleSkill t = HeroBattleSkill.GetOneHeroBattleSkill(param.battleSkillDoEffectAnimParam);

                        Transform tans = e?.GetTransform();
                        ConfSkill confSkill = param.battleSkillDoEffectAnimParam.confSkill;
                        // The gather effect is shown only when e is present.
                        if (confSkill.gatherEffect > 0 && e != null)
                        {
                            MatchEffectManager.showSKillEffect(e, confSkill.gatherEffect);
                        }
                        else if (e != null)
                        {
                            MatchEffectManager.BossSkillJuqiEff(new Vector3(tans.position.x, tans.position.y, 10), (e).relation, null);
                        }

                        // Plays the totem animation for the selected target and the chosen random
                        // skill index, before the bullet-time wait.
                        t.PlayTotemAnim(t._selectedTarget, param.battleSkillDoEffectAnimParam.randomSkillIndex);

                        float WaitTime = 0;

                        // bulletTime is in milliseconds. The attack animation must also have
                        // finished before the effect plays.
                        WaitTime = confSkill.bulletTime;

                        yield return new WaitForSeconds(WaitTime / 1000f);
                        while (!attackActionEnd)
                        {
                            yield return null;
                        }

                    }
                    yield return param.battleSkillDoEffectAnimParam.ExecuteAnim();
                    if (param.battleSkillDoEffectAnimParam.sameShowParam != null)
                    {
                        yield return HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.battleSkillDoEffectAnimParam.sameShowParam.ExecuteAnim());
                    }
                }else if (param.triggerSkillAnimParam != null)
                {
                    // A debuff trigger re-syncs the target from the logic snapshot, waits 0.16 s
                    // and shows rolling damage with the impact's first cut time, or 0 when none is
                    // configured.
                    var impact = param.triggerSkillAnimParam.conf;
                    if (impact != null && impact.type == (int)ImpactType.Impact290_TriggerSkill_Debuff)
                    {
                        var target = param.triggerSkillAnimParam.t;
                        if (target != null)
                        {
                            var targetBattleHuman = GetBattleHuman(target);
                            var damage = param.triggerSkillAnimParam.damage;
                            var playDamage = param.triggerSkillAnimParam.playDamage;
                            targetBattleHuman?.SyncWithLogic(target);
                            yield return new WaitForSeconds(0.16f);
                            //滚动伤害
                            var cutTime = 0;
                            if (impact.cutTime.Length!=0)
                                cutTime = impact.cutTime[0];
                            targetBattleHuman?.GetUI().buffHurt(playDamage, damage, null, impact.buffIcon, cutTime, true);
                            if (param.triggerSkillAnimParam.BattleUnitHurtAnimParam != null)
                            {
                                yield return HotSingleton<BattleManager>.Instance.BattleUnitHurtAnim(param.triggerSkillAnimParam.BattleUnitHurtAnimParam, impact);
                            }
                            
                        }
                    }

                    if (param.triggerSkillAnimParam.SameTimeShow != null)
                    {
                        yield return HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.triggerSkillAnimParam.SameTimeShow.ExecuteAnim());
                    }
                }
                
                if (param.specialGemSkillPowerUpdate != null)
                {
                    yield return param.specialGemSkillPowerUpdate.ExecuteAnim();
                }
                if (param.specialGemSkillSuccess)
                {
                    //联盟技能充能动画额外等待300ms
                    yield return new WaitForSeconds(0.3f);
                    battleScene.ClearSpecialGemSkillFullEnergy();
                    if (param.specialGemSkillAnimParam != null)
                    {
                        yield return battleScene.StartCoroutine(param.specialGemSkillAnimParam.ExecuteAnim());
                    }
                }

                // Step 3 continues with the next chained parameter and waits for it to finish, so
                // a whole enemy turn plays as one sequence.
                yield return battleScene.StartCoroutine(EnemyAttackNextAnim(param.enemyAttackNextAnimaParam));
            }
            else if (param.endStep == 4)
            {
                LogInfo("EnemyAttackNextAnim 4");
                if (param.battleSkillDoEffectAnimParam != null)
                {
                    yield return param.battleSkillDoEffectAnimParam.ExecuteAnim();
                }
                yield return EnemyAttackNextAnim(param.enemyAttackNextAnimaParam);
            }
            else if (param.endStep == 5)
            {
                LogInfo("EnemyAttackNextAnim 5");
                if (param.battleSkillDoEffectAnimParam != null)
                {
                    // A plain attack plays the enemy's attack and then its end action, with a
                    // fixed 0.2 s before the chain continues.
                    curAtkEnemy?.attackAction(() =>
                    {
                        curAtkEnemy?.attackEndAction(null);
                    });
                    yield return new WaitForSeconds(0.2f);
                }
                yield return EnemyAttackNextAnim(param.enemyAttackNextAnimaParam);
            }
            else if (param.endStep == 6)
            {
                //联盟战
                yield return AllianceSkillAttackAnim(param.allianceSkillAttackAnimParam);
                yield return AlliacneSkillAttackCallBackAnim(param.allianceSkillCallBackAnimParam);
            }else if(param.endStep == 7)
            {
                //ACT3 S2技能攻击
                if (param.s2SkillEffectParam != null)
                {
                    yield return param.s2SkillEffectParam.ExecuteAnim();
                    battleScene.ClearS2Skill4FullEnergy();
                }
                if (param.s2SkillCallBackAnimParam != null)
                {
                    //添加返回波次执行的逻辑
                    yield return AlliacneSkillAttackCallBackAnim(param.s2SkillCallBackAnimParam);
                }
            }
        }

        public IEnumerator AfterEnemyAttackAnim(AfterEnemyAttackAnimParam param)
        {
            LogInfo("AfterEnemyAttackAnim");
            // The after-attack parameter only wraps the enemy round-end animation.
            yield return BMEnemyRoundEnd(param.BMEnemyRoundEndAnimParam);
        }

        public IEnumerator BMHumanRoundEndParam(BMHumanRoundEndParam param)
        {
            LogInfo("BMHumanRoundEndParam");
            // The special gem animation is started but not awaited.
            if (param == null)
                yield break;
            if (param.specialGem != null)
            {
                battleScene.StartCoroutine(param.specialGem.ExecuteAnim());
            }
        }

        /// <summary>
        /// Monster buff effects, skill effects, Impact279 and add-buff animations start in
        /// parallel, followed by a fixed 0.5 s wait. Buff refresh and world boss round-begin are
        /// awaited, do-skills and the simultaneous show start in parallel, and the end-round step
        /// is awaited last. BMWorldBossRoundBeginLoigcAnimParam and sameTimeShow are dereferenced
        /// without checks.
        /// </summary>
        public IEnumerator BMEnemyRoundEnd(BMEnemyRoundEndAnimParam param)
        {
            LogInfo("BMEnemyRoundEnd");

            if (param.monsterEffectList != null)
            {
                for (int i = 0; i < param.monsterEffectList.Count; i++)
                {
                    var monsterEffectParam = param.monsterEffectList[i];
                    if (monsterEffectParam != null)
                    {
                        var enemy = GetBattleHuman(monsterEffectParam.enemy);
                        if (enemy != null)
                        {
                            battleScene.StartCoroutine(enemy.CountBuffEffectAnim(monsterEffectParam));
                        }
                    }
                }
            }

            if (param.BattleSkillDoEffectAnimParams != null)
            {
                for (int i = 0; i < param.BattleSkillDoEffectAnimParams.Count; i++)
                {
                    var battleSkillDoEffectAnimParam = param.BattleSkillDoEffectAnimParams[i];
                    if (battleSkillDoEffectAnimParam != null)
                    {
                        battleScene.StartCoroutine(battleSkillDoEffectAnimParam.ExecuteAnim());
                    }
                }
            }

            if (param.Impact279AnimParams != null)
            {
                for (int i = 0; i < param.Impact279AnimParams.Count; i++)
                {
                    var impactSkillAnimParam = param.Impact279AnimParams[i];
                    if (impactSkillAnimParam != null)
                    {
                        battleScene.StartCoroutine(impactSkillAnimParam.ExecuteAnim());
                    }
                }
            }
            
            if (param.ImpactAddBuffAnimParams != null)
            {
                for (int i = 0; i < param.ImpactAddBuffAnimParams.Count; i++)
                {
                    var impactAddBuffAnimParam = param.ImpactAddBuffAnimParams[i];
                    if (impactAddBuffAnimParam != null)
                    {
                        battleScene.StartCoroutine(impactAddBuffAnimParam.ExecuteAnim());
                    }
                }
            }


            yield return new WaitForSeconds(0.5f);
            if (param.refreshHumanBuffAnimParam != null)
            {
                yield return param.refreshHumanBuffAnimParam.ExecuteAnim();
            }
            yield return param.BMWorldBossRoundBeginLoigcAnimParam.ExecuteAnim();
            if (param.doskillList != null)
            {
                for (int i = 0; i < param.doskillList.Count; i++)
                {
                    var skillParam = param.doskillList[i];
                    if (skillParam != null)
                    {
                        battleScene.StartCoroutine(skillParam.ExecuteAnim());
                    }
                }
            }

            battleScene.StartCoroutine(param.sameTimeShow.ExecuteAnim());
            yield return BMEndRoundAnim(param.BMEndRoundAnimParam);
        }

        public IEnumerator EnemyMinionAttackAnim(EnemyMinionAttackAnimParam param)
        {
            LogInfo("EnemyMinionAttackAnim");
            // Only delegates to MinionAttackAnim with the enemy side's parameters.
            yield return MinionAttackAnim(param.minionsAttackAnimParam);
        }

        /*
         *  初始化回合可操作
         */
        public IEnumerator BeginRoundAnim(BeginRoundAnimParam param)
        {
            // The initial wave plays the refresh skills, S2 start skills, blessing,
            // infinite-level, family, world boss and resist animations, with S2 and blessing
            // skills awaited one by one and the rest started in parallel. A later round instead
            // handles the new-wave or same-wave start and the round count. Both paths end by
            // starting sameTimeShow.
            LogInfo("BeginRoundAnim");
            if (param.IsInitWave)
            {

                //这里是刷npc的阶段
                if (param.refreshEnemyAnimParam != null)
                {
                    //刷新怪物的主动技能
                    if (param.refreshEnemyAnimParam.useS2StartSkillParam != null)
                    {
                        var skillEffectParamList = param.refreshEnemyAnimParam.useS2StartSkillParam.skillEffectParam;
                        // Cleared after reading, so running the same parameter object again, as
                        // enemyRefreshFinish does with the init event, does not replay the start
                        // skill.
                        param.refreshEnemyAnimParam.useS2StartSkillParam = null;
                        if (skillEffectParamList != null)
                        {
                            //这里现在只有一个技能buff
                            for (int i = 0; i < skillEffectParamList.Count; i++)
                            {
                                var skillEffectParam = skillEffectParamList[i];
                                var skillId = skillEffectParam.skillId;
                                var skill = new AllianceBattleSkill(this, ConfSkill.Get(skillId), null, () => { }, true, 1, 0);

                                ClearAllianceSkillPower();

                                yield return skill.DoEffectAnim(skillEffectParam);
                            }
                        }
                    }
                    // Enemy family buffs start in parallel and are not awaited.
                    if (param.refreshEnemyAnimParam.useFamilyForEnemyParam != null && param.refreshEnemyAnimParam.useFamilyForEnemyParam.Count > 0)
                    {
                        var useFamilyForEnemyParamList = param.refreshEnemyAnimParam.useFamilyForEnemyParam;

                        for (int i = 0; i < useFamilyForEnemyParamList.Count; i++)
                        {
                            var skillEffectParam = useFamilyForEnemyParamList[i];
                            var skillId = skillEffectParam.skillId;
                            var skill = new AllianceBattleSkill(this, ConfSkill.Get(skillId), null, () => { }, true, 1, 0);

                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skill.DoEffectAnim(skillEffectParam));
                        }
                    }

                    if (param.refreshEnemyAnimParam.resistBuffList4monster != null)
                    {
                        for (int i = 0; i < param.refreshEnemyAnimParam.resistBuffList4monster.Count; i++)
                        {
                            var skillParam = param.refreshEnemyAnimParam.resistBuffList4monster[i];
                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skillParam.ExecuteAnim());
                        }
                    }

                    if (param.refreshEnemyAnimParam.HeroStartSkill != null)
                    {
                        var doEffectParam = param.refreshEnemyAnimParam.HeroStartSkill;
                        for (int i = 0; i < doEffectParam.Count; i++)
                        {
                            var skillParam = doEffectParam[i];
                            if (skillParam != null)
                            {
                                battleScene.StartCoroutine(skillParam.ExecuteAnim());
                            }
                        }
                        // One frame passes after the hero start skills are launched and before the
                        // enemy start skills.
                        yield return null;
                    }
                    
                    if (param.refreshEnemyAnimParam.EnemyStartSkill != null)
                    {
                        for (int i = 0; i < param.refreshEnemyAnimParam.EnemyStartSkill.Count; i++)
                        {
                            var skillParam = param.refreshEnemyAnimParam.EnemyStartSkill[i];
                            if (skillParam != null)
                            {
                                battleScene.StartCoroutine(skillParam.ExecuteAnim());
                            }
                        }
                    }
                    
                    if (param.refreshEnemyAnimParam.allianceSkillAttackAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(AllianceSkillAttackAnim(param.refreshEnemyAnimParam.allianceSkillAttackAnimParam));
                    }

                }

                // S2 start skills of the wave are awaited one at a time, each after zeroing the
                // alliance charge.
                if (param.useS2StartSkillParam != null)
                {
                    var skillEffectParamList = param.useS2StartSkillParam.skillEffectParam;
                    if (skillEffectParamList != null)
                    {
                        //这里现在只有一个技能buff
                        for (int i = 0; i < skillEffectParamList.Count; i++)
                        {
                            var skillEffectParam = skillEffectParamList[i];
                            var skillId = skillEffectParam.skillId;
                            var skill = new AllianceBattleSkill(this, ConfSkill.Get(skillId), null, () => { }, true, 1, 0);
                            ClearAllianceSkillPower();

                            yield return skill.DoEffectAnim(skillEffectParam);
                        }
                    }
                }
                
                if(param.useZhufuSkillParamList != null && param.useZhufuSkillParamList.Count > 0)
                {
                    var useZhufuSkillParamList = param.useZhufuSkillParamList;
                    if (useZhufuSkillParamList != null)
                    {
                        //这里现在只有一个技能buff
                        for (int i = 0; i < useZhufuSkillParamList.Count; i++)
                        {
                            var useZhufuSkill = useZhufuSkillParamList[i];
                            var skillEffectParam = useZhufuSkill.skillEffectParam;
                            if (skillEffectParam != null)
                            {
                                var skillId = skillEffectParam.skillId;
                                var skill = new AllianceBattleSkill(this, ConfSkill.Get(skillId), null, () => { }, true, 1, 0);
                                ClearAllianceSkillPower();

                                yield return skill.DoEffectAnim(skillEffectParam);
                            }
                        }
                    }
                }

                //无限关精髓技能
                if (param.infiniteLevelSkillParam != null)
                {
                    foreach (var skillEffectParam in param.infiniteLevelSkillParam.skillEffectParam)
                    {
                        if (skillEffectParam != null)
                        {
                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skillEffectParam.ExecuteAnim());
                        }
                    }
                }

                // Hero family buffs start together without waiting, so they overlap the animations
                // that follow.
                if (param.useFamilyForheroParam != null && param.useFamilyForheroParam.Count > 0)
                {
                    var useFamilyForheroParamList = param.useFamilyForheroParam;
                    for (int i = 0; i < useFamilyForheroParamList.Count; i++)
                    {
                        var skillEffectParam = useFamilyForheroParamList[i];
                        var skillId = skillEffectParam.skillId;
                        var skill = new AllianceBattleSkill(this, ConfSkill.Get(skillId), null, () => { }, true, 1, 0);

                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skill.DoEffectAnim(skillEffectParam));
                    }
                }

                if (param.addBuff4WorldBoss != null)
                {
                    for (int i = 0; i < param.addBuff4WorldBoss.Count; i++)
                    {
                        var addBuffParam = param.addBuff4WorldBoss[i];
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(addBuffParam.ExecuteAnim());
                    }
                }

                if (param.resistBuffList4hero != null)
                {
                    for (int i = 0; i < param.resistBuffList4hero.Count; i++)
                    {
                        var skillParam = param.resistBuffList4hero[i];
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skillParam.ExecuteAnim());
                    }
                }

            }
            else
            { 
                // Outside the initial wave, S2 start skills play at once. The resist and enemy
                // start-skill lists are copied into the init event's refresh parameter, so they
                // play when that parameter next runs from enemyRefreshFinish.
                if (param.refreshEnemyAnimParam != null)
                {
                    if (param.refreshEnemyAnimParam.useS2StartSkillParam != null)
                    {
                        var skillEffectParamList = param.refreshEnemyAnimParam.useS2StartSkillParam.skillEffectParam;
                        if (skillEffectParamList != null)
                        {
                            //这里现在只有一个技能buff
                            for (int i = 0; i < skillEffectParamList.Count; i++)
                            {
                                var skillEffectParam = skillEffectParamList[i];
                                var skillId = skillEffectParam.skillId;
                                var skill = new AllianceBattleSkill(this, ConfSkill.Get(skillId), null, () => { }, true, 1, 0);

                                ClearAllianceSkillPower();

                                yield return skill.DoEffectAnim(skillEffectParam);
                            }
                        }
                    }

                    if (param.refreshEnemyAnimParam.resistBuffList4monster != null)
                    {
                        if (Match3Manager.InitEvent?.beginRoundAnimParam != null && Match3Manager.InitEvent?.beginRoundAnimParam.refreshEnemyAnimParam != null)
                        {
                            Match3Manager.InitEvent.beginRoundAnimParam.refreshEnemyAnimParam.resistBuffList4monster = param.refreshEnemyAnimParam.resistBuffList4monster;
                        }
                    }

                    if (param.refreshEnemyAnimParam.EnemyStartSkill != null)
                    {
                        if (Match3Manager.InitEvent?.beginRoundAnimParam != null && Match3Manager.InitEvent?.beginRoundAnimParam.refreshEnemyAnimParam != null)
                        {
                            Match3Manager.InitEvent.beginRoundAnimParam.refreshEnemyAnimParam.EnemyStartSkill = param.refreshEnemyAnimParam.EnemyStartSkill;
                        }
                    }
                }

                // Same split as beginRound, driven by logic parameters: a new wave resets S2
                // power, and the same wave applies the weak points and S2 power sent by the logic.
                if (param.newWave)
                {
                    NotificationManager.Instance.Notify("ApplicationCMD_BG_ROAD_START_RUN");
                    nextWave();
                    clearTarget();

                    yield return ResetS2RoundSkillAnim(param.restS2RoundSkillAnimParam);
                }
                else
                {
                    waitingResult = true;
                    HotLog.Info("新回合，通知可以开始操作~!");
                    NotificationManager.Instance.Notify("ApplicationCMD_PLAYER_OPERATE_TURN");
                    yield return UpdateEnemyWeakPointAnim(param.updateEnemyWeakPointAnimparam);
                    if (param.useS2RoundSkillAnimParam != null)
                    {
                        yield return UseS2RoundSkillAnim(param.useS2RoundSkillAnimParam);
                    }
                }
                // Incremented on BattleManager's battleInfo model for every round start that is
                // not the initial wave.
                HotSingleton<BattleManager>.Instance.battleInfo.roundTimes++;
                //回合数刷新 这里再刷新次数 就差不多了
                if (battleType == BattleType.PVP)
                {
                    NotificationManager.Instance.Notify("ApplicationCMD_PVP_BATTLE_ROUND_TIME");
                }
                if (battleType == BattleType.MINE_BATTLE)
                {
                    NotificationManager.Instance.Notify("ApplicationCMD_PVP_BATTLE_ROUND_TIME");
                }
                if (battleType == BattleType.TOURNAMENT_BATTLE)
                {
                    NotificationManager.Instance.Notify("ApplicationCMD_PVP_BATTLE_ROUND_TIME");
                }
                if (battleType == BattleType.BALANCE_BATTLE)
                {
                    NotificationManager.Instance.Notify("ApplicationCMD_PVP_BATTLE_ROUND_TIME");
                }
            }
            //表现帧中 是否在这里进行回合检测
            if (param.sameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.sameTimeShow.ExecuteAnim());
            }
            yield break;
        }

        public IEnumerator ResetS2RoundSkillAnim(ResetS2RoundSkillAnimParam param)
        {
            // The parameter is ignored: S2 power returns to the stored maximum.
            ResetS2RoundSkill();
            yield break;
        }

        public IEnumerator UseS2RoundSkillAnim(UseS2RoundSkillAnimParam param)
        {
            // Takes current and maximum S2 power from the logic result instead of counting down
            // locally.
            _s2CurPower = param.s2CurPower;
            _s2MaxPower = param.s2MaxPower;
            HotLog.Info($"s2战斗场景技能能量降低 cur:{_s2CurPower},add:{_s2MaxPower}");
            if (battleScene != null)
                battleScene.UpdateS2Slider(_s2CurPower, _s2MaxPower);
            yield break;
        }

        public IEnumerator UpdateEnemyWeakPointAnim(UpdateEnemyWeakPointAnimParam param)
        {
            // pos and weakPointPos are parallel lists. Each enemy at pos[i] receives
            // weakPointPos[i].
            if (param == null || param.pos == null)
                yield break;
            for(int i = 0;i < param.pos.Count; i++)
            {
                var enemy = GetBattleHuman(1, param.pos[i]) as BattleEnemy;
                if(enemy != null)
                    enemy.SyncWeakPointWithLogic(param.weakPointPos[i]);
            }
            yield break;
        }

        public IEnumerator EquipmentAnim(AnimaData data)
        {
            LogInfo("EquipmentAnim");
            yield break;
        }

        public IEnumerator RefreshBuffAnim(AnimaData data)
        {
            LogInfo("RefreshBuffAnim");
            yield break;
        }

        public IEnumerator EnemyMinionAttackAnim(AnimaData data)
        {
            LogInfo("EnemyMinionAttackAnim");
            yield break;
        }
        
        public IEnumerator WeakPointAnim(AnimaData param)
        {
            LogInfo(param);
            yield break;
        }

        public IEnumerator HeroMinionAttackAnim(HeroMinionAttackAnimParam param)
        {
            LogInfo(param);
            // Only delegates to MinionAttackAnim with the hero side's parameters.
            yield return MinionAttackAnim(param.minionsAttackAnimParam);
        }

        public IEnumerator MinionAttackAnim(MinionsAttackAnimParam param)
        {
            LogInfo(param);
            //fix_crash
            float timer = 5f;
            // Waits at most 5 seconds for BattleManager to report the current skill finished, then
            // continues either way.
            while (!HotSingleton<BattleManager>.Instance.isSkillCom && timer > 0)
            {
                timer -= Time.deltaTime;
                yield return null;
            }

            // No minions, all enemies dead or all heroes dead each end the chain the same way: a
            // confusion attack when enemyAttack is set, otherwise the hero minion callback.
            if (param.hasNoMinion)
            {
                if (param.enemyAttack)
                {
                    //错乱攻击则遍历所有位置
                    yield return param.heroConfusionAttackAnimaParam.ExecuteAnim();
                }
                else
                {
                    yield return HeroMinionAttackCallBackAnim(param.heroMinionAttackCallBackAnimParam);
                } 
                yield break;
            }

            if (param.allEnemiesDead)
            {
                if (param.enemyAttack)
                {
                    //错乱攻击则遍历所有位置
                    yield return param.heroConfusionAttackAnimaParam.ExecuteAnim();
                }
                else
                {
                    yield return HeroMinionAttackCallBackAnim(param.heroMinionAttackCallBackAnimParam);
                }

                yield break;
            }

            if (param.allHeroDead)
            {
                if (param.enemyAttack)
                {
                    //错乱攻击则遍历所有位置
                    yield return param.heroConfusionAttackAnimaParam.ExecuteAnim();
                }
                else
                {
                    yield return HeroMinionAttackCallBackAnim(param.heroMinionAttackCallBackAnimParam);
                }

                yield break;
            }

            // A minion that cannot be found is logged and the chain moves on after 0.05 s. A found
            // minion attacks and its effects start 0.02 s apart.
            if (param.minionID > -1)
            {
                var minionData = GetMinion(param.minionID);
                if (minionData == null)
                {
                    LogUtil.LogInfo("#Erro# can not find Minion for id:" + param.minionID.ToString());
                    yield return new WaitForSeconds(0.05f);
                }
                else
                {
                    minionData.AttackAction(null);
                    yield return new WaitForSeconds(0.05f);
                    if (param.doEffectAnimParam != null)
                    {
                        for (int i = 0; i < param.doEffectAnimParam.Count; i++)
                        {
                            var anim = param.doEffectAnimParam[i];
                            if (anim != null)
                            {
                                battleScene.StartCoroutine(anim.ExecuteAnim());
                            }
                            yield return new WaitForSeconds(0.02f);
                        }
                    }
                }
            }
            // Each parameter carries the next minion's attack, so the chain recurses until a
            // terminal case ends it.
            if (param.subAnimParam != null)
            {
                yield return MinionAttackAnim(param.subAnimParam);
            }
        }

        //随从攻击结束的回调
        public IEnumerator HeroMinionAttackCallBackAnim(HeroMinionAttackCallBackAnimParam param)
        {
            // After minions, the alliance charge and S2 power are updated, then the hero round end
            // and the enemy round run in sequence through BattleManager.
            LogInfo(param);
            yield return AddAllianceSkillPowerAnim(param.addAllianceSkillPowerParam);
            if (param.s2SkillCurPowerParam != null)
                yield return param.s2SkillCurPowerParam.ExecuteAnim();
            yield return HotSingleton<BattleManager>.Instance.HumanRoundEndAnim(param.bmHumanRoundEndParam);
            yield return HotSingleton<BattleManager>.Instance.EnemyRoundAnim(param.bmEnemyRoundParam);
        }

        public IEnumerator BMEndRoundAnim(BMEndRoundAnimParam param)
        {
            LogInfo(param);
            // Finish delay in milliseconds, so a defeat waits 0.8 s before finishBattle.
            int finishOffsetTime = 800;
            // With all enemies dead, skill effects start and the battle is won when isBattleEnd is
            // set. Otherwise it is lost after the delay when heroes are dead or rounds are
            // exhausted, or it moves on to the next wave.
            if (param.allEnemiesDead)
            {
                if (param.beforeBattleSkillEffect != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.beforeBattleSkillEffect.ExecuteAnim());
                }
                if (param.battleSkillEffectList != null && param.battleSkillEffectList.Count > 0)
                {
                    for (int i = 0; i < param.battleSkillEffectList.Count; i++)
                    {
                        var skillAnim = param.battleSkillEffectList[i];
                        if (skillAnim != null)
                        {
                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skillAnim.ExecuteAnim());
                        }
                    }
                }

                if (param.isBattleEnd)
                {
                    HotSingleton<BattleManager>.Instance.finishBattle(true, null);
                }
                else if (param.allHeroDead || param.roundTransfinite)
                {
                    yield return new WaitForSeconds((finishOffsetTime) / 1000f);
                    HotSingleton<BattleManager>.Instance.finishBattle(false, null);
                }
                else
                {
                    yield return HotSingleton<BattleManager>.Instance.NextWaveAnim(param.BMNextWaveAnimParam);
                }
            }
            else if (param.allHeroDead || param.roundTransfinite)
            {
                // Locks the board and marks the battle finished before the delay, so no input is
                // taken while the defeat is pending.
                Match3Manager.isLocked = true;
                HotSingleton<BattleManager>.Instance.battleFinish = true;
                yield return new WaitForSeconds((finishOffsetTime) / 1000f);
                HotSingleton<BattleManager>.Instance.finishBattle(false, null);
            }
            else
            {
                // A round that ended by item use goes straight to the next round start, skipping
                // enemy sync and end-of-round skills.
                if (param.useItem)
                {
                    yield return BeginRoundAnim(param.beginRoundAnimParam);
                    yield break;
                }

                // Enemies are re-synced from logic snapshots and refreshed for the round.
                // AddPowerAnimParamList is read only inside this branch and must be non-null
                // there.
                if (param.enemySnapshotList != null)
                {
                    for (int i = 0; i < param.enemySnapshotList.Count; i++)
                    {
                        var snapshot = param.enemySnapshotList[i];
                        var enemy = GetBattleHuman(snapshot) as BattleEnemy;
                        if (enemy != null)
                        {
                            enemy.SyncWithLogic(snapshot);
                            enemy.refreshRound();
                        }
                    }
                    for (int i = 0; i < param.AddPowerAnimParamList.Count; i++)
                    {
                        var addPowerAnimParam = param.AddPowerAnimParamList[i];
                        if (addPowerAnimParam != null)
                        {
                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(addPowerAnimParam.ExecuteAnim());
                        }
                    }
                }
                //buff
                if (param.countBufflaterParamList != null)
                {
                    for (int i = 0; i < param.countBufflaterParamList.Count; i++)
                    {
                        var countBuffLater = param.countBufflaterParamList[i];
                        if (countBuffLater != null)
                        {
                            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(countBuffLater.t);
                            yield return target?.CountBuffAnim(countBuffLater);
                        }
                    }
                }
                // skillEffectList and battleSkillEffectList are iterated without null checks in
                // this branch.
                for (int i = 0; i < param.skillEffectList.Count; i++)
                {
                    var skillEffectParam = param.skillEffectList[i];
                    var skillId = skillEffectParam.skillId;
                    var skill = new AllianceBattleSkill(this, ConfSkill.Get(skillId), null, () => { }, true, 1, 0);
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skill.DoEffectAnim(skillEffectParam));
                }

                if (param.beforeBattleSkillEffect != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.beforeBattleSkillEffect.ExecuteAnim());
                }
                for (int i = 0; i < param.battleSkillEffectList.Count; i++)
                {
                    var skillAnim = param.battleSkillEffectList[i];
                    if (skillAnim != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skillAnim.ExecuteAnim());
                    }
                }
                // Skills at round end can decide the battle. Heroes all dead means defeat; enemies
                // all dead means victory or the next wave, followed by the regular round start.
                if (param.isAllHeroDeadAfterSkill)
                {
                    Match3Manager.isLocked = true;
                    HotSingleton<BattleManager>.Instance.battleFinish = true;
                    yield return new WaitForSeconds((finishOffsetTime) / 1000f);
                    HotSingleton<BattleManager>.Instance.finishBattle(false, null);
                    yield break;
                }
                if (param.isAllEnemyDeadAfterSkill)
                {
                    if (param.isBattleEnd)
                    {
                        HotSingleton<BattleManager>.Instance.finishBattle(true, null);
                        yield break;
                    }
                    else
                    {
                        //修改下逻辑: 如果最后一击就可以删除 不进入下一个回合可以操作的阶段
                        yield return HotSingleton<BattleManager>.Instance.NextWaveAnim(param.BMNextWaveAnimParam);
                    }
                }
                yield return BeginRoundAnim(param.beginRoundAnimParam);
                //可以在这里做回合检测代码
                HotLog.Info("#回合# 在这里刷新回合数是否可以,当前回合数:{0}", param.roundTimes);
            }
            
        }

        public IEnumerator AddAllianceSkillPowerAnim(AddAllianceSkillPowerParam param)
        {
            LogInfo(param);
            // Takes the charge value from the logic layer and shows it against the fixed maximum
            // of 100.
            curAllianceSkillPower = param.curAllianceSkillPower;
            if (battleScene != null)
                battleScene.UpdateAllianceBattleSlidder(curAllianceSkillPower, AllianceSkillMaxPower);
            yield break;
        }


        public IEnumerator EnemyAllDeadAnim(AnimaData data)
        {
            LogInfo("EnemyAllDeadAnim");
            yield break;
        }

        public IEnumerator HeroAttackAllDeadAnim(AnimaData data)
        {
            LogInfo("HeroAttackAllDeadAnim");
            yield break;
        }

        public IEnumerator HeroRoundEndAnim(AnimaData data)
        {
            LogInfo("HeroRoundEndAnim");
            yield break;
        }

        public IEnumerator ItemSkillAttackAim(BattleItem it, Action callBack)
        {
            // Does nothing when no enemy is alive or the board is locked. Otherwise the actual use
            // is queued through BattleManager.ScheduleInput.
            if (getAliveEnemiesHuman().Count == 0)
            {
                yield break;
            }
            if (Match3Manager.isLocked)
            {
                yield break;
            }

            HotSingleton<BattleManager>.Instance.ScheduleInput(() =>
            {
                var conf = ConfItem.Get(it.sn);
                var skill = ConfSkill.Get(conf.skill);
                int targetType = 0;
                int targetPos = 0;
                //选择了目标
                BattleHuman target = itemTarget;
                // The target type comes from the skill's target lists. When both lists are
                // non-empty, the friend branch runs last and wins.
                if (skill.targetEnemy != null && skill.targetEnemy.Length > 0 && target != null)
                {
                    targetType = 1;
                    targetPos = (target as BattleEnemy).GetPosition;
                }
                if (skill.targetFriend != null && skill.targetFriend.Length > 0 && target != null)
                {
                    targetType = 0;
                    targetPos = (target as BattleHeroData).GetPosition;
                }
                itemTarget = null;
                itemChoose = null;
                clearTap();
                bool needLockMatch = false;
                // Items whose friend or enemy impacts reset or recolour the board lock it for the
                // whole animation. The unlock happens in the last callback passed to
                // ItemUseAnimImp.
                for (int i = 0; i < skill.impactFriend.Length; i++)
                {
                    var impact = ConfImpact.Get(skill.impactFriend[i]);
                    if (impact.type == (int)ImpactType.RESET_MATCH ||
                        impact.type == (int)ImpactType.RANDOM_MATCHITEM_COLOR )
                    {
                        needLockMatch = true;
                        break;
                    }
                }

                if (!needLockMatch)
                {
                    for (int i = 0; i < skill.impactEnemy.Length; i++)
                    {
                        var impact = ConfImpact.Get(skill.impactEnemy[i]);
                        if (impact.type == (int)ImpactType.RESET_MATCH ||
                            impact.type == (int)ImpactType.RANDOM_MATCHITEM_COLOR )
                        {
                            needLockMatch = true;
                            break;
                        }
                    }
                }

                // The consumer is fetched before the input is added, so the output event for this
                // input can be awaited.
                var consumer = HotSingleton<BattleEventCenter>.Instance.GetConsumer(BattleOutputEventType.ItemUse);
                if (needLockMatch)
                {
                    Match3Manager.isLocked = true;
                }
                HotSingleton<BattleRenderBridge>.Instance.AddInput(new BattleUseItemInputEvent(HotSingleton<BattleServerModel>.Instance.GetCurBattleTime(), HotSingleton<BattleManager>.Instance.battleInfo.waveAmount)
                {
                    itemId = conf.sn,
                    targetType = targetType,
                    targetPos = targetPos
                });

                battleScene.StartCoroutine(ItemUseAnimImp(it, conf, callBack, targetType, targetPos, consumer, () =>
                {
                    HotSingleton<BattleManager>.Instance.InputHasCompleted();
                }, () =>
                {
                    if (needLockMatch)
                    {
                        Match3Manager.isLocked = false;
                    }
                }));

            });
        }

        /// <summary>
        /// Waits for the logic's item-use result. A missing result, a refused use or a failed
        /// result releases input and the board lock and stops; the item count drops only once the
        /// use is accepted. When either side is wiped out the board stays locked and the round-end
        /// animations follow.
        /// </summary>
        private IEnumerator ItemUseAnimImp(BattleItem it, ConfItem conf, Action callBack, int targetType, int targetPos, BattleOutputEventConsumer consumer,Action waitCallback, Action canUseCallBack)
        {
            yield return consumer.WaitItor("ItemSkillAttackAim");
            var evt = consumer.DequeueFirst() as BattleUseItemOutputEvent;
            if(evt == null || evt.param == null)
            {
                waitCallback();
                if (canUseCallBack != null)
                    canUseCallBack();
                yield break;
            }

            var param = evt.param;
            if (!param.canUse)
            {
                waitCallback();
                if (canUseCallBack != null)
                    canUseCallBack();
                yield break;
            }
            it.reduceAmount();
            HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.UseItem, new int[] { conf.sn, targetType, targetPos });
            if (!param.result)
            {
                waitCallback();
                if (canUseCallBack != null)
                    canUseCallBack();
                yield break;
            }
            if (param.allHeroDead || param.allEnemyDead)
            {
                Match3Manager.isLocked = true;
            }
            waitCallback();
            var itemSkill = new ItemBattleSkill(this, ConfSkill.Get(conf.skill), it, callBack);
            yield return itemSkill.DoEffectAnim(param.doEffectAnimParam);
            // A hero wipe goes to the end-round step. An enemy wipe plays the human round end,
            // waits 0.5 s when the battle ends quickly or 1.5 s otherwise, and then plays the
            // enemy round end.
            if (param.allHeroDead)
            {
                yield return BMEndRoundAnim(param.BMEndRoundAnimParam);
            }
            else if (param.allEnemyDead)
            {
                yield return BMHumanRoundEndParam(param.BMHumanRoundEndParam);
                if (HotSingleton<BattleManager>.Instance.isBattleEndQuickly())
                {
                    yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    yield return new WaitForSeconds(1.5f);
                }
                yield return BMEnemyRoundEnd(param.BmEnemyRoundEndAnimParam);
            }
        }

        public IEnumerator LevelSkillAttackAim()
        {
            // The level skill always locks the board when it queues its input. LevelSkillAnimImp
            // unlocks it only on its early exits.
            if (Match3Manager.isLocked)
            {
                yield break;
            }

            HotSingleton<BattleManager>.Instance.ScheduleInput(() =>
            {
                var consumer = HotSingleton<BattleEventCenter>.Instance.GetConsumer(BattleOutputEventType.LevelSkill);

                Match3Manager.isLocked = true;
                HotSingleton<BattleRenderBridge>.Instance.AddInput(new BattleLevelSkillInputEvent(HotSingleton<BattleServerModel>.Instance.GetCurBattleTime(), HotSingleton<BattleManager>.Instance.battleInfo.waveAmount));

                battleScene.StartCoroutine(LevelSkillAnimImp(consumer, () =>
                {
                    HotSingleton<BattleManager>.Instance.InputHasCompleted();
                }, () =>
                {
                    Match3Manager.isLocked = false;
                }));
            });
        }

        private IEnumerator LevelSkillAnimImp(BattleOutputEventConsumer consumer, Action waitCallback, Action canUseCallBack)
        {
            // The skill banner, screen effect and wait of screenTime + screenTimeLast milliseconds
            // all play before the logic result is read. A missing skill config is logged and the
            // wait is skipped.
            var confSkill = battleScene.GetQuestLevelSkillData();
            if (confSkill != null)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_LEVEL_SKILL_NAME", confSkill.name);
                battleScene.ClearQuestLevelSkill4FullEnergy();
                MatchEffectManager.ShowTotemEffect(false, new Vector3(0, 0, 10), confSkill.screenEffect, confSkill.screenTimeLast, confSkill.screenTime, () => { });

                var waitTime = confSkill.screenTime + confSkill.screenTimeLast;
                yield return new WaitForSeconds(waitTime * 0.001f);
            }
            else
            {
                LogUtil.LogError("LevelSkillAnimImp confSkill is null");
            }

            yield return consumer.WaitItor("LevelSkillAttackAim");
            var evt = consumer.DequeueFirst() as BattleLevelSkillOutEvent;
            if (evt == null || evt.param == null)
            {
                waitCallback();
                if (canUseCallBack != null)
                    canUseCallBack();
                yield break;
            }

            var param = evt.param;
            if (!param.canUse)
            {
                waitCallback();
                if (canUseCallBack != null)
                    canUseCallBack();
                yield break;
            }

            HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.ClickLevelSkill);

            // When either side is wiped out the board stays locked. After the recolour animation,
            // a hero wipe ends the round, and an enemy wipe waits 0.5 s or 1.5 s and plays the
            // enemy round end.
            if (param.allHeroDead || param.allEnemyDead)
            {
                Match3Manager.isLocked = true;
            }
            waitCallback();
            yield return HotSingleton<Calculate4>.Instance.RandomMatchItemColorAnim(param.randomMatchItemColorParam4LevelSkill);

            if (param.allHeroDead)
            {
                yield return BMEndRoundAnim(param.BMEndRoundAnimParam);
            }
            else if (param.allEnemyDead)
            {
                if (HotSingleton<BattleManager>.Instance.isBattleEndQuickly())
                {
                    yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    yield return new WaitForSeconds(1.5f);
                }
                yield return BMEnemyRoundEnd(param.BmEnemyRoundEndAnimParam);
            }
        }
    }
}
