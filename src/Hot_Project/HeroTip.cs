/*
 * Builds and places a floating info panel for one battle unit. OnUpdateEnemy fills it for a
 * BattleEnemy and OnUpdate for a player BattleHeroData. Both walk the same sections in the same
 * order: name and stars, active skill, equipment skills, family buffs, other buffs, summons,
 * resistances, talent, troop skill, realm and family bonus. They then fill the stats and call
 * OnResetPos to size and position the panel. SetMonoSkin must run first, through a constructor or
 * GetByComponent, because it binds every UI element by name before BeforeInit builds the star list
 * and the skill-tier views. SetPoolX hides the panel, parks it off-screen and clears the target
 * highlights that ChkTargetAndPlayEffect recorded.
 */
using Hot_Project.BattleLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// 英雄头顶信息提示。
    /// </summary>
    public class HeroTip
	{
        /// <summary>
        /// 背景
        /// </summary>
        public Image BgImage;

        public Image  RoundImage;
        public Image  RelutionImg;
        public TextMeshProUGUI   RoundTxt;
        public Image  BgImageAlpha;
        public TextMeshProUGUI   HeroNameText;
        /// <summary>
        /// Rebuilt by BeforeInit from Image0 to Image4 in that order. Both update methods switch on
        /// the first confHero.star entries by index, so the element order here is the star order.
        /// Any list assigned here before binding is replaced at that point.
        /// </summary>
        public List<GameObject>  StarList = new List<GameObject>();
        public GameObject Image0;
        public GameObject Image1;
        public GameObject Image2;
        public GameObject Image3;
        public GameObject Image4;
        public GameObject Rect_Assist;
        public TextMeshProUGUI   HpAssistTxt;
        public TextMeshProUGUI   HpCurTxt;
        public TextMeshProUGUI   HpTotalTxt;
        public TextMeshProUGUI   DefendAssistTxt;
        public TextMeshProUGUI   DefendCurTxt;
        public TextMeshProUGUI   DefendTotalTxt;
        public TextMeshProUGUI   AtkAssistTxt;
        public TextMeshProUGUI   AtkCurTxt;
        public TextMeshProUGUI   AtkTotalTxt;
        public Image  BuffIconImage;
        public TextMeshProUGUI   Text_SpecialSkillLevel1;
        public TextMeshProUGUI   SkillNameText;
        public RectTransform  SkillInfoList;
        public GameObject SkillInfo;
        public GameObject TipSkillInfoList3_1Go;
        public GameObject TipSkillInfoList3_2Go;
        public GameObject TipSkillInfoList3_3Go;
        public RectTransform  Rect_TipSkillInfoList3;
        /// <summary>
        /// Wrappers over the three skill-tier objects, created in BeforeInit from the matching
        /// ...Go fields. Skill types 1 to 4 and 6 fill these with tier numbers 1, 2 and 3 instead
        /// of building generic rows in SkillInfoList. The parent of the first tier is what gets
        /// shown or hidden as a block.
        /// </summary>
        public TipSkillInfoList3 TipSkillInfoList3_1;
        public TipSkillInfoList3 TipSkillInfoList3_2;
        public TipSkillInfoList3 TipSkillInfoList3_3;
        public TextMeshProUGUI   Text_SkillInfoDesc;
        public GameObject BuffTitle;
        public RectTransform   BuffInfoList;
        public GameObject BuffInfo;
        public GameObject EquipmentBuffTitle;
        public RectTransform   EquipmentBuffInfoList;
        public GameObject EquipmentBuffInfo;
        public GameObject TroopBuffTitle;
        public RectTransform TroopBuffInfoList;
        public GameObject TroopTalentSkillInfo;
        public GameObject TroopSkillInfo;
        public GameObject FanilyBuffTitle;
        public RectTransform   FanilyBuffInfoList;
        public GameObject FanilyBuffInfo;
        public RectTransform   SummonedTitle;
        public RectTransform   SummonedInfo;
        public GameObject MinionItem;
        public RectTransform   TalentInfoRect;
        public Image  TalentIconImage;
        public TextMeshProUGUI   TalentName;
        public TextMeshProUGUI   TalentDesc;
        public RectTransform   RealmInfoRect;
        public RectTransform   RealmDescInfoRect;
        public Image  RealmIconImage;
        public TextMeshProUGUI   RealmName;
        public TextMeshProUGUI   RealmDesc;
        public RectTransform   FamilyInfoRect;
        public RectTransform   FamilyDescInfoRect;
        public Image   FamilyIconImage;
        public TextMeshProUGUI   FamilyName;
        public TextMeshProUGUI   FamilyDesc;
        public RectTransform   ResistInfoRect;
        public Image  ResistIconImage;
        public TextMeshProUGUI   ResisitDesc;
        public TextMeshProUGUI   ResisitRoundText;
		public GameObject WorldBossHeroTipObj;
        /// <summary>
        /// Obtained in BeforeInit from WorldBossHeroTipObj. Each update hides it first and only
        /// calls RefreshTip when the panel type is 11 and the unit id is not -1.
        /// </summary>
        public TipWorldBossHeroTip worldBossHeroTip;

        /// <summary>
        /// Cached lazily by SetPoolX and SetVisible, not by SetMonoSkin. The delayed positioning at
        /// the end of OnResetPos writes anchors and anchoredPosition through this field before it
        /// calls SetVisible.
        /// </summary>
        private RectTransform rectTransform;
        /// <summary>
        /// Receives the localized mana-speed label that GetManaSpeedKey chooses from the unit's max
        /// power. It is bound by name in SetMonoSkin like the public fields.
        /// </summary>
        private TextMeshProUGUI manaSpeed;
        /// <summary>
        /// Scratch multiplier shared by InitSkillInfo and the talent and realm sections. Each
        /// impact first sets it to its buffTime, when its type is in one of the per-turn lists and
        /// buffTime is above 0, or else to 1. That value is then multiplied into the displayed
        /// number, and the next impact overwrites it, so no value carries over between impacts.
        /// </summary>
        private int impactWave;

        /// <summary>
        /// Units whose target effect ChkTargetAndPlayEffect started. SetPoolX plays
        /// TargetEffectType.None on each of them and empties the list, so highlights end when the
        /// panel is parked.
        /// </summary>
        private List<IBattleUnit> targetEffectList = new List<IBattleUnit>();
        /// <summary>
        /// Profession icon names indexed by getRelation() minus one, so relation values must lie
        /// between 1 and 5. A relation of 3 picks the third name. The icons load from
        /// IconType.Style.
        /// </summary>
        List<string> IconList = new List<string> { "Icon_professional_red", "Icon_professional_green", "Icon_professional_blue", "Icon_professional_purple", "Icon_professional_gold" };
        /// <summary>
        /// Runs from AfterSetMonoSkin after SetMonoSkin has filled the element fields. It has to
        /// come after that binding because the star list, the three tier wrappers and
        /// worldBossHeroTip are all built from objects found there.
        /// </summary>
        private void BeforeInit()
        {
            StarList = new List<GameObject>
            {
                Image0,
                Image1,
                Image2,
                Image3,
                Image4
            };

            TipSkillInfoList3_1 = new TipSkillInfoList3(TipSkillInfoList3_1Go);
            TipSkillInfoList3_2 = new TipSkillInfoList3(TipSkillInfoList3_2Go);
            TipSkillInfoList3_3 = new TipSkillInfoList3(TipSkillInfoList3_3Go);

            worldBossHeroTip = TipWorldBossHeroTip.GetByComponent(WorldBossHeroTipObj);
        }

        /// <summary>
        /// Fills every section for an enemy. The round counter is shown, and skill targets are
        /// chosen from living player-side humans. type is a panel mode: 11 enables the world-boss
        /// block. The method ends with OnResetPos(-350), which anchors the panel to the top of its
        /// parent instead of the bottom.
        /// </summary>
        public void OnUpdateEnemy(BattleEnemy data, int type = 0)
        {
            // The round image and text belong only to the enemy view. OnUpdate hides them, so a
            // reused panel switches correctly between the two kinds of unit.
            gameObject.SetActive(true);
            RoundImage.gameObject.SetActive(true);
            RoundTxt.gameObject.SetActive(true);
            worldBossHeroTip.gameObject.SetActive(false);

            // worldBossHeroTip was hidden just above, so outside this branch it stays hidden for
            // the whole display.
            if (data.HeroID != -1 && type == 11)//世界boss level_id==11
            {
                worldBossHeroTip.RefreshTip(data.HeroID);
            }

            HeroNameText.text = LanguageManager.Instance.GetLanguageText(data.confHero.name);
            // In test mode the name is rebuilt with the hero config serial appended in square
            // brackets after the localized name. Config entries can then be identified on screen.
            if (GameConfigManager.Instance.TestPattern)
            {
                HeroNameText.text = string.Format("{0}[{1}]", LanguageManager.Instance.GetLanguageText(data.confHero.name), data.GetConfSn);
            }

            // Headers and the skill block start hidden. Each section below turns its own header
            // back on only when it actually adds a row, so empty sections stay collapsed.
            SkillInfo.SetActive(false);
            BuffTitle.SetActive(false);
            FanilyBuffTitle.SetActive(false);
            SkillNameText.transform.parent.gameObject.SetActive(false);
            // A hero with star 3 lights indices 0, 1 and 2 and hides 3 and 4. A star value above 5
            // lights all five, and 0 or less hides them all.
            for (int i = 0; i < StarList.Count; i++)
            {
                StarList[i].SetActive(i < data.confHero.star);
            }
            // Units with a max power of 0 or less skip the whole active-skill block. Its parent
            // stays hidden from the reset above.
            if (data.getMaxPower() > 0)
            {
                SkillNameText.transform.parent.gameObject.SetActive(true);
                // The result of ConfSkill.Get is dereferenced at once, so the unit's skill id must
                // resolve to a config entry before this block runs.
                ConfSkill confSkill = ConfSkill.Get(data.GetSkillId());
                SkillNameText.text = LanguageManager.Instance.GetLanguageText(confSkill.name);
                // Runs before the type branches and is given SkillInfo as the row template. The
                // generic-row path in InitSkillInfo therefore starts from the template again
                // rather than from rows built for an earlier unit.
                UnityUtil.ClearChildren(SkillInfoList, SkillInfo);
                // Skill types 1 to 3 use the three tier views plus a shared description from
                // skillDes[0]. Type 4 shows all three tiers without the description. Type 6 shows
                // only tiers 1 and 2. Any other type falls back to one generic row per impact in
                // SkillInfoList, with the tier block hidden.
                if (confSkill.skillType == 1 || confSkill.skillType == 2 || confSkill.skillType == 3)
                {
                    SkillInfoList.gameObject.SetActive(false);
                    TipSkillInfoList3_1.transform.parent.gameObject.SetActive(true);
                    Text_SkillInfoDesc.transform.parent.gameObject.SetActive(true);
                    TipSkillInfoList3_3.gameObject.SetActive(true);
                    Text_SkillInfoDesc.text = LanguageManager.Instance.GetLanguageText(confSkill.skillDes[0]);
                    TipSkillInfoList3_1.Init(confSkill, 1, data);
                    TipSkillInfoList3_2.Init(confSkill, 2, data);
                    TipSkillInfoList3_3.Init(confSkill, 3, data);
                }
                else if (confSkill.skillType == 4)
                {
                    SkillInfoList.gameObject.SetActive(false);
                    TipSkillInfoList3_1.transform.parent.gameObject.SetActive(true);
                    Text_SkillInfoDesc.transform.parent.gameObject.SetActive(false);
                    TipSkillInfoList3_3.gameObject.SetActive(true);
                    TipSkillInfoList3_1.Init(confSkill, 1, data);
                    TipSkillInfoList3_2.Init(confSkill, 2, data);
                    TipSkillInfoList3_3.Init(confSkill, 3, data);
                }
                else if (confSkill.skillType == 6)
                {
                    SkillInfoList.gameObject.SetActive(false);
                    TipSkillInfoList3_1.transform.parent.gameObject.SetActive(true);
                    Text_SkillInfoDesc.transform.parent.gameObject.SetActive(false);
                    // For type 6, an Impact303 resist buff's attacked count is passed to both
                    // visible tiers. The tiers can then reflect the current rotation step. Without
                    // that buff they use their default Init.
                    BattleBuff resistBuff = data.GetResistBuff((int)ImpactType.Impact303_SkillRotation);
                    if (resistBuff != null)
                    {
                        TipSkillInfoList3_1.Init(confSkill, 1, data, resistBuff.GetAttackedNum());
                        TipSkillInfoList3_2.Init(confSkill, 2, data, resistBuff.GetAttackedNum());
                        TipSkillInfoList3_3.gameObject.SetActive(false);
                    }
                    else
                    {
                        TipSkillInfoList3_1.Init(confSkill, 1, data);
                        TipSkillInfoList3_2.Init(confSkill, 2, data);
                        TipSkillInfoList3_3.gameObject.SetActive(false);
                    }
                }
                else
                {
                    SkillInfoList.gameObject.SetActive(true);
                    TipSkillInfoList3_1.transform.parent.gameObject.SetActive(false);
                    // Enemy-side impacts come first, then friend-side ones. This order is the row
                    // order InitSkillInfo produces, and it decides which impact reuses the
                    // template row.
                    List<int> totalImpact = confSkill.impactEnemy.Concat(confSkill.impactFriend).ToList();
                    InitSkillInfo(totalImpact, data);
                }
                
                // For an enemy tip, the candidate targets are the living player-side humans that
                // the battle info exposes for target selection. OnUpdate passes living enemies
                // instead.
                ChkTargetAndPlayEffect(confSkill, HotSingleton<BattleManager>.Instance.battleInfo.getAliveHerosHumanForSelectTarget());
                CommonUtil.SetHeroSkillIcon(BuffIconImage, confSkill.icon);
                // GetManaSpeedKey matches exact max-power values only. For example, 800 returns
                // the fast label key, while 900 returns string.Empty.
                string manaSpeedKey = GetManaSpeedKey(data.getMaxPower());
                manaSpeed.text = LanguageManager.Instance.GetLanguageText(manaSpeedKey);
                Text_SpecialSkillLevel1.text = data.getSkillLevel().ToString();
                // The skill level text turns yellow-green when equipment raised the level and is
                // set back to white otherwise. A reused panel never keeps the tint from the
                // previous unit.
                if (data.IsAddEquipmentSkillLevel())
                {
                    Text_SpecialSkillLevel1.color = new Color(0.67f, 1, 0.2f);
                }
                else
                {
                    Text_SpecialSkillLevel1.color = new Color(1, 1, 1);
                }
            }

            // The equipment section is reset and hidden, then rebuilt. Its title is switched on by
            // the first configured skill, so an item without skills leaves the section hidden.
            UnityUtil.ClearChildren(EquipmentBuffInfoList, EquipmentBuffInfo);
            EquipmentBuffInfo.SetActive(false);
            EquipmentBuffTitle.SetActive(false);
            EquipmentSData equipmentSData = data.GetEquipmentSData();
            if (equipmentSData != null)
            {
                //装备，即符石的技能
                for (int i = 1; i <= equipmentSData.Rank; i++)
                {
                    int impactId = ConfigUtil.GetFieldValue <int>(equipmentSData.ConfArtifacts, string.Format("skill{0}", i));
                    if (impactId > 0)
                    {
                        if(!EquipmentBuffTitle.activeSelf)
                        {
                            EquipmentBuffTitle.SetActive(true);
                        }
                        HotConfArtifactSkill confImpact = HotConfArtifactSkill.Get(impactId);
                        TipBuffInfo tipBuffInfo;
                        if (i == 0)
                        {
                            tipBuffInfo = TipBuffInfo.GetByComponent(EquipmentBuffInfo);
                        }
                        else
                        {
                            // Clones the hidden template row. SetParent with worldPositionStays
                            // false keeps the clone's local layout values, so it lines up inside
                            // the list like the template.
                            GameObject row = UnityEngine.Object.Instantiate(EquipmentBuffInfo);
                            tipBuffInfo = TipBuffInfo.GetByComponent(row);
                            row.transform.SetParent(EquipmentBuffInfoList, false);
                        }
                        tipBuffInfo.gameObject.SetActive(true);
                        tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, confImpact.buffIcon);
                        // The description comes from HotBattleUtils.GetArtifactSkillDesc. The
                        // row's layout is then rebuilt at once, so its height fits the new text
                        // before the list around it is measured.
                        tipBuffInfo.BuffDesText.text = HotBattleUtils.GetArtifactSkillDesc(confImpact, false);
                        LayoutRebuilder.ForceRebuildLayoutImmediate(tipBuffInfo.gameObject.GetComponent<RectTransform>());
                    }
                }
            }

            // Family section: only visible buffs with buffType 4 appear here. The general buff
            // loop below excludes that type, so each family buff is listed once.
            UnityUtil.ClearChildren(FanilyBuffInfoList, FanilyBuffInfo);//家族技能
            FanilyBuffInfo.SetActive(false);
            FanilyBuffTitle.SetActive(false);
            for (int i = 0; i < data.getBuffs().Count; i++)
            {
                BattleBuff battleBuff = data.getBuffs()[i];
                if (battleBuff.getConf().hide != 1 && battleBuff.getConf().buffType == 4)
                {
                    if (!FanilyBuffTitle.activeSelf)
                    {
                        FanilyBuffTitle.SetActive(true);
                    }
                    TipBuffInfo tipBuffInfo;
                    // Index 0 of getBuffs fills the template row itself. Matches at any other
                    // index get a clone parented to FanilyBuffInfoList.
                    if (i == 0)
                    {
                        tipBuffInfo = TipBuffInfo.GetByComponent(FanilyBuffInfo);
                    }
                    else
                    {
                        GameObject row = UnityEngine.Object.Instantiate(FanilyBuffInfo);
                        tipBuffInfo = TipBuffInfo.GetByComponent(row);
                        row.transform.SetParent(FanilyBuffInfoList, false);
                    }
                    tipBuffInfo.gameObject.SetActive(true);
                    tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Alchemy, battleBuff.getIcon());
                    // Appends the number of enemy-side team members in this hero's family, taken
                    // from FamilyTeamEnemyDic. The dictionary must contain confHero.family, or the
                    // indexer throws.
                    tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("family_tip_battle_member_count", HotSingleton<BattleManager>.Instance.battleInfo.FamilyTeamEnemyDic[data.confHero.family].Count));
                    LayoutRebuilder.ForceRebuildLayoutImmediate(tipBuffInfo.gameObject.GetComponent<RectTransform>());
                }
            }

            UnityUtil.ClearChildren(BuffInfoList, BuffInfo);//加载已有的buff列表
            BuffInfo.SetActive(false);
            BuffTitle.SetActive(false);
            // Starts from the unit's regular buffs and then appends up to six resist buffs fetched
            // by type, in the order 275, 284, 288, 303, 344 and 518. That order is the row order
            // shown after the regular buffs. A missing type just adds nothing.
            List<BattleBuff> totalBuffs = new List<BattleBuff>();
            totalBuffs.AddRange(data.getBuffs());
            BattleBuff assistBuff = data.GetResistBuff((int)ImpactType.Impact275);
            if (assistBuff != null)
            {
                totalBuffs.Add(assistBuff);
            }
            BattleBuff leaveBuff = data.GetResistBuff((int)ImpactType.Impact284_VanishOrAtkBuffAdd);
            if (leaveBuff !=null)
            {
                totalBuffs.Add(leaveBuff);
            }
            BattleBuff beatedhurtBuff = data.GetResistBuff((int)ImpactType.Impact288_ChangeSkillTarget);
            if (beatedhurtBuff != null)
            {
                totalBuffs.Add(beatedhurtBuff);
            }
            BattleBuff passAttackBuff = data.GetResistBuff((int)ImpactType.Impact303_SkillRotation);
            if (passAttackBuff != null)
            {
                totalBuffs.Add(passAttackBuff);
            }
            BattleBuff workGrowBuff = data.GetResistBuff((int)ImpactType.Impact344_CurseBuff);
            if (workGrowBuff != null)
            {
                totalBuffs.Add(workGrowBuff);
            }
            BattleBuff impactIndexBuff = data.GetResistBuff((int)ImpactType.Impact518_GrowthMechanism);
            if (impactIndexBuff != null)
            {
                totalBuffs.Add(impactIndexBuff);
            }
            for (int i = 0; i < totalBuffs.Count; i++)
            {
                BattleBuff battleBuff = totalBuffs[i];
                // Buffs with hide 1 are skipped, except Impact518, which is always listed.
                // Family-type buffs (buffType 4) were handled by the family section above and are
                // left out here.
                if (battleBuff.getConf().hide != 1 || battleBuff.getConf().type == (int)ImpactType.Impact518_GrowthMechanism)
                {
                    if (battleBuff.getConf().buffType != 4)//家族职业类型
                    {
                        if (!BuffTitle.activeSelf)
                        {
                            BuffTitle.SetActive(true);
                        }
                        TipBuffInfo tipBuffInfo;
                        // Position 0 of the combined list reuses the BuffInfo template itself.
                        // Every later shown buff gets a clone under BuffInfoList.
                        if (i == 0)
                        {
                            tipBuffInfo = TipBuffInfo.GetByComponent(BuffInfo);
                        }
                        else
                        {
                            GameObject row = UnityEngine.Object.Instantiate(BuffInfo);
                            tipBuffInfo = TipBuffInfo.GetByComponent(row);
                            row.transform.SetParent(BuffInfoList, false);
                        }
                        tipBuffInfo.gameObject.SetActive(true);
                        tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, battleBuff.getIcon());
                        // Branches are tested top to bottom, and the first match sets the text.
                        // Type-specific cases come before the general rules for buffType 6 or hide
                        // 2, stacking, and unremovable buffs. A new special type therefore has to
                        // be placed above those rules to take effect. This first case adds the
                        // left count to DEF_BUFF entries whose data6 is 2.
                        if (battleBuff.getConf().type == (int)ImpactType.DEF_BUFF && battleBuff.getConf().data6 == 2)//世界Boss技能封印描述
                        {
                            tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("battle_tips_countleft", battleBuff.GetLeftCountNum()));
                        }
                        else if(battleBuff.getConf().type == (int)ImpactType.Impact275)//眩晕介绍
                        {
                            // The stun, silence and skill-lock resist entries show only the
                            // localized template filled with the attacked count. There is no
                            // general description or round text.
                            tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText("buff_des_buff_5351", battleBuff.GetAttackedNum());
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact288_ChangeSkillTarget)//沉默介绍
                        {
                            tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText("buff_des_time", battleBuff.GetAttackedNum());
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact284_VanishOrAtkBuffAdd)//锁技能介绍
                        {
                            // The enemy tip uses key impact_des_19005 here, while OnUpdate uses
                            // impact_des_19004 for the same type.
                            tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText("impact_des_19005", battleBuff.GetAttackedNum());
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact303_SkillRotation)//猫与招财蛇介绍，添加描述
                        {
                            // The parity of the attacked count picks the tip: 4 attacks shows
                            // buffTip2, 5 shows buffTip3, and 0 counts as even.
                            if (battleBuff.GetAttackedNum() % 2 == 0)
                            {
                                tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(battleBuff.getConf().buffTip2);
                            }
                            else
                            {
                                tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(battleBuff.getConf().buffTip3);
                            }
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact344_CurseBuff)//血战周减伤buffTip
                        {
                            // buffTip2 is used as a format template with the attacked count as its
                            // argument, not as fixed text.
                            tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(battleBuff.getConf().buffTip2, battleBuff.GetAttackedNum());
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact487_FireShield)
                        {
                            // Shows the localized hit count followed by the localized rounds-left
                            // text for this buff.
                            tipBuffInfo.BuffDesText.text = tipBuffInfo.BuffDesText.text= string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText("battle_tips_hit_count", battleBuff.GetAttackedNum()), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", battleBuff.GetRound()));
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact490_CriticalDamageTimes)
                        {
                            // Critical-damage-times buffs show their description plus the number
                            // of uses left, like the DEF_BUFF case above.
                            tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("battle_tips_countleft", battleBuff.GetLeftCountNum()));
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact494_LureDebuff)
                        {
                            tipBuffInfo.BuffDesText.text = string.Format("{0}", battleBuff.GetDesc(data));
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact507_MartyrBuff)
                        {
                            // A nonzero left count switches to the third icon and tip. At 0, the
                            // second icon and tip are shown, followed by the rounds left.
                            if (battleBuff.GetLeftCountNum() != 0)
                            {
                                tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, battleBuff.getConf().buffIcon3);
                                tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(battleBuff.getConf().buffTip3);
                            }
                            else
                            {
                                tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, battleBuff.getConf().buffIcon2);
                                tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText(battleBuff.getConf().buffTip2), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", battleBuff.GetRound()));
                            }
                            
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact518_GrowthMechanism)
                        {
                            // The growth buff always shows its base icon and description, even
                            // when hide is 1, because of the exception in the visibility check
                            // above.
                            tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, battleBuff.getConf().buffIcon);
                            tipBuffInfo.BuffDesText.text = battleBuff.GetDesc(data);
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact544_SuckBloodDebuff)
                        {
                            // For Impact544, data1 equal to 1 leaves out the rounds-left text, and
                            // other values include it. In both cases IsProtectFromClear inserts
                            // the unremovable note right after the description.
                            if (battleBuff.getConf().data1 == 1)
                            {
                                if (battleBuff.IsProtectFromClear)
                                {
                                    tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("impact_des_5559_unclear"));
                                }
                                else
                                {
                                    tipBuffInfo.BuffDesText.text = string.Format("{0}", battleBuff.GetDesc(data));
                                }
                            }
                            else if (battleBuff.IsProtectFromClear)
                            {
                                tipBuffInfo.BuffDesText.text = string.Format("{0}{1}{2}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("impact_des_5559_unclear"), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", battleBuff.GetRound()));
                            }
                            else
                            {
                                tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", battleBuff.GetRound()));
                            }
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact558_CursedCoinBuff)
                        {
                            // A left count of 2 picks buffIcon2 and 3 picks buffIcon3. Any other
                            // count keeps buffIcon, replacing the icon already loaded for the row.
                            int leftCount = battleBuff.GetLeftCountNum();
                            string buffIcon = battleBuff.getConf().buffIcon;
                            if (leftCount == 2)
                            {
                                buffIcon = battleBuff.getConf().buffIcon2;
                            }
                            else if (leftCount == 3)
                            {
                                buffIcon = battleBuff.getConf().buffIcon3;
                            }
                            tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, buffIcon);
                            tipBuffInfo.BuffDesText.text = string.Format("{0}", battleBuff.GetDesc(data));
                        }
                        else if (battleBuff.getConf().buffType == 6 || battleBuff.getConf().hide == 2)//隐藏类型的buff描述不加回合数
                        {
                            tipBuffInfo.BuffDesText.text = string.Format("{0}", battleBuff.GetDesc(data));
                        }
                        else if (battleBuff.getConf().buffAdd == 6)//叠加类型回合数表达形式不同
                        {
                            // Stacking buffs (buffAdd 6) show stacks over data1 in place of the
                            // round count. For example, 2 stacks with data1 5 give "2/5", which
                            // fills the same rounds-left template.
                            string roundText = string.Format("{0}/{1}", battleBuff.AddNumber, battleBuff.getConf().data1);
                            if (battleBuff.IsProtectFromClear)//特殊，无法移除buff
                            {
                                tipBuffInfo.BuffDesText.text = string.Format("{0}{1}{2}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("impact_des_5559_unclear"), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", roundText));
                            }
                            else
                            {
                                tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", roundText));
                            }
                        }
                        else if (battleBuff.IsProtectFromClear)//特殊，无法移除buff
                        {
                            tipBuffInfo.BuffDesText.text = string.Format("{0}{1}{2}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("impact_des_5559_unclear"), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", battleBuff.GetRound()));
                        }
                        else
                        {
                            tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", battleBuff.GetRound()));
                        }

                        // Rebuilds this row right after its text changes, so the list can measure
                        // the new height.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(tipBuffInfo.gameObject.GetComponent<RectTransform>());
                    }
                }
            }

            // The summon section is cleared and rebuilt. The MinionItem template is hidden, so
            // only filled rows are visible.
            UnityUtil.ClearChildren(SummonedInfo, MinionItem);
            MinionItem.SetActive(false);
            // GetMinionFullList is read once, and its count decides both whether the section shows
            // and how many entries the loop visits.
            List<BattleMinionData> minionData = data.GetMinionFullList();
            int minionCount = minionData.Count;
            if (minionCount > 0)
            {
                SummonedTitle.gameObject.SetActive(true);
                SummonedInfo.gameObject.SetActive(true);
                for (int i = 0; i < minionCount; i++)
                {
                    BattleMinionData battleMinionData = minionData[i];
                    // Enemy tips list only living minions (HP above 0). OnUpdate lists every
                    // minion, whatever its HP.
                    if (battleMinionData.getHp() > 0)
                    {
                        TipMinionInfo tipMinionInfo;
                        if (i == 1)
                        {
                            tipMinionInfo = TipMinionInfo.GetByComponent(MinionItem);
                        }
                        else
                        {
                            GameObject row = UnityEngine.Object.Instantiate(MinionItem);
                            tipMinionInfo = TipMinionInfo.GetByComponent(row);
                            row.transform.SetParent(SummonedInfo, false);
                        }
                        tipMinionInfo.gameObject.SetActive(true);
                        tipMinionInfo.MinionImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, battleMinionData.Config.icon);
                        // HP shows as current over max, for example "120/300", in orange for enemy
                        // minions. OnUpdate uses green for the player side.
                        tipMinionInfo.MinionHpText.text = string.Format("{0}/{1}", battleMinionData.getHp(), battleMinionData.getMaxHp());
                        tipMinionInfo.MinionHpText.color = new Color(1f, 0.5f, 0f, 1f);
                        tipMinionInfo.UpdateRoundText(battleMinionData);
                        // Each row is moved to the end of SummonedInfo, so rows appear in
                        // minion-list order after any other children.
                        tipMinionInfo.transform.SetAsLastSibling();
                    }
                }
            }
            else
            {
                SummonedTitle.gameObject.SetActive(false);
                SummonedInfo.gameObject.SetActive(false);
            }

            // Resist icons are built before the talent section. OnResetPos later measures
            // ResistInfoRect together with the other blocks.
            SetResistInfo(data);

            TalentInfoRect.gameObject.SetActive(false);
            // A TalentsSkillId of 0 or less hides the talent block. Otherwise the block is shown
            // even when the skill id has no config, and the icon and name are then left unchanged.
            if (data.TalentsSkillId > 0)
            {
                TalentInfoRect.gameObject.SetActive(true);
                ConfSkill confSkill = ConfSkill.Get(data.TalentsSkillId);
                if (confSkill != null)
                {
                    List<int> totalImpact = confSkill.impactEnemy.Concat(confSkill.impactFriend).ToList();
                    // Each impact that has a description overwrites TalentDesc. The text shown
                    // therefore comes from the last described impact, in enemy-then-friend order.
                    for (int i = 0; i < totalImpact.Count; i++)
                    {
                        ConfImpact confImpact = ConfImpact.Get(totalImpact[i]);
                        if (!string.IsNullOrEmpty(confImpact.impactDes))
                        {
                            // Over-time types listed in TipsAddList or in the two extra last-hurt
                            // lists show the total across turns, so buffTime 3 triples the value.
                            // Any other type, or a buffTime of 0, uses 1.
                            if (confImpact.buffTime > 0)
                            {
                                if (GameConstants.TipsAddList.Contains(confImpact.type) || BattleLogicUtils.IMPACT_EXTRA_LASTHURT.Contains(confImpact.type) || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type))
                                {
                                    impactWave = confImpact.buffTime;
                                }
                                else
                                {
                                    impactWave = 1;
                                }
                            }
                            else
                            {
                                impactWave = 1;
                            }
                            // A nonzero num[0] marks a flat value. The shown value is num at skill
                            // level minus one, times impactWave. The first format argument is
                            // talentRate at TalentsSkillLv minus one, so both levels must be at
                            // least 1.
                            if (confImpact.num[0] != 0)
                            {
                                TalentDesc.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, confImpact.talentRate[data.TalentsSkillLv - 1], Mathf.Abs(confImpact.num[data.getSkillLevel() - 1] * impactWave));
                            }
                            else
                            {
                                int impactValue = 0;
                                // Percent types divide rate × attack by 100 using integer
                                // division. A rate of 20 at attack 2000 gives 400, which
                                // impactWave then multiplies.
                                if (confImpact.type == (int)ImpactType.LAST_HURT || confImpact.type == (int)ImpactType.LAST_HURT_ADD)//百分比回血
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 100;
                                    impactValue *= impactWave;
                                }
                                else if (confImpact.type == (int)ImpactType.LAST_HURT_PLUS || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type))//千分比回血
                                {
                                    // Per-mille types divide by 1000. A rate of 150 at attack 2000
                                    // gives 300, and an impactWave of 3 makes it 900. The same
                                    // formula repeats for the dot types listed below.
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (confImpact.type == (int)ImpactType.LAST_HURT_ADD_RATE || confImpact.type == (int)ImpactType.LAST_HURT_LAYER)
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (confImpact.type == (int)ImpactType.Impact334_DotDiffusion)
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (confImpact.type == (int)ImpactType.Impact343_SpecialDot)
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (confImpact.type == (int)ImpactType.Impact360_DirectInjuryDot)
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (confImpact.type == (int)ImpactType.Impact365_DotWithReduceDef)
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (BattleLogicUtils.THOUSAND_LASTHURT_LIST.Contains(confImpact.type))//千分比伤害
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else
                                {
                                    // Types not listed above show the raw rate at skill level
                                    // times impactWave, with no scaling by attack.
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * impactWave;
                                }
                                // Mathf.Abs removes the sign, so negative configured rates are
                                // displayed as positive numbers.
                                TalentDesc.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, confImpact.talentRate[data.TalentsSkillLv - 1], Mathf.Abs(impactValue));
                            }
                        }
                    }
                    TalentIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Alchemy, confSkill.icon);
                    TalentName.text = LanguageManager.Instance.GetLanguageText(confSkill.name);
                }
            }
            else
            {
                TalentInfoRect.gameObject.SetActive(false);
            }

            // The troop header, list and talent row are hidden before the helpers run. Each helper
            // turns them on only when it fills a row, so both helpers may leave the section
            // hidden.
            TroopBuffTitle.SetActive(false);
            TroopBuffInfoList.gameObject.SetActive(false);
            TroopTalentSkillInfo.SetActive(false);
            OnInitEnemyTroopSkillInfo(data); //部队技

            OnInitTroopTalentSkillInfo(data);
            OnInitRealm(data);
            OnInitFamilyResist(data);

            // IconList is indexed by relation minus one, so getRelation() must return a value from
            // 1 to 5.
            RelutionImg.sprite = ReplaceAssetManager.LoadSprite(IconType.Style, IconList[data.getRelation() - 1]);//加载职业图标
            // Only enemies fill the round counter. OnUpdate keeps RoundTxt hidden.
            RoundTxt.text = data.round.ToString();

            // Assist values are never shown on enemy tips. OnUpdate shows them only for type 15.
            Rect_Assist.SetActive(false);
            // Current HP includes the shield. 800 HP with a 200 shield shows "1000/" before the
            // max HP text.
            HpCurTxt.text = string.Format("{0}/", data.getHp() + data.getShieldHp());
            HpTotalTxt.text = data.getMaxHp().ToString();
            // The value returned by HotBattleUtils.getDef is reduced by ceil(base defence ×
            // uniformRatio / 100). For example, a ratio of 15 on base 333 subtracts ceil(49.95) =
            // 50. The remainder is shown as a signed bonus next to the base defence.
            int curDef = HotBattleUtils.getDef(data, out int uniformRatio, false) - Mathf.CeilToInt(data.getDef() * (uniformRatio / 100f));
            // A positive value shows with a plus in yellow-green, a negative one in red with its
            // own minus, and 0 as empty text. The same three-way rule applies to attack below.
            if (curDef > 0)
            {
                DefendCurTxt.text = string.Format("+{0}", curDef);
                DefendCurTxt.color = new Color(0.67f, 1, 0.2f);
            }
            else if (curDef < 0)
            {
                DefendCurTxt.text = string.Format("{0}", curDef);
                DefendCurTxt.color = new Color(0.96f, 0.33f, 0.33f);
            }
            else
            {
                DefendCurTxt.text = "";
            }
            DefendTotalTxt.text = string.Format("{0}", data.getDef());

            // The attack bonus is the modified attack minus the base attack. 1250 against a base
            // of 1000 shows "+250", and 900 shows "-100".
            int numAtk = HotBattleUtils.getAtk(data, false) - data.getAtk();
            if (numAtk > 0)
            {
                AtkCurTxt.text = string.Format("+{0}", numAtk);
                AtkCurTxt.color = new Color(0.67f, 1, 0.2f);
            }
            else if (numAtk < 0)
            {
                AtkCurTxt.text = string.Format("{0}", numAtk);
                AtkCurTxt.color = new Color(0.96f, 0.33f, 0.33f);
            }
            else
            {
                AtkCurTxt.text = "";
            }
            AtkTotalTxt.text = data.getAtk().ToString();
            // A negative distance selects the top-anchored placement branch in OnResetPos, instead
            // of the bottom anchoring used for heroes.
            OnResetPos(-350);
        }

        /// <summary>
        /// Checks the skill's target ids from targetEnemy, targetEnemy2 and targetEnemy3, in that
        /// order. It acts only on the first id found in GameConstants.DisableSelectTarget and then
        /// stops. Candidates come from HotBattleUtils.SelectTargets4UI over allTargets.
        /// </summary>
        private void ChkTargetAndPlayEffect(ConfSkill skill, List<BattleHuman> allTargets)
        {
            List<int> totalItems = skill.targetEnemy.Concat(skill.targetEnemy2).ToList();
            totalItems = totalItems.Concat(skill.targetEnemy3).ToList();
            for (int i = 0; i < totalItems.Count; i++)
            {
                int target = totalItems[i];
                if (GameConstants.DisableSelectTarget.Contains(target))
                {
                    //BattleHuman.SelectTargets只会选择一个，在战前在客户端模拟BattleHuman.SelectTargets不方便，所以直接全部加上。
                    List<BattleHuman> multTargets = HotBattleUtils.SelectTargets4UI(allTargets,target);
                    // When the first matching id has no candidates, the search ends without trying
                    // later ids.
                    if (multTargets.Count == 0)
                    {
                        break;
                    }
                    else if (multTargets.Count == 1)
                    {
                        // A single candidate gets the Certain effect, and several candidates each
                        // get Random. Units without a UI object are logged and skipped.
                        IBattleUnit btUnit = multTargets[0].GetUI();
                        if (btUnit != null)
                        {
                            // Recording the unit lets SetPoolX switch its effect off when the
                            // panel is parked.
                            targetEffectList.Add(btUnit);
                            btUnit.PlayTargetEffect(TargetEffectType.Certain);
                        }
                        else
                        {
                            LogUtil.LogError("目标的GetUI()为空");
                        }
                        break;
                    }
                    else
                    {
                        for (int m = 0; m < multTargets.Count; m++)
                        {
                            IBattleUnit btUnit = multTargets[m].GetUI();
                            if (btUnit != null)
                            {
                                targetEffectList.Add(btUnit);
                                btUnit.PlayTargetEffect(TargetEffectType.Random);
                            }
                            else
                            {
                                LogUtil.LogError("目标的GetUI()为空");
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills every section for a player hero. Round counters are hidden, and skill targets are
        /// chosen from living enemies. type 11 enables the world-boss block, and type 15 shows
        /// assist stats. Ends with OnResetPos at its default distance, which anchors the panel to
        /// the bottom of its parent.
        /// </summary>
        public void OnUpdate(BattleHeroData data, int type = 0)
        {
            gameObject.SetActive(true);
            RoundImage.gameObject.SetActive(false);
            RoundTxt.gameObject.SetActive(false);
            worldBossHeroTip.gameObject.SetActive(false);

            if (data.DheroData.Dhero.id != -1 && type == 11)//世界boss level_id==11
            {
                worldBossHeroTip.RefreshTip(data.DheroData.Dhero.id);
            }

            HeroNameText.text = LanguageManager.Instance.GetLanguageText(data.confHero.name);
            if (GameConfigManager.Instance.TestPattern)
            {
                HeroNameText.text = string.Format("{0}[{1}]", LanguageManager.Instance.GetLanguageText(data.confHero.name), data.GetConfSn);
            }
            SkillInfo.SetActive(false);
            BuffTitle.SetActive(false);
            FanilyBuffTitle.SetActive(false);
            SkillNameText.transform.parent.gameObject.SetActive(false);
            for (int i = 0; i < StarList.Count; i++)
            {
                StarList[i].SetActive(i < data.confHero.star);
            }
            // Same skill-block rules as OnUpdateEnemy: units with a max power of 0 or less show no
            // active skill.
            if (data.getMaxPower() > 0)
            {
                SkillNameText.transform.parent.gameObject.SetActive(true);
                ConfSkill confSkill = ConfSkill.Get(data.GetSkillId());
                SkillNameText.text = LanguageManager.Instance.GetLanguageText(confSkill.name);
                UnityUtil.ClearChildren(SkillInfoList, SkillInfo);
                if (confSkill.skillType == 1 || confSkill.skillType == 2 || confSkill.skillType == 3)
                {
                    SkillInfoList.gameObject.SetActive(false);
                    TipSkillInfoList3_1.transform.parent.gameObject.SetActive(true);
                    Text_SkillInfoDesc.transform.parent.gameObject.SetActive(true);
                    TipSkillInfoList3_3.gameObject.SetActive(true);
                    Text_SkillInfoDesc.text = LanguageManager.Instance.GetLanguageText(confSkill.skillDes[0]);
                    TipSkillInfoList3_1.Init(confSkill, 1, data);
                    TipSkillInfoList3_2.Init(confSkill, 2, data);
                    TipSkillInfoList3_3.Init(confSkill, 3, data);
                }
                else if (confSkill.skillType == 4)
                {
                    SkillInfoList.gameObject.SetActive(false);
                    TipSkillInfoList3_1.transform.parent.gameObject.SetActive(true);
                    Text_SkillInfoDesc.transform.parent.gameObject.SetActive(false);
                    TipSkillInfoList3_3.gameObject.SetActive(true);
                    TipSkillInfoList3_1.Init(confSkill, 1, data);
                    TipSkillInfoList3_2.Init(confSkill, 2, data);
                    TipSkillInfoList3_3.Init(confSkill, 3, data);
                }
                else if (confSkill.skillType == 6)
                {
                    SkillInfoList.gameObject.SetActive(false);
                    TipSkillInfoList3_1.transform.parent.gameObject.SetActive(true);
                    // For type 6 the hero view sets the description text from skillDes[0]. Only
                    // the first two tiers are kept visible below.
                    Text_SkillInfoDesc.text = LanguageManager.Instance.GetLanguageText(confSkill.skillDes[0]);
                    BattleBuff resistBuff = data.GetResistBuff((int)ImpactType.Impact303_SkillRotation);
                    if (resistBuff != null)
                    {
                        TipSkillInfoList3_1.Init(confSkill, 1, data, resistBuff.GetAttackedNum());
                        TipSkillInfoList3_2.Init(confSkill, 2, data, resistBuff.GetAttackedNum());
                        TipSkillInfoList3_3.gameObject.SetActive(false);
                    }
                    else
                    {
                        TipSkillInfoList3_1.Init(confSkill, 1, data);
                        TipSkillInfoList3_2.Init(confSkill, 2, data);
                        TipSkillInfoList3_3.gameObject.SetActive(false);
                    }
                }
                else
                {
                    SkillInfoList.gameObject.SetActive(true);
                    TipSkillInfoList3_1.transform.parent.gameObject.SetActive(false);
                    List<int> totalImpact = confSkill.impactEnemy.Concat(confSkill.impactFriend).ToList();
                    InitSkillInfo(totalImpact, data);
                }
                
                // The hero's targets are picked among living enemy-side humans, so
                // ChkTargetAndPlayEffect highlights enemies.
                ChkTargetAndPlayEffect(confSkill, HotSingleton<BattleManager>.Instance.battleInfo.getAliveEnemiesHumanForSelectTarget());
                CommonUtil.SetHeroSkillIcon(BuffIconImage, confSkill.icon);
                string manaSpeedKey = GetManaSpeedKey(data.getMaxPower());
                manaSpeed.text = LanguageManager.Instance.GetLanguageText(manaSpeedKey);
                Text_SpecialSkillLevel1.text = data.getSkillLevel().ToString();
                if (data.IsAddEquipmentSkillLevel())
                {
                    Text_SpecialSkillLevel1.color = new Color(0.67f, 1, 0.2f);
                }
                else
                {
                    Text_SpecialSkillLevel1.color = new Color(1, 1, 1);
                }
            }

            UnityUtil.ClearChildren(EquipmentBuffInfoList, EquipmentBuffInfo);
            EquipmentBuffInfo.SetActive(false);
            EquipmentBuffTitle.SetActive(false);
            EquipmentSData equipmentSData = data.GetEquipmentSData();
            // Equipment skills are read the same way as on the enemy path: fields skill1 to
            // skill{Rank}, skipping ids of 0 or less.
            if (equipmentSData != null)//英雄装备技能，又称为符石技能
            {
                for (int i = 1; i <= equipmentSData.Rank; i++)
                {
                    int impactId = ConfigUtil.GetFieldValue<int>(equipmentSData.ConfArtifacts, string.Format("skill{0}", i));
                    if (impactId > 0)
                    {
                        if (!EquipmentBuffTitle.activeSelf)
                        {
                            EquipmentBuffTitle.SetActive(true);
                        }
                        HotConfArtifactSkill confImpact = HotConfArtifactSkill.Get(impactId);
                        TipBuffInfo tipBuffInfo;
                        if (i == 0)
                        {
                            tipBuffInfo = TipBuffInfo.GetByComponent(EquipmentBuffInfo);
                        }
                        else
                        {
                            GameObject row = UnityEngine.Object.Instantiate(EquipmentBuffInfo);
                            tipBuffInfo = TipBuffInfo.GetByComponent(row);
                            row.transform.SetParent(EquipmentBuffInfoList, false);
                        }
                        tipBuffInfo.gameObject.SetActive(true);
                        tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, confImpact.buffIcon);
                        tipBuffInfo.BuffDesText.text = HotBattleUtils.GetArtifactSkillDesc(confImpact, false);
                        LayoutRebuilder.ForceRebuildLayoutImmediate(tipBuffInfo.gameObject.GetComponent<RectTransform>());
                    }
                }
            }

            UnityUtil.ClearChildren(FanilyBuffInfoList, FanilyBuffInfo);
            FanilyBuffInfo.SetActive(false);
            FanilyBuffTitle.SetActive(false);
            // Family buffs on the hero side count members through FamilyTeamHeroDic rather than
            // the enemy dictionary.
            for (int i = 0; i < data.getBuffs().Count; i++)
            {
                BattleBuff battleBuff = data.getBuffs()[i];
                if (battleBuff.getConf().hide!=1 && battleBuff.getConf().buffType == 4)
                {
                    if (!FanilyBuffTitle.activeSelf)
                    {
                        FanilyBuffTitle.SetActive(true);
                    }
                    TipBuffInfo tipBuffInfo;
                    if (i == 0)
                    {
                        tipBuffInfo = TipBuffInfo.GetByComponent(FanilyBuffInfo);
                    }
                    else
                    {
                        GameObject row = UnityEngine.Object.Instantiate(FanilyBuffInfo);
                        tipBuffInfo = TipBuffInfo.GetByComponent(row);
                        row.transform.SetParent(FanilyBuffInfoList, false);
                    }
                    tipBuffInfo.gameObject.SetActive(true);
                    tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Alchemy, battleBuff.getIcon());
                    // FamilyTeamHeroDic must contain the hero's family, or the indexer throws.
                    tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("family_tip_battle_member_count", HotSingleton<BattleManager>.Instance.battleInfo.FamilyTeamHeroDic[data.confHero.family].Count));
                    LayoutRebuilder.ForceRebuildLayoutImmediate(tipBuffInfo.gameObject.GetComponent<RectTransform>());
                }
            }

            UnityUtil.ClearChildren(BuffInfoList, BuffInfo);
            BuffInfo.SetActive(false);
            BuffTitle.SetActive(false);
            // Same merge order as the enemy path: regular buffs first, then resist buffs of types
            // 275, 284, 288, 303, 344 and 518 when present.
            List<BattleBuff> totalBuffs = new List<BattleBuff>();
            totalBuffs.AddRange(data.getBuffs());
            BattleBuff assistBuff = data.GetResistBuff((int)ImpactType.Impact275);
            if (assistBuff != null)
            {
                totalBuffs.Add(assistBuff);
            }
            BattleBuff leaveBuff = data.GetResistBuff((int)ImpactType.Impact284_VanishOrAtkBuffAdd);
            if (leaveBuff != null)
            {
                totalBuffs.Add(leaveBuff);
            }
            BattleBuff beatedhurtBuff = data.GetResistBuff((int)ImpactType.Impact288_ChangeSkillTarget);
            if (beatedhurtBuff != null)
            {
                totalBuffs.Add(beatedhurtBuff);
            }
            BattleBuff passAttackBuff = data.GetResistBuff((int)ImpactType.Impact303_SkillRotation);
            if (passAttackBuff != null)
            {
                totalBuffs.Add(passAttackBuff);
            }
            BattleBuff workGrowBuff = data.GetResistBuff((int)ImpactType.Impact344_CurseBuff);
            if (workGrowBuff != null)
            {
                totalBuffs.Add(workGrowBuff);
            }
            BattleBuff impactIndexBuff = data.GetResistBuff((int)ImpactType.Impact518_GrowthMechanism);
            if (impactIndexBuff != null)
            {
                totalBuffs.Add(impactIndexBuff);
            }
            for (int i = 0; i < totalBuffs.Count; i++)
            {
                BattleBuff battleBuff = totalBuffs[i];
                if (battleBuff.getConf().hide != 1 || battleBuff.getConf().type == (int)ImpactType.Impact518_GrowthMechanism)
                {
                    if (battleBuff.getConf().buffType != 4)
                    {
                        if (!BuffTitle.activeSelf)
                        {
                            BuffTitle.SetActive(true);
                        }
                        TipBuffInfo tipBuffInfo;
                        if (i == 0)
                        {
                            tipBuffInfo = TipBuffInfo.GetByComponent(BuffInfo);
                        }
                        else
                        {
                            GameObject row = UnityEngine.Object.Instantiate(BuffInfo);
                            tipBuffInfo = TipBuffInfo.GetByComponent(row);
                            row.transform.SetParent(BuffInfoList, false);
                        }
                        tipBuffInfo.gameObject.SetActive(true);
                        tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, battleBuff.getIcon());
                        // The text branches mirror the enemy path, except that the Impact544 and
                        // Impact558 cases are absent here. Those types fall through to the general
                        // rules below.
                        if (battleBuff.getConf().type == (int)ImpactType.DEF_BUFF && battleBuff.getConf().data6 == 2)
                        {
                            tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("battle_tips_countleft", battleBuff.GetLeftCountNum()));
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact275)//眩晕介绍
                        {
                            tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText("buff_des_buff_5351", battleBuff.GetAttackedNum());
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact288_ChangeSkillTarget)//沉默介绍
                        {
                            tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText("buff_des_time", battleBuff.GetAttackedNum());
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact284_VanishOrAtkBuffAdd)//锁技能介绍
                        {
                            // The hero tip uses key impact_des_19004 for this type, whereas the
                            // enemy tip uses impact_des_19005.
                            tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText("impact_des_19004", battleBuff.GetAttackedNum());
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact303_SkillRotation)//猫与招财蛇介绍，添加描述
                        {
                            if (battleBuff.GetAttackedNum() % 2 == 0)
                            {
                                tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(battleBuff.getConf().buffTip2);
                            }
                            else
                            {
                                tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(battleBuff.getConf().buffTip3);
                            }
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact344_CurseBuff)//血战周减伤buffTip
                        {
                            tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(battleBuff.getConf().buffTip2, battleBuff.GetAttackedNum());
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact487_FireShield)
                        {
                            tipBuffInfo.BuffDesText.text = tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText("battle_tips_hit_count", battleBuff.GetAttackedNum()), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", battleBuff.GetRound()));
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact490_CriticalDamageTimes)
                        {
                            tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("battle_tips_countleft", battleBuff.GetLeftCountNum()));
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact494_LureDebuff)
                        {
                            tipBuffInfo.BuffDesText.text = string.Format("{0}", battleBuff.GetDesc(data));
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact507_MartyrBuff)
                        {
                            if (battleBuff.GetLeftCountNum() != 0)
                            {
                                tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, battleBuff.getConf().buffIcon3);
                                tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(battleBuff.getConf().buffTip3);
                            }
                            else
                            {
                                tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, battleBuff.getConf().buffIcon2);
                                tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText(battleBuff.getConf().buffTip2), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", battleBuff.GetRound()));
                            }
                        }
                        else if (battleBuff.getConf().type == (int)ImpactType.Impact518_GrowthMechanism)
                        {
                            tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, battleBuff.getConf().buffIcon);
                            tipBuffInfo.BuffDesText.text = battleBuff.GetDesc(data);
                        }
                        else if (battleBuff.getConf().buffType == 6 || battleBuff.getConf().hide == 2)//隐藏类型的buff描述不加回合数
                        {
                            tipBuffInfo.BuffDesText.text = string.Format("{0}", battleBuff.GetDesc(data));
                        }
                        else if (battleBuff.getConf().buffAdd == 6)
                        {
                            string roundText = string.Format("{0}/{1}", battleBuff.AddNumber, battleBuff.getConf().data1);
                            if (battleBuff.IsProtectFromClear)
                            {
                                tipBuffInfo.BuffDesText.text = string.Format("{0}{1}{2}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("impact_des_5559_unclear"), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", roundText));
                            }
                            else
                            {
                                tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", roundText));
                            }
                        }
                        else if (battleBuff.IsProtectFromClear)
                        {
                            tipBuffInfo.BuffDesText.text = string.Format("{0}{1}{2}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("impact_des_5559_unclear"), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", battleBuff.GetRound()));
                        }
                        else
                        {
                            tipBuffInfo.BuffDesText.text = string.Format("{0}{1}", battleBuff.GetDesc(data), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", battleBuff.GetRound()));
                        }

                        // HURT_REBOUND buffs with data1 3 get a second row under the main one,
                        // using buffIcon2 and buffTip2 filled with the left count. No extra row is
                        // made unless both strings are non-empty.
                        if (battleBuff.getConf().type == (int)ImpactType.HURT_REBOUND && battleBuff.getConf().data1 == 3)
                        {
                            string buffTip2 = battleBuff.getConf().buffTip2;
                            string buffIcon2 = battleBuff.getConf().buffIcon2;
                            if (!string.IsNullOrEmpty(buffTip2) && !string.IsNullOrEmpty(buffIcon2))
                            {
                                // Always cloned and never taken from the template, since the
                                // template may already hold the buff at index 0.
                                GameObject row = UnityEngine.Object.Instantiate(BuffInfo);
                                TipBuffInfo extraBuffInfo = TipBuffInfo.GetByComponent(row);
                                row.transform.SetParent(BuffInfoList, false);
                                extraBuffInfo.gameObject.SetActive(true);
                                extraBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, buffIcon2);
                                extraBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(buffTip2, battleBuff.GetLeftCountNum());
                                LayoutRebuilder.ForceRebuildLayoutImmediate(extraBuffInfo.gameObject.GetComponent<RectTransform>());
                            }
                        }

                        LayoutRebuilder.ForceRebuildLayoutImmediate(tipBuffInfo.gameObject.GetComponent<RectTransform>());
                    }
                }
            }

            RelutionImg.sprite = ReplaceAssetManager.LoadSprite(IconType.Style, IconList[data.getRelation() - 1]);
            HpCurTxt.text = string.Format("{0}/", data.getHp() + data.getShieldHp());
            HpTotalTxt.text = data.getMaxHp().ToString();
            // Defence bonus for heroes: getDef is called without the false flag used on the enemy
            // path, and the uniformRatio share is then subtracted the same way.
            int curDef = HotBattleUtils.getDef(data, out int uniformRatio) - Mathf.CeilToInt(data.getDef() * (uniformRatio / 100f));
            if (curDef > 0)
            {
                DefendCurTxt.text = string.Format("+{0}", curDef);
                DefendCurTxt.color = new Color(0.67f, 1, 0.2f);
            }
            else if (curDef < 0)
            {
                DefendCurTxt.text = string.Format("{0}", curDef);
                DefendCurTxt.color = new Color(0.96f, 0.33f, 0.33f);
            }
            else
            {
                DefendCurTxt.text = "";
            }
            DefendTotalTxt.text = string.Format("{0}", data.getDef());


            int numAtk = HotBattleUtils.getAtk(data, false)-data.getAtk();
            if (numAtk > 0)
            {
                AtkCurTxt.text = string.Format("+{0}", numAtk);
                AtkCurTxt.color = new Color(0.67f, 1, 0.2f);
            } else if (numAtk < 0) {
                AtkCurTxt.text = string.Format("{0}", numAtk);
                AtkCurTxt.color = new Color(0.96f, 0.33f, 0.33f);
            }
            else
            {
                AtkCurTxt.text = "";
            }
            AtkTotalTxt.text = data.getAtk().ToString();
            // Type 15 shows assist attack, defence and HP in brackets, for example "(120)", next
            // to each stat. Other types hide that row.
            if (type == 15)
            {
                Rect_Assist.SetActive(true);
                AtkAssistTxt.text = string.Format("({0})", data.getAssistAtk());
                DefendAssistTxt.text = string.Format("({0})", data.getAssistDef());
                HpAssistTxt.text = string.Format("({0})", data.getAssistHp());
            }
            else
            {
                Rect_Assist.SetActive(false);
            }

            UnityUtil.ClearChildren(SummonedInfo, MinionItem);
            MinionItem.SetActive(false);
            List<BattleMinionData> minionData = data.GetMinionFullList();
            int minionCount = minionData.Count;
            // Unlike the enemy path, every minion gets a row whatever its HP, with the HP text in
            // green.
            if (minionCount > 0)
            {
                SummonedTitle.gameObject.SetActive(true);
                SummonedInfo.gameObject.SetActive(true);
                for (int i = 0; i < minionCount; i++)
                {
                    BattleMinionData battleMinionData = minionData[i];
                    TipMinionInfo tipMinionInfo;
                    if (i == 1)
                    {
                        tipMinionInfo = TipMinionInfo.GetByComponent(MinionItem);
                    }
                    else
                    {
                        GameObject row = UnityEngine.Object.Instantiate(MinionItem);
                        tipMinionInfo = TipMinionInfo.GetByComponent(row);
                        row.transform.SetParent(SummonedInfo, false);
                    }
                    tipMinionInfo.gameObject.SetActive(true);
                    tipMinionInfo.MinionImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, battleMinionData.Config.icon);
                    tipMinionInfo.MinionHpText.text = string.Format("{0}/{1}", battleMinionData.getHp(), battleMinionData.getMaxHp());
                    tipMinionInfo.MinionHpText.color = Color.green;
                    tipMinionInfo.UpdateRoundText(battleMinionData);
                    tipMinionInfo.transform.SetAsLastSibling();
                }
            }
            else
            {
                SummonedTitle.gameObject.SetActive(false);
                SummonedInfo.gameObject.SetActive(false);
            }

            SetResistInfo(data);

            TalentInfoRect.gameObject.SetActive(false);
            // Talent values use the same per-type formulas as on the enemy path, except that
            // Impact334, Impact343 and Impact360 fall to the per-mille list check or to the
            // raw-rate default.
            if (data.TalentsSkillId > 0)
            {
                TalentInfoRect.gameObject.SetActive(true);
                ConfSkill confSkill = ConfSkill.Get(data.TalentsSkillId);
                if (confSkill != null)
                {
                    List<int> totalImpact = confSkill.impactEnemy.Concat(confSkill.impactFriend).ToList();
                    for (int i = 0; i < totalImpact.Count; i++)
                    {
                        ConfImpact confImpact = ConfImpact.Get(totalImpact[i]);
                        if (!string.IsNullOrEmpty(confImpact.impactDes))
                        {
                            if (confImpact.buffTime > 0)
                            {
                                if (GameConstants.TipsAddList.Contains(confImpact.type) || BattleLogicUtils.IMPACT_EXTRA_LASTHURT.Contains(confImpact.type) || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type))
                                {
                                    impactWave = confImpact.buffTime;

                                }
                                else
                                {
                                    impactWave = 1;
                                }
                            }
                            else
                            {
                                impactWave = 1;
                            }
                            if (confImpact.num[0] != 0)
                            {
                                TalentDesc.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, confImpact.talentRate[data.TalentsSkillLv - 1], Mathf.Abs(confImpact.num[data.getSkillLevel() - 1] * impactWave));
                            }
                            else
                            {
                                int impactValue = 0;
                                if (confImpact.type == (int)ImpactType.LAST_HURT || confImpact.type == (int)ImpactType.LAST_HURT_ADD)//百分比回血
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 100;
                                    impactValue *= impactWave;
                                } 
                                else if(confImpact.type == (int)ImpactType.LAST_HURT_PLUS || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type))//千分比回血
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (confImpact.type == (int)ImpactType.LAST_HURT_ADD_RATE || confImpact.type == (int)ImpactType.LAST_HURT_LAYER)
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (confImpact.type == (int)ImpactType.Impact365_DotWithReduceDef)
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (BattleLogicUtils.THOUSAND_LASTHURT_LIST.Contains(confImpact.type))//千分比伤害
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * impactWave;
                                }
                                TalentDesc.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, confImpact.talentRate[data.TalentsSkillLv - 1], Mathf.Abs(impactValue));
                            }
                        }
                    }
                    TalentIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Alchemy, confSkill.icon);
                    TalentName.text = LanguageManager.Instance.GetLanguageText(confSkill.name);
                }
            }
            else
            {
                TalentInfoRect.gameObject.SetActive(false);
            }

            // The troop section starts hidden, then the hero troop helper and the troop talent
            // helper may each turn it on.
            TroopBuffTitle.SetActive(false);
            TroopBuffInfoList.gameObject.SetActive(false);
            TroopTalentSkillInfo.SetActive(false);
            OnInitHeroTroopSkillInfo(data); //部队技

            OnInitTroopTalentSkillInfo(data);
            OnInitRealm(data);
            OnInitFamilyResist(data);
            // The default distance of 300 anchors the panel to bottom-center and caps its height
            // to the battle scene.
            OnResetPos();
        }


        /// <summary>
        /// Rebuilds the resist list from GetResistBuffs by cloning the child named Image once per
        /// displayed buff. ResistInfoRect is shown whenever the resist list is non-empty and stays
        /// hidden otherwise.
        /// </summary>
        private void SetResistInfo(BattleHuman data)
        {
            ResistInfoRect.gameObject.SetActive(false);
            // The child named Image is the row template. It is hidden so that only its clones
            // display.
            Transform imageTrans = ResistInfoRect.Find("Image");
            imageTrans.gameObject.SetActive(false);
            List<BattleBuff> resistBuffs = data.GetResistBuffs();
            if (resistBuffs.Count > 0)
            {
                UnityUtil.ClearChildren(ResistInfoRect, imageTrans.gameObject);
                for (int i = 0; i < resistBuffs.Count; i++)
                {
                    ConfImpact confImpact = resistBuffs[i].getConf();
                    // Leaves out entries shown elsewhere or not meant for this list: hide 3, the
                    // gem and universe-core types, Impact518 (shown in the buff list) and troop
                    // talent types (shown in the troop section).
                    if (confImpact.hide != 3 && confImpact.type != (int)ImpactType.Impact372_GenerateResonanceGem && confImpact.type != (int)ImpactType.Impact421_AddGemLevelMaxMana && confImpact.type != (int)ImpactType.Impact422_RandomGenSpecialGem
                        && confImpact.type != (int)ImpactType.Impact449_UniverseCore && confImpact.type != (int)ImpactType.Impact516_DrangonGemFamily && confImpact.type != (int)ImpactType.Impact518_GrowthMechanism && !GameConstants.TROOP_TALENT_SKILL.Contains(confImpact.type))
                    {
                        GameObject go = UnityUtil.CreateObject(imageTrans.gameObject, ResistInfoRect, true);
                        go.gameObject.SetActive(true);
                        // Child paths are looked up by name inside each clone. Renaming those
                        // prefab children makes Find return null, and the GetComponent calls then
                        // fail.
                        Image resistImage = go.transform.Find("GameObject (1)/ResistIconImage").GetComponent<Image>();
                        TextMeshProUGUI resistSkillDes = go.transform.Find("SkillInfo/SkillDes").GetComponent<TextMeshProUGUI>();
                        resistImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, confImpact.buffIcon);
                        var resistRound = go.transform.Find("GameObject (1)/ResistRoundImage/ResistRoundText").GetComponent<TextMeshProUGUI>();
                        // The description text comes from BabylonTowerNewModel.GetImpactDesc for
                        // the impact config.
                        resistSkillDes.text = HotSingleton<BabylonTowerNewModel>.Instance.GetImpactDesc(confImpact);
                        // The round badge appears only when the unit flags resist-round skills and
                        // this buff has more than 0 rounds left. For example, 2 shows "2", and 0
                        // hides the badge.
                        if (data.IsbuffsResistRoundSkill>0)
                        {
                            resistRound.transform.parent.gameObject.SetActive(true);
                            int roundNum = resistBuffs[i].GetResistSkillRound();
                            if (roundNum > 0)
                            {
                                resistRound.text = roundNum.ToString();
                            }
                            else
                            {
                                resistRound.transform.parent.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            resistRound.transform.parent.gameObject.SetActive(false);
                        }
                    }
                }
                ResistInfoRect.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 初始化部队天赋技
        /// </summary>
        /// <param name="data"></param>
        private void OnInitTroopTalentSkillInfo(BattleHuman data)
        {
            var resistBuffs = data.GetResistBuffs();
            if (resistBuffs != null && resistBuffs.Count > 0)
            {
                for (int i = 0; i < resistBuffs.Count; i++)
                {
                    var resistBuff = resistBuffs[i];
                    if (resistBuff != null)
                    {
                        var confImpact = resistBuff.getConf();
                        if (GameConstants.TROOP_TALENT_SKILL.Contains(confImpact.type) == true)
                        {
                            var tipBuffInfo = TipBuffInfo.GetByComponent(TroopTalentSkillInfo);
                            // Without a TipBuffInfo on the row, the method stops, and the troop
                            // section keeps whatever visibility it already had.
                            if (tipBuffInfo == null)
                            {
                                break;
                            }
                            TroopBuffInfoList.gameObject.SetActive(true);
                            TroopBuffTitle.SetActive(true);
                            tipBuffInfo.gameObject.SetActive(true);
                            tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, confImpact.buffIcon);
                            tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(confImpact.buffTip);
                            LayoutRebuilder.ForceRebuildLayoutImmediate(tipBuffInfo.gameObject.GetComponent<RectTransform>());
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 初始化英雄部队技
        /// </summary>
        /// <param name="data"></param>
        private void OnInitHeroTroopSkillInfo(BattleHeroData data)
        {
            TroopSkillInfo.gameObject.SetActive(false);
            var troopData = data.GetTroopData();
            if (troopData == null)
            {
                return;
            }
            //部队未解锁 
            if (data.GetTroopLevel() < troopData.unlockLevel)
            {
                return;
            }
            var skill = ConfSkill.Get(troopData.skillID);
            if (skill == null)
            {
                return;
            }
            if (skill.impactEnemy == null || skill.impactEnemy.Length == 0)
            {
                return;
            }
            var confImpact = ConfImpact.Get(skill.impactEnemy[0]);
            if (confImpact == null)
            {
                return;
            }
            // Without evolve data the evolve level is 0, so rate[0] is used.
            var evolveData = data.GetTroopEvolveData();
            int evolveLevel = 0;
            if (evolveData != null)
            {
                evolveLevel = evolveData.evolveLevel;
            }
            //进化等级越界
            if (confImpact.rate == null || evolveLevel < 0 || evolveLevel >= confImpact.rate.Length)
            {
                return;
            }

            // The evolve level indexes rate directly, so evolve level 2 reads rate[2]. The check
            // above returns when the level falls outside the array.
            var rate = confImpact.rate[evolveLevel];
            var desArr = skill.skillDes;
            if (desArr == null || desArr.Length < 1)
            {
                return;
            }
            // Hero tips use the first description entry. The enemy version requires two entries
            // and uses the second.
            var des = desArr[0];
            var tipBuffInfo = TipBuffInfo.GetByComponent(TroopSkillInfo);
            if (tipBuffInfo != null)
            {
                TroopBuffInfoList.gameObject.SetActive(true);
                TroopBuffTitle.SetActive(true);
                tipBuffInfo.gameObject.SetActive(true);
                tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, skill.icon);
                // The localized description takes the rate as its only format argument. The icon
                // is the troop skill's own icon.
                tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(des, rate);
                LayoutRebuilder.ForceRebuildLayoutImmediate(tipBuffInfo.gameObject.GetComponent<RectTransform>());
            }
        }

        /// <summary>
        /// Same checks and rate lookup as the hero version, but the description is skillDes[1]. A
        /// skill config needs at least two descriptions for an enemy to show a troop row.
        /// </summary>
        private void OnInitEnemyTroopSkillInfo(BattleEnemy data)
        {
            TroopSkillInfo.gameObject.SetActive(false);
            var troopData = data.GetTroopData();
            if (troopData == null)
            {
                return;
            }
            //部队未解锁 
            if (data.GetTroopLevel() < troopData.unlockLevel)
            {
                return;
            }
            var skill = ConfSkill.Get(troopData.skillID);
            if (skill == null)
            {
                return;
            }
            if (skill.impactEnemy == null || skill.impactEnemy.Length == 0)
            {
                return;
            }
            var confImpact = ConfImpact.Get(skill.impactEnemy[0]);
            if (confImpact == null)
            {
                return;
            }
            var evolveData = data.GetTroopEvolveData();
            int evolveLevel = 0;
            if (evolveData != null)
            {
                evolveLevel = evolveData.evolveLevel;
            }

            //进化等级越界
            if (confImpact.rate == null || evolveLevel < 0 || evolveLevel >= confImpact.rate.Length)
            {
                return;
            }
            var rate = confImpact.rate[evolveLevel];
            var desArr = skill.skillDes;
            if (desArr == null || desArr.Length < 2)
            {
                return;
            }
            var des = desArr[1];
            var tipBuffInfo = TipBuffInfo.GetByComponent(TroopSkillInfo);
            if (tipBuffInfo != null)
            {
                TroopBuffInfoList.gameObject.SetActive(true);
                TroopBuffTitle.SetActive(true);
                tipBuffInfo.gameObject.SetActive(true);
                tipBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, skill.icon);
                tipBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(des, rate);
                LayoutRebuilder.ForceRebuildLayoutImmediate(tipBuffInfo.gameObject.GetComponent<RectTransform>());
            }
        }

        /// <summary>
        /// Shows the realm block when RealMId is positive. The level comes from
        /// BattleModel.RealmConfDic, keyed by how many same-side units share this realm. Both
        /// dictionaries must contain those keys, or their indexers throw.
        /// </summary>
        private void OnInitRealm(BattleHuman data)
        {
            RealmInfoRect.gameObject.SetActive(false);
            if (data.RealMId > 0)
            {
                RealmInfoRect.gameObject.SetActive(true);
                ConfRealm realmConf = ConfRealm.Get(data.RealMId);
                ConfSkill confSkill = ConfSkill.Get(realmConf.activeSkill);
                if (confSkill != null)
                {
                    List<int> totalImpact = confSkill.impactEnemy.Concat(confSkill.impactFriend).ToList();
                    int teamNum = 0;
                    int level = 0;
                    // IsEnemy picks which side's realm team dictionary is counted, so teammates on
                    // the other side never raise the level.
                    if (data.IsEnemy)
                    {
                        teamNum = HotSingleton<BattleManager>.Instance.battleInfo.RealmTeamEnemyDic[data.RealMId].Count;
                    }
                    else
                    {
                        teamNum = HotSingleton<BattleManager>.Instance.battleInfo.RealmTeamHeroDic[data.RealMId].Count;
                    }
                    // The member count maps through RealmConfDic to a level, and level minus one
                    // then indexes rate and num, so the mapped level must be at least 1.
                    level = BattleModel.RealmConfDic[teamNum];
                    for (int i = 0; i < totalImpact.Count; i++)
                    {
                        ConfImpact confImpact = ConfImpact.Get(totalImpact[i]);
                        if (!string.IsNullOrEmpty(confImpact.impactDes))
                        {
                            // Realm values never multiply across turns: impactWave is set to 1 for
                            // every impact.
                            impactWave = 1;
                            // For SUMMON_MINION_RATE, the rate entry is a minion config id, and
                            // the description takes that minion's attack and HP followed by the
                            // team count.
                            if (confImpact.type == (int)ImpactType.SUMMON_MINION_RATE)
                            {
                                HotConfMinion minion = HotConfMinion.Get(confImpact.rate[level - 1]);
                                RealmDesc.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, minion.atk, minion.hp) + LanguageManager.Instance.GetLanguageText("realm_tips_numbers", teamNum);
                            }
                            else if(confImpact.num[0] != 0)
                            {
                                RealmDesc.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(confImpact.num[level - 1]* impactWave)) + LanguageManager.Instance.GetLanguageText("realm_tips_numbers", level);
                            }
                            else
                            {
                                int impactValue = 0;
                                if (confImpact.type == (int)ImpactType.LAST_HURT || confImpact.type == (int)ImpactType.LAST_HURT_ADD)//百分比回血
                                {
                                    impactValue = confImpact.rate[level - 1] * data.getAtk() / 100; 
                                    impactValue *= impactWave;
                                }
                                else if(confImpact.type == (int)ImpactType.LAST_HURT_PLUS || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type))//千分比回血
                                {
                                    impactValue = confImpact.rate[level - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (confImpact.type == (int)ImpactType.LAST_HURT_ADD_RATE || confImpact.type == (int)ImpactType.LAST_HURT_LAYER)
                                {
                                    impactValue = confImpact.rate[level - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (confImpact.type == (int)ImpactType.Impact365_DotWithReduceDef)
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else if (BattleLogicUtils.THOUSAND_LASTHURT_LIST.Contains(confImpact.type))//千分比伤害
                                {
                                    impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                    impactValue *= impactWave;
                                }
                                else
                                {
                                    impactValue = confImpact.rate[level - 1] * impactWave;
                                }
                                // Each described impact overwrites RealmDesc, so the last one in
                                // enemy-then-friend order is what shows.
                                RealmDesc.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(impactValue)) + LanguageManager.Instance.GetLanguageText("realm_tips_numbers", teamNum);
                            }
                        }
                    }
                    // The title is the realm title prefix followed by the localized realm name.
                    // The icon loads from IconType.Alchemy.
                    RealmIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Alchemy, realmConf.icon);
                    RealmName.text = LanguageManager.Instance.GetLanguageText("battle_tips_realm_title") + LanguageManager.Instance.GetLanguageText(realmConf.name);
                }
            }
            else
            {
                RealmInfoRect.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows a family bonus block only for FamilyId 12 to 15, and a missing config hides it
        /// again. bonusDes2 is the first line, and bonus texts follow on new lines when set.
        /// </summary>
        private void OnInitFamilyResist(BattleHuman data)
        {
            FamilyInfoRect.gameObject.SetActive(false);
            if (data.FamilyId == 12 || data.FamilyId == 13 || data.FamilyId == 14 || data.FamilyId == 15)
            {
                FamilyInfoRect.gameObject.SetActive(true);
                ConfFamily familyConf = ConfFamily.Get(data.FamilyId);
                if (familyConf != null)
                {
                    FamilyIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Alchemy, familyConf.icon);
                    FamilyName.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText("family_tip_battle_title_01"),LanguageManager.Instance.GetLanguageText(familyConf.name));
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.AppendLine(LanguageManager.Instance.GetLanguageText(familyConf.bonusDes2));
                    if (data.FamilyId == 10)
                    {
                        ConfHero heroConf = ConfHero.Get(data.GetConfSn);
                        if (heroConf != null)
                        {
                            string[] familyConstsKeys = new string[] { "DRAGONSLAYER_GEM_SKILL_VFAST_RATE", "DRAGONSLAYER_GEM_SKILL_FAST_RATE", "DRAGONSLAYER_GEM_SKILL_AVG_RATE", "DRAGONSLAYER_GEM_SKILL_SLOW_RATE" };
                            List<string> keys = ConfigExtend.GetStringArr(ConfConstants.Get("DRAGONSLAYER_GEM_SKILL_KEY"));
                            int speedLevel = ConfigExtend.ManaSpeed(heroConf);//获取英雄释放技能效率等级
                            List<int> values = ConfigExtend.GetIntegerArr(ConfConstants.Get(familyConstsKeys[speedLevel]));//根据英雄释放速率获得技能取值规则
                            int key = Mathf.Clamp(heroConf.star - 3, 0, keys.Count - 1);
                            if (!string.IsNullOrEmpty(familyConf.bonus1))
                            {
                                stringBuilder.AppendLine("");
                                stringBuilder.AppendFormat(LanguageManager.Instance.GetLanguageText(familyConf.bonus1), values[1], values[2], values[3], values[4], keys[key]);
                            }
                            if (!string.IsNullOrEmpty(familyConf.bonus2))
                            {
                                stringBuilder.AppendLine("");
                                stringBuilder.Append(LanguageManager.Instance.GetLanguageText(familyConf.bonus2));
                            }
                        }
                    }
                    else if (data.FamilyId == 14)
                    {
                        // Family 14 appends bonus1 as plain text. It then appends bonus2 with a
                        // progress percent, but only when an Impact449 resist buff exists with a
                        // nonzero data1.
                        if (!string.IsNullOrEmpty(familyConf.bonus1))
                        {
                            stringBuilder.AppendLine("");
                            stringBuilder.Append(LanguageManager.Instance.GetLanguageText(familyConf.bonus1));
                        }
                        if (!string.IsNullOrEmpty(familyConf.bonus2))
                        {
                            BattleBuff buff = data.GetResistBuff((int)ImpactType.Impact449_UniverseCore);
                            if (buff != null)
                            {
                                ConfImpact confImpact = buff.getConf();
                                if (confImpact != null)
                                {
                                    int max = confImpact.data1;
                                    if (max != 0)
                                    {
                                        // Progress is the attacked count over data1, truncated and
                                        // capped at 100. 7 of 20 gives 35, and 25 of 20 gives 100.
                                        int per = (int)(100 * buff.GetAttackedNum() / (float)max);
                                        if (per > 100)
                                        {
                                            per = 100;
                                        }
                                        stringBuilder.AppendLine("");
                                        stringBuilder.Append(LanguageManager.Instance.GetLanguageText(familyConf.bonus2, per));
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The other families in range append bonus1 and bonus2 as plain text when
                        // they are set.
                        if (!string.IsNullOrEmpty(familyConf.bonus1))
                        {
                            stringBuilder.AppendLine("");
                            stringBuilder.Append(LanguageManager.Instance.GetLanguageText(familyConf.bonus1));
                        }
                        if (!string.IsNullOrEmpty(familyConf.bonus2))
                        {
                            stringBuilder.AppendLine("");
                            stringBuilder.Append(LanguageManager.Instance.GetLanguageText(familyConf.bonus2));
                        }
                    }

                    // The text is set only after all lines are built. AppendLine puts a line break
                    // after bonusDes2 and before each bonus.
                    FamilyDesc.text = stringBuilder.ToString();
                    return;
                }
                else
                {
                    FamilyInfoRect.gameObject.SetActive(false);
                    return;
                }
            }
            else
            {
                FamilyInfoRect.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Builds one SkillInfoList row per impact id that has a description. The displayed number
        /// is computed from the impact type, the skill level and attack. Index 0 fills the
        /// SkillInfo template, and later ids get clones parented to SkillInfoList.
        /// </summary>
        private void InitSkillInfo(List<int> totalImpact, BattleHuman data)
        {
            for (int i = 0; i < totalImpact.Count; i++)
            {
                ConfImpact confImpact = ConfImpact.Get(totalImpact[i]);
                if (!string.IsNullOrEmpty(confImpact.impactDes))
                {
                    TipSkillInfo tipSkillInfo;
                    if (i == 0)
                    {
                        tipSkillInfo = TipSkillInfo.GetByComponent(SkillInfo);
                    }
                    else
                    {
                        GameObject row = UnityEngine.Object.Instantiate(SkillInfo);
                        tipSkillInfo = TipSkillInfo.GetByComponent(row);
                        row.transform.SetParent(SkillInfoList, false);
                    }
                    tipSkillInfo.gameObject.SetActive(true);
                    // Same impactWave rule as the talent section: buffTime counts only for the
                    // listed over-time types, and every other case uses 1.
                    if (confImpact.buffTime > 0)
                    {
                        if (GameConstants.TipsAddList.Contains(confImpact.type) || BattleLogicUtils.IMPACT_EXTRA_LASTHURT.Contains(confImpact.type) || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type))
                        {
                            impactWave = confImpact.buffTime;

                        }
                        else
                        {
                            impactWave = 1;
                        }
                    }
                    else
                    {
                        impactWave = 1;
                    }
                    // Impact330 is checked before the num test and shows rate × impactWave without
                    // scaling by attack.
                    if (confImpact.type == (int)ImpactType.Impact330_DotWithPowerPercent)
                    {
                        int impactValue = confImpact.rate[data.getSkillLevel() - 1] * impactWave;
                        tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(impactValue));
                    }
                    else if (confImpact.num[0] != 0)
                    {
                        // A nonzero num[0] means a flat per-level value, so level 3 reads num[2]
                        // times impactWave.
                        tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(confImpact.num[data.getSkillLevel()-1] * impactWave));
                    }
                    else
                    {
                        int impactValue = 0;
                        if (confImpact.type == (int)ImpactType.LAST_HURT || confImpact.type == (int)ImpactType.LAST_HURT_ADD)//百分比回血
                        {
                            impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 100;
                            impactValue *= impactWave;
                        }
                        else if(confImpact.type == (int)ImpactType.LAST_HURT_PLUS || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type))//千分比回血
                        {
                            impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                            impactValue *= impactWave;
                        }
                        else if (confImpact.type == (int)ImpactType.LAST_HURT_ADD_RATE || confImpact.type == (int)ImpactType.LAST_HURT_LAYER)
                        {
                            impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                            impactValue *= impactWave;
                        }
                        else if (confImpact.type == (int)ImpactType.Impact334_DotDiffusion)
                        {
                            impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                            impactValue *= impactWave;
                        }
                        else if (confImpact.type == (int)ImpactType.Impact343_SpecialDot)
                        {
                            impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                            impactValue *= impactWave;
                        }
                        else if (confImpact.type == (int)ImpactType.Impact360_DirectInjuryDot)
                        {
                            impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                            impactValue *= impactWave;
                        }
                        else if (confImpact.type == (int)ImpactType.Impact365_DotWithReduceDef)
                        {
                            impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                            impactValue *= impactWave;
                        }
                        else if (confImpact.type == (int)ImpactType.IMPACT_NO_EFFECT && confImpact.data1 == 80)//千分比伤害
                        {
                            // IMPACT_NO_EFFECT with data1 80 multiplies by buffTime itself when it
                            // is positive, whatever impactWave is. A rate of 100 at attack 2000
                            // with buffTime 2 gives 400.
                            impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                            if (confImpact.buffTime > 0)
                            {
                                impactValue *= confImpact.buffTime;
                            }
                        }
                        else if (BattleLogicUtils.THOUSAND_LASTHURT_LIST.Contains(confImpact.type))//千分比伤害
                        {
                            impactValue = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                            impactValue *= impactWave;
                        }
                        else
                        {
                            impactValue = confImpact.rate[data.getSkillLevel() - 1] * impactWave;
                        }

                        // The branches below pick the text arguments. impactValue from above is reused
                        // only where it is passed in.
                        if (confImpact.type == (int)ImpactType.LAST_HURT_ADD_RATE || confImpact.type == (int)ImpactType.LAST_HURT_LAYER)
                        {
                            // data1 and data2 are per-mille of attack times impactWave. data1 50
                            // at attack 2000 gives 100, and an impactWave of 3 makes it 300. These
                            // follow the main value as the second and third format arguments.
                            int data1Value = (confImpact.data1 * data.getAtk() / 1000) * impactWave;
                            int data2Value = (confImpact.data2 * data.getAtk() / 1000) * impactWave;
                            tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(impactValue), data1Value, data2Value);
                        }
                        else if (confImpact.type == (int)ImpactType.IMPACT_NO_EFFECT && confImpact.data1 == 177)//吸血增加描述
                        {
                            // data2 and data3 name two other impact configs. Both must exist for
                            // this branch to set any text.
                            ConfImpact confSuck = ConfImpact.Get(confImpact.data2);
                            ConfImpact newdamage= ConfImpact.Get(confImpact.data3);
                            if (confSuck != null&& newdamage!=null)
                            {
                                int ratio = newdamage.rate[data.getSkillLevel() - 1];
                                impactValue = confSuck.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;

                                int extraValue = confSuck.data1 * data.getAtk() / 1000;
                                // With rate 100 and attack 2000, impactValue is 200. data1 50 gives extraValue
                                // = 100. data2 3 then gives totalValue = 200 + 3 × 100 = 500.
                                int totalValue = impactValue + confSuck.data2 * extraValue;
                                // When the second referenced impact is TAUNT_BUFF, this impact's
                                // description is used. Otherwise the first referenced impact's
                                // description is used, with the ratio as its first argument.
                                if (newdamage.type == (int)ImpactType.TAUNT_BUFF)
                                {
                                    tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(impactValue), extraValue, totalValue);
                                }
                                else
                                {
                                    tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confSuck.impactDes, ratio, Mathf.Abs(impactValue), extraValue, totalValue);
                                }
                            }
                            
                        }
                        else if (confImpact.type == (int)ImpactType.ADD_BUFF_KILL)
                        {
                            // The shown defence is num at skill level plus attack × rate / 1000,
                            // truncated. num 100, rate 200 and attack 2000 give 100 + 400 = 500.
                            // The second argument is that value times data2, which is 1500 when
                            // data2 is 3.
                            ConfImpact defImpact= ConfImpact.Get(confImpact.data1);
                            int defNum= defImpact.num[data.getSkillLevel() - 1];
                            int defRatio= defImpact.rate[data.getSkillLevel() - 1];
                            int atkShare = (int)(data.getAtk() * defRatio * 0.001f);
                            defNum += atkShare;
                            tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, defNum, defNum* defImpact.data2);
                        }
                        else if (confImpact.type == (int)ImpactType.EXTRA_DAMAGE_BY_MATCH_ITEM_COUNT)
                        {
                            // These two types fill their description straight from config fields,
                            // with no level or attack scaling.
                            tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, confImpact.data2, confImpact.data3);
                        }
                        else if (confImpact.type == (int)ImpactType.POWER_PERCENT_BY_CELL_COUNT_202)
                        {
                            tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(impactValue), confImpact.data2);
                        }
                        else if (confImpact.type == (int)ImpactType.EXTRA_LOW_DEF_BY_MATCH_ITEM_COUNT)
                        {
                            tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, confImpact.rate[data.getSkillLevel() - 1], confImpact.data2, confImpact.data3);
                        }
                        else if (confImpact.type == (int)ImpactType.BUFF_TRANSFER)
                        {
                            // The value is the referenced impact's rate × attack / 1000, so a rate
                            // of 250 at attack 2000 gives 500.
                            var transferValue = (int)(ConfImpact.Get(confImpact.data1).rate[data.getSkillLevel() - 1] * data.getAtk() / 1000f);
                            tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, transferValue);
                        }
                        else
                        {
                            tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(impactValue));
                        }
                        
                    }

                    if (GameConfigManager.Instance.TestPattern)
                    {
                        // Test mode appends the impact's sn and type in square brackets, so the
                        // row can be traced to its config.
                        tipSkillInfo.SkillDes.text =string.Format("{0}[{1}-{2}]", tipSkillInfo.SkillDes.text,confImpact.sn, confImpact.type);
                    }
                    //技能描述添加成长效果
                    BattleBuff impactIndexBuff = data.GetResistBuff((int)ImpactType.Impact518_GrowthMechanism);
                    // When an Impact518 resist buff's data6 names this impact's sn, the text is
                    // wrapped by the growth template. It is then followed by buffTip3 for enemies
                    // or buffTip2 for heroes, filled with the rate at skill level.
                    if (impactIndexBuff != null&&impactIndexBuff.getConf().data6== confImpact.sn)
                    {
                        string growthDesc = data.IsEnemy ? LanguageManager.Instance.GetLanguageText(confImpact.buffTip3, confImpact.rate[data.getSkillLevel() - 1]) : LanguageManager.Instance.GetLanguageText(confImpact.buffTip2, confImpact.rate[data.getSkillLevel() - 1]);
                        tipSkillInfo.SkillDes.text = LanguageManager.Instance.GetLanguageText("impact_518_growth_tip_des", tipSkillInfo.SkillDes.text) + " " + growthDesc;
                    }

                    // Rebuilding each row right away gives OnResetPos correct sizes to measure.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(tipSkillInfo.gameObject.GetComponent<RectTransform>());
                }
            }
        }
        /// <summary>
        /// Forces layout rebuilds now and again in two callbacks scheduled through SetFrameOut with
        /// 5 and 10. Sizes of nested groups that depend on their children are then recomputed after
        /// those children change. Only the later callback sizes the backdrop, positions the panel
        /// and calls SetVisible.
        /// </summary>
        private void OnResetPos(int aDistance=300)
        {
            RectTransform aHeroNameRect = HeroNameText.GetComponent<RectTransform>();
            LayoutRebuilder.ForceRebuildLayoutImmediate(aHeroNameRect);
            LayoutRebuilder.ForceRebuildLayoutImmediate(SkillInfoList);
            LayoutRebuilder.ForceRebuildLayoutImmediate(BuffInfoList);
            LayoutRebuilder.ForceRebuildLayoutImmediate(SummonedTitle);
            LayoutRebuilder.ForceRebuildLayoutImmediate(SummonedInfo);
            LayoutRebuilder.ForceRebuildLayoutImmediate(TalentInfoRect);
            LayoutRebuilder.ForceRebuildLayoutImmediate(RealmDescInfoRect);
            LayoutRebuilder.ForceRebuildLayoutImmediate(RealmInfoRect);
            LayoutRebuilder.ForceRebuildLayoutImmediate(FamilyInfoRect);
            LayoutRebuilder.ForceRebuildLayoutImmediate(ResisitDesc.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(ResistInfoRect);
            LayoutRebuilder.ForceRebuildLayoutImmediate(BgImageAlpha.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_TipSkillInfoList3);
            UnityUtil.SetFrameOut(5, delegate
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(aHeroNameRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(SkillInfoList);
                LayoutRebuilder.ForceRebuildLayoutImmediate(BuffInfoList);
                LayoutRebuilder.ForceRebuildLayoutImmediate(SummonedTitle);
                LayoutRebuilder.ForceRebuildLayoutImmediate(SummonedInfo);
                LayoutRebuilder.ForceRebuildLayoutImmediate(TalentInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(RealmDescInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(RealmInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(FamilyDescInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(FamilyInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(ResisitDesc.rectTransform);
                LayoutRebuilder.ForceRebuildLayoutImmediate(ResistInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(BgImageAlpha.rectTransform);
                LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_TipSkillInfoList3);
            });
            UnityUtil.SetFrameOut(10, delegate
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(aHeroNameRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(SkillInfoList);
                LayoutRebuilder.ForceRebuildLayoutImmediate(BuffInfoList);
                LayoutRebuilder.ForceRebuildLayoutImmediate(SummonedTitle);
                LayoutRebuilder.ForceRebuildLayoutImmediate(SummonedInfo);
                LayoutRebuilder.ForceRebuildLayoutImmediate(TalentInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(RealmDescInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(RealmInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(FamilyDescInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(FamilyInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(ResisitDesc.rectTransform);
                LayoutRebuilder.ForceRebuildLayoutImmediate(ResistInfoRect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_TipSkillInfoList3);
                LayoutRebuilder.ForceRebuildLayoutImmediate(BgImageAlpha.rectTransform);
                // The backdrop is the measured alpha area divided by 0.61 in width and 0.59 in
                // height, so 305 × 295 becomes 500 × 500. It is centred on the alpha area's
                // anchored position.
                BgImage.rectTransform.sizeDelta = new Vector2(BgImageAlpha.rectTransform.sizeDelta.x / 0.61f, BgImageAlpha.rectTransform.sizeDelta.y / 0.59f);
                BgImage.rectTransform.anchoredPosition = BgImageAlpha.rectTransform.anchoredPosition;
                // 300 (the hero default) anchors the panel to bottom-center. Any other value, such
                // as -350 from the enemy path, anchors it to top-center.
                if (aDistance == 300)
                {
                    rectTransform.anchorMin = rectTransform.anchorMax = new Vector2(0.5f, 0f);
                    // With a backdrop height of 400, posY = 300 + 360 = 660, and a scene 600 tall
                    // caps it at maxY 550. A scene height of 50 or less leaves maxY at or below 0,
                    // and no cap applies.
                    float posY = aDistance + BgImageAlpha.rectTransform.sizeDelta.y * 0.9f;
                    float maxY = 0f;
                    RectTransform sceneRect = HotSingleton<BattleManager>.Instance.BattleScene.rectTransform;
                    if (sceneRect != null)
                    {
                        maxY = sceneRect.sizeDelta.y - 50f;
                    }
                    if (maxY > 0f && posY > maxY)
                    {
                        rectTransform.anchoredPosition = new Vector2(0f, maxY);
                    }
                    else
                    {
                        rectTransform.anchoredPosition = new Vector2(0f, posY);
                    }
                }
                else
                {
                    rectTransform.anchorMin = rectTransform.anchorMax = new Vector2(0.5f, 1f);
                    // With aDistance -350 and height 400, posY = 350 + 400 - 30 = 720. In a
                    // 600-tall scene that becomes -350 + 120 = -230. Any result above -65 is
                    // pulled back to -65. When the panel fits, it sits at y = aDistance.
                    float posY = -aDistance + BgImageAlpha.rectTransform.sizeDelta.y - 30f;
                    float sceneHeight = 0f;
                    RectTransform sceneRect = HotSingleton<BattleManager>.Instance.BattleScene.rectTransform;
                    if (sceneRect != null)
                    {
                        sceneHeight = sceneRect.sizeDelta.y;
                    }
                    if (sceneHeight > 0f && posY > sceneHeight)
                    {
                        posY = aDistance + (posY - sceneHeight);
                        if (posY > -65f)//第一条buff头像的ypos是-65
                        {
                            posY = -65f;
                        }
                        rectTransform.anchoredPosition = new Vector2(0f, posY);
                    }
                    else
                    {
                        rectTransform.anchoredPosition = new Vector2(0f, aDistance);
                    }
                }
                // Moves the panel back on-screen only after it has been sized and placed, so it
                // never shows at its parked x.
                SetVisible();
            });
        }

        /// <summary>
        /// Hides the panel and parks it at x 2000, keeping y. It then plays TargetEffectType.None
        /// on every recorded unit and clears the list.
        /// </summary>
        public void SetPoolX()
        {
            if (rectTransform == null)
            {
                rectTransform = gameObject.GetComponent<RectTransform>();
            }
            gameObject.SetActive(false);
            rectTransform.anchoredPosition = new Vector2(2000f, rectTransform.anchoredPosition.y);

            for (int i = 0; i < targetEffectList.Count; i++)
            {
                targetEffectList[i].PlayTargetEffect(TargetEffectType.None);
            }
            targetEffectList.Clear();
        }

        /// <summary>
        /// Restores x to 0 and keeps y, undoing the parking offset from SetPoolX.
        /// </summary>
        public void SetVisible()
        {
            if (rectTransform == null)
            {
                rectTransform = gameObject.GetComponent<RectTransform>();
            }
            rectTransform.anchoredPosition = new Vector2(0f, rectTransform.anchoredPosition.y);
        }

        /// <summary>
        /// Exact max-power values mapped to mana-speed label keys. In this table, a lower max power
        /// maps to a faster label.
        /// </summary>
        private static Dictionary<int, string> ManaSpeedDic = new Dictionary<int, string>
        {
            {500,"skill_manaspeed_charge" },
            {650,"skill_manaspeed_vfast" },
            {800,"skill_manaspeed_fast" },
            {1000,"skill_manaspeed_avg" },
            {1200,"skill_manaspeed_slow" },
            {1350,"skill_manaspeed_vslow" }
        };

        /// <summary>
        /// Looks up the exact max power. For example, 1000 gives the average key, and 1100 falls
        /// through to string.Empty.
        /// </summary>
        public static string GetManaSpeedKey(int maxPower)
        {
            string value;
            if (ManaSpeedDic.TryGetValue(maxPower, out value))
            {
                return value;
            }
            return string.Empty;
        }

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// Leaves every element field unbound. SetMonoSkin must be called before any update method.
        /// </summary>
        public HeroTip()
        {
        }

        /// <summary>
        /// Binds only when the object carries a MonoSkin, and otherwise the instance stays unbound.
        /// The local monoSkin shadows the field, which SetMonoSkin assigns.
        /// </summary>
        public HeroTip(GameObject go)
        {

            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public HeroTip(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Two-way binding: bindData points back at this wrapper, so GetByComponent later returns
        /// the same instance. Each UI field is then looked up by its element name in the skin.
        /// AfterSetMonoSkin runs last because BeforeInit reads these fields.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            BgImage = monoSkin.GetComponentInMonoSkin<Image>("BgImage");
            RoundImage = monoSkin.GetComponentInMonoSkin<Image>("RoundImage");
            RelutionImg = monoSkin.GetComponentInMonoSkin<Image>("RelutionImg");
            RoundTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("RoundTxt");
            BgImageAlpha = monoSkin.GetComponentInMonoSkin<Image>("BgImageAlpha");
            HeroNameText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("HeroNameText");
            Image0 = monoSkin.GetGameObject("Image0");
            Image1 = monoSkin.GetGameObject("Image1");
            Image2 = monoSkin.GetGameObject("Image2");
            Image3 = monoSkin.GetGameObject("Image3");
            Image4 = monoSkin.GetGameObject("Image4");
            Rect_Assist = monoSkin.GetGameObject("Rect_Assist");
            HpAssistTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("HpAssistTxt");
            HpCurTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("HpCurTxt");
            HpTotalTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("HpTotalTxt");
            DefendAssistTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("DefendAssistTxt");
            DefendCurTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("DefendCurTxt");
            DefendTotalTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("DefendTotalTxt");
            AtkAssistTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("AtkAssistTxt");
            AtkCurTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("AtkCurTxt");
            AtkTotalTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("AtkTotalTxt");
            BuffIconImage = monoSkin.GetComponentInMonoSkin<Image>("BuffIconImage");
            Text_SpecialSkillLevel1 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_SpecialSkillLevel1");
            SkillNameText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("SkillNameText");
            SkillInfoList = monoSkin.GetComponentInMonoSkin<RectTransform>("SkillInfoList");
            SkillInfo = monoSkin.GetGameObject("SkillInfo");
            Rect_TipSkillInfoList3 = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_TipSkillInfoList3");
            TipSkillInfoList3_1Go = monoSkin.GetGameObject("TipSkillInfoList3_1Go");
            TipSkillInfoList3_2Go = monoSkin.GetGameObject("TipSkillInfoList3_2Go");
            TipSkillInfoList3_3Go = monoSkin.GetGameObject("TipSkillInfoList3_3Go");
            Text_SkillInfoDesc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_SkillInfoDesc");
            BuffTitle = monoSkin.GetGameObject("BuffTitle");
            BuffInfoList = monoSkin.GetComponentInMonoSkin<RectTransform>("BuffInfoList");
            BuffInfo = monoSkin.GetGameObject("BuffInfo");
            EquipmentBuffTitle = monoSkin.GetGameObject("EquipmentBuffTitle");
            EquipmentBuffInfoList = monoSkin.GetComponentInMonoSkin<RectTransform>("EquipmentBuffInfoList");
            EquipmentBuffInfo = monoSkin.GetGameObject("EquipmentBuffInfo");
            FanilyBuffTitle = monoSkin.GetGameObject("FanilyBuffTitle");
            FanilyBuffInfoList = monoSkin.GetComponentInMonoSkin<RectTransform>("FanilyBuffInfoList");
            FanilyBuffInfo = monoSkin.GetGameObject("FanilyBuffInfo");
            SummonedTitle = monoSkin.GetComponentInMonoSkin<RectTransform>("SummonedTitle");
            SummonedInfo = monoSkin.GetComponentInMonoSkin<RectTransform>("SummonedInfo");
            MinionItem = monoSkin.GetGameObject("MinionItem");
            TalentInfoRect = monoSkin.GetComponentInMonoSkin<RectTransform>("TalentInfoRect");
            TalentIconImage = monoSkin.GetComponentInMonoSkin<Image>("TalentIconImage");
            TalentName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("TalentName");
            TalentDesc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("TalentDesc");
            RealmInfoRect = monoSkin.GetComponentInMonoSkin<RectTransform>("RealmInfoRect");
            RealmDescInfoRect = monoSkin.GetComponentInMonoSkin<RectTransform>("RealmDescInfoRect");
            RealmIconImage = monoSkin.GetComponentInMonoSkin<Image>("RealmIconImage");
            RealmName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("RealmName");
            RealmDesc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("RealmDesc");
            ResistInfoRect = monoSkin.GetComponentInMonoSkin<RectTransform>("ResistInfoRect");
            ResistIconImage = monoSkin.GetComponentInMonoSkin<Image>("ResistIconImage");
            ResisitDesc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("ResisitDesc");
            ResisitRoundText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("ResisitRoundText");
			WorldBossHeroTipObj = monoSkin.GetGameObject("WorldBossHeroTipObj");
            manaSpeed = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("manaSpeed");
            TroopBuffTitle = monoSkin.GetGameObject("TroopBuffTitle");
            TroopBuffInfoList = monoSkin.GetComponentInMonoSkin<RectTransform>("TroopBuffInfoList");
            TroopTalentSkillInfo = monoSkin.GetGameObject("TroopTalentSkillInfo");
            TroopSkillInfo = monoSkin.GetGameObject("TroopSkillInfo");
            FamilyInfoRect = monoSkin.GetComponentInMonoSkin<RectTransform>("FamilyInfoRect");
            FamilyDescInfoRect = monoSkin.GetComponentInMonoSkin<RectTransform>("FamilyDescInfoRect");
            FamilyIconImage = monoSkin.GetComponentInMonoSkin<Image>("FamilyIconImage");
            FamilyName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("FamilyName");
            FamilyDesc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("FamilyDesc");
            this.AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            this.BeforeInit();
        }

        /// <summary>
        /// True only for a non-null wrapper whose monoSkin is set and not destroyed. This relies on
        /// Unity's object boolean conversion for the component.
        /// </summary>
        public static implicit operator bool(HeroTip value)
        {
            return value != null && value.monoSkin;
        }
        /// <summary>
        /// Returns the wrapper already bound to the object's MonoSkin. Otherwise it builds and
        /// binds a new one, and that binding makes later calls return the same wrapper.
        /// </summary>
        public static HeroTip GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is HeroTip)
            {
                return monoSkin.bindData as HeroTip;
            }
            return new HeroTip(monoSkin);
        }
	}
}
