/*
 * Builds and fills the battle tooltip for an enemy unit. It is a plain C# view object bound to a
 * MonoSkin, and SetMonoSkin looks up its widgets by name before OnUpdate can run. OnUpdate takes a
 * BattleEnemy and works through it section by section: name, defense skill, active skill, family
 * aura buffs, ordinary buffs, summoned minions, resist entries, talent, realm, family bonus,
 * relation icon, round and HP. For each section it shows or hides the section and clones template
 * rows into its list. Skill, talent and realm text share one scheme: a per-level value from the
 * impact config, often scaled by attack over 100 or 1000 and then multiplied by the shared
 * impactWave field. At the end it forces layout rebuilds, sizes the background to the measured
 * content, and schedules SetVisible so that a tip parked off-screen by SetPoolX slides back in.
 */
namespace Hot_Project
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Text;
   using UnityEngine;
   using TMPro;
   using UnityEngine.UI;
   using Hot_Project.BattleLogic;
   /// <summary>
   /// Not a MonoBehaviour: gameObject, transform and all widget fields are ordinary fields that
   /// SetMonoSkin fills. An instance made with the parameterless constructor has none of them set,
   /// so SetMonoSkin (or a constructor that calls it) must run before OnUpdate.
   /// </summary>
   public class MonsterTip
{
    /// <summary>
    /// Wraps one child of tranObserver for the boss observer strip. Find and GetComponent are
    /// called on the children straight away, so the child must contain nodes named ObserverImage
    /// and ObserverHpText.
    /// </summary>
    public class ObserverItem
    {
        public GameObject root;
        public Image imgIcon;
        public TextMeshProUGUI txtHp;
        public ObserverItem(GameObject go)
        {
            this.root = go;
            this.imgIcon = go.transform.Find("ObserverImage").GetComponent<Image>();
            this.txtHp = go.transform.Find("ObserverHpText").GetComponent<TextMeshProUGUI>();
        }
        /// <summary>
        /// Activates the row, loads the observer icon from its config's watcherPic and shows HP as
        /// current over max, for example 350/500.
        /// </summary>
        public void SetData(BattleObserverData ObserverData)
        {
            this.root.gameObject.SetActive(true);
            this.imgIcon.SetSprite(IconType.ObserverIcon,ObserverData.Config.watcherPic);
            this.txtHp.SetText(string.Format("{0}/{1}", ObserverData.getHp(), ObserverData.getMaxHp()));
        }
    }
    /// <summary>
    /// BgImage is not driven by layout. At the end of OnUpdate it is sized and positioned from
    /// BgImageAlpha, so it matches the content only after that step.
    /// </summary>
    public UnityEngine.UI.Image BgImage;
    public UnityEngine.UI.Image BgImageAlpha;
    public TMPro.TextMeshProUGUI HeroNameText;
    public TMPro.TextMeshProUGUI DefSkillName;
    public RectTransform DefSkillDesList;
    /// <summary>
    /// DefSkillInfo is the row template inside DefSkillDesList. Index 0 of the hidden-buff list
    /// writes into the template itself, and every other index clones it into the list.
    /// </summary>
    public GameObject DefSkillInfo;
    public RectTransform SkillName;
    public TMPro.TextMeshProUGUI SkillTitle;
    public TMPro.TextMeshProUGUI SkillNameText;
    /// <summary>
    /// SkillInfoList with its SkillInfo template holds the per-impact rows that InitSkillInfo
    /// builds for skill types without the three-part view.
    /// </summary>
    public RectTransform SkillInfoList;
    public GameObject SkillInfo;
    public RectTransform Rect_TipSkillInfoList3;
    public GameObject TipSkillInfoList3_1Go;
    public GameObject TipSkillInfoList3_2Go;
    public GameObject TipSkillInfoList3_3Go;
    /// <summary>
    /// BeforeInit builds these three views from the three GameObjects above. OnUpdate uses them in
    /// place of SkillInfoList when the active skill's skillType is 1, 2, 3, 4 or 6.
    /// </summary>
    public TipSkillInfoList3 TipSkillInfoList3_1;
    public TipSkillInfoList3 TipSkillInfoList3_2;
    public TipSkillInfoList3 TipSkillInfoList3_3;
    public TMPro.TextMeshProUGUI Text_SkillInfoDesc;
    public GameObject BuffTitle;
    public RectTransform BuffInfoList;
    public GameObject BuffInfo;
    /// <summary>
    /// The sprite comes from IconList at data.getRelation() - 1.
    /// </summary>
    public UnityEngine.UI.Image RelutionImg;
    public TMPro.TextMeshProUGUI RoundTxt;
    public TMPro.TextMeshProUGUI HpCurTxt;
    public TMPro.TextMeshProUGUI HpTotalTxt;
    /// <summary>
    /// Section for visible buffs whose config buffType is 4. The ordinary BuffInfoList filters out
    /// buffType 4, so the two lists divide buffs on that value.
    /// </summary>
    public GameObject FanilyBuffTitle;
    public RectTransform FanilyBuffInfoList;
    public GameObject FanilyBuffInfo;
    public RectTransform SummonedTitle;
    public RectTransform SummonedInfo;
    public GameObject MinionItem;
    /// <summary>
    /// The talent, realm, family and resist blocks each have an outer rect that is hidden by
    /// default and shown only when the unit has that kind of data.
    /// </summary>
    public RectTransform TalentInfoRect;
    public UnityEngine.UI.Image TalentIconImage;
    public TMPro.TextMeshProUGUI TalentName;
    public TMPro.TextMeshProUGUI TalentDesc;
    public RectTransform RealmInfoRect;
    public RectTransform RealmDescInfoRect;
    public UnityEngine.UI.Image RealmIconImage;
    public TMPro.TextMeshProUGUI RealmName;
    public TMPro.TextMeshProUGUI RealmDesc;
    public RectTransform FamilyInfoRect;
    public RectTransform FamilyDescInfoRect;
    public UnityEngine.UI.Image FamilyIconImage;
    public TMPro.TextMeshProUGUI FamilyName;
    public TMPro.TextMeshProUGUI FamilyDesc;
    public RectTransform ResistInfoRect;
    public UnityEngine.UI.Image ResistIconImage;
    public TMPro.TextMeshProUGUI ResisitDesc;
    public TMPro.TextMeshProUGUI ResisitRoundText;
    /// <summary>
    /// RectObserver is the container for the observer strip. tranObserver's children are the rows
    /// that ObserverItem wraps.
    /// </summary>
    public RectTransform RectObserver;
    public Transform tranObserver;
    /// <summary>
    /// Rebuilt from tranObserver's children on every update of a Boss() == 3 unit, with one
    /// ObserverItem for each child.
    /// </summary>
    private MonsterTip.ObserverItem[] observerPrefabs;
    /// <summary>
    /// Fetched lazily by SetPoolX and SetVisible, the only two users.
    /// </summary>
    private RectTransform rectTransform;
    /// <summary>
    /// Needs the three TipSkillInfoList3_*Go fields to be set already. SetMonoSkin sets them just
    /// before it calls AfterSetMonoSkin, which calls this.
    /// </summary>
    private void BeforeInit()
    {
        TipSkillInfoList3_1 = new TipSkillInfoList3(TipSkillInfoList3_1Go);
        TipSkillInfoList3_2 = new TipSkillInfoList3(TipSkillInfoList3_2Go);
        TipSkillInfoList3_3 = new TipSkillInfoList3(TipSkillInfoList3_3Go);
    }
    /// <summary>
    /// Fills every section from the enemy's state. Each section is first hidden or cleared and then
    /// refilled, so the same tip can be reused for another enemy without old rows staying behind.
    /// The layout rebuilds come last because the background size is read from BgImageAlpha after
    /// all children hold their final text.
    /// </summary>
    public void OnUpdate(BattleEnemy data)
    {
        // Activation does not move the tip. It stays at whatever x SetPoolX set until SetVisible
        // runs at the end.
        this.gameObject.SetActive(true);
        // If the power-exemption model allows a name change for this position, the name comes from
        // the VALHALLAGIFT_MONSTER_NAME constant, and when that constant is not found the previous
        // text is left. Otherwise the monster config name is used, and in test pattern the config
        // sn is appended in brackets after it.
        if (HotSingleton<HotPowerExemptionModel>.Instance.CanChangeName(data.GetPosition))
        {
            ConfConstants confConstants = ConfConstants.Get("VALHALLAGIFT_MONSTER_NAME");
            if (confConstants != null)
            {
                this.HeroNameText.text = LanguageManager.Instance.GetLanguageText(confConstants.value);
            }
        }
        else
        {
            this.HeroNameText.text = LanguageManager.Instance.GetLanguageText(data.confMonster.name);
            if (GameConfigManager.Instance.TestPattern)
            {
                this.HeroNameText.text = string.Format("{0}[{1}]", LanguageManager.Instance.GetLanguageText(data.confMonster.name), data.GetConfSn);
            }
        }
        // Every optional section and template is hidden first. The code below turns back on only
        // what this enemy actually has.
        this.SkillInfo.SetActive(false);
        this.DefSkillInfo.SetActive(false);
        this.BuffTitle.SetActive(false);
        this.FanilyBuffTitle.SetActive(false);
        this.SkillNameText.transform.parent.gameObject.SetActive(false);
        UnityUtil.ClearChildren(this.DefSkillDesList, this.DefSkillInfo);
        // One row for each entry of getBuffsHide(), showing that buff's GetDesc for this enemy.
        // With no hidden buffs the template stays hidden from the reset above. SkillNameText gets
        // the defense skill's name here, and the active-skill block replaces it when getMaxPower()
        // is above zero.
        if (data.confMonster.defSkill > 0)
        {
            this.DefSkillName.gameObject.SetActive(true);
            this.DefSkillDesList.gameObject.SetActive(true);
            ConfSkill cf = ConfSkill.Get(data.confMonster.defSkill);
            this.SkillNameText.text = LanguageManager.Instance.GetLanguageText(cf.name);
            UnityUtil.ClearChildren(this.DefSkillDesList, this.DefSkillInfo);
            for (int i = 0; i < data.getBuffsHide().Count; i++)
            {
                BattleBuff buffData = data.getBuffsHide()[i];
                TipSkillInfo buffinfo;
                if (i == 0)
                {
                    buffinfo = TipSkillInfo.GetByComponent(this.DefSkillInfo);
                }
                else
                {
                    GameObject item = GameObject.Instantiate<GameObject>(this.DefSkillInfo);
                    buffinfo = TipSkillInfo.GetByComponent(item);
                    item.transform.SetParent(this.DefSkillDesList, false);
                }
                buffinfo.gameObject.SetActive(true);
                buffinfo.SkillDes.text = buffData.GetDesc(data);
            }
        }
        else
        {
            this.DefSkillName.gameObject.SetActive(false);
            this.DefSkillDesList.gameObject.SetActive(false);
        }
        UnityUtil.ClearChildren(this.SkillInfoList, this.SkillInfo);
        // The active-skill block runs only when the enemy has a power bar (getMaxPower() > 0).
        // Otherwise the three-part view is hidden and SkillNameText's parent stays hidden from the
        // reset.
        if (data.getMaxPower() > 0)
        {
            this.SkillNameText.transform.parent.gameObject.SetActive(true);
            ConfSkill confSkill = ConfSkill.Get(data.GetSkillId());
            this.SkillNameText.text = LanguageManager.Instance.GetLanguageText(confSkill.name);
            UnityUtil.ClearChildren(this.SkillInfoList, this.SkillInfo);
            // Types 1, 2 and 3 use the three-part view plus a description block taken from
            // skillDes[0]. Each part gets its index, 1 to 3, and an attacked count of 0.
            if (confSkill.skillType == 1 || confSkill.skillType == 2 || confSkill.skillType == 3)
            {
                this.SkillInfoList.gameObject.SetActive(false);
                this.TipSkillInfoList3_1.transform.parent.gameObject.SetActive(true);
                this.Text_SkillInfoDesc.transform.parent.gameObject.SetActive(true);
                this.TipSkillInfoList3_3.gameObject.SetActive(true);
                this.Text_SkillInfoDesc.text = LanguageManager.Instance.GetLanguageText(confSkill.skillDes[0]);
                this.TipSkillInfoList3_1.Init(confSkill, 1, data, 0);
                this.TipSkillInfoList3_2.Init(confSkill, 2, data, 0);
                this.TipSkillInfoList3_3.Init(confSkill, 3, data, 0);
            }
            else if (confSkill.skillType == 4)
            {
                this.SkillInfoList.gameObject.SetActive(false);
                this.TipSkillInfoList3_1.transform.parent.gameObject.SetActive(true);
                this.Text_SkillInfoDesc.transform.parent.gameObject.SetActive(false);
                this.TipSkillInfoList3_3.gameObject.SetActive(true);
                this.TipSkillInfoList3_1.Init(confSkill, 1, data, 0);
                this.TipSkillInfoList3_2.Init(confSkill, 2, data, 0);
                this.TipSkillInfoList3_3.Init(confSkill, 3, data, 0);
            } 
            else if (confSkill.skillType == 6)
            {
                this.SkillInfoList.gameObject.SetActive(false);
                this.TipSkillInfoList3_1.transform.parent.gameObject.SetActive(true);
                this.Text_SkillInfoDesc.transform.parent.gameObject.SetActive(false);
                BattleBuff buff = data.GetResistBuff((int)ImpactType.Impact303_SkillRotation);
                if (buff != null)
                {
                    this.TipSkillInfoList3_1.Init(confSkill, 1, data, buff.GetAttackedNum());
                    this.TipSkillInfoList3_2.Init(confSkill, 2, data, buff.GetAttackedNum());
                    this.TipSkillInfoList3_3.gameObject.SetActive(false);
                }
                else
                {
                    this.TipSkillInfoList3_1.Init(confSkill, 1, data, 0);
                    this.TipSkillInfoList3_2.Init(confSkill, 2, data, 0);
                    this.TipSkillInfoList3_3.gameObject.SetActive(false);
                }
            }
            else
            {
                this.SkillInfoList.gameObject.SetActive(true);
                this.TipSkillInfoList3_1.transform.parent.gameObject.SetActive(false);
                List<int> totalImpact = confSkill.impactEnemy.Concat(confSkill.impactFriend).ToList();
                InitSkillInfo(totalImpact, data);
            }
        }
        else
        {
            this.TipSkillInfoList3_1.transform.parent.gameObject.SetActive(false);
        }
        // Aura rows show the buff's description followed by the family_tip_battle_member_count
        // text. That count is the number of entries in battleInfo.FamilyTeamEnemyDic under this
        // monster's family. The first matching buff turns the title on.
        UnityUtil.ClearChildren(this.FanilyBuffInfoList, this.FanilyBuffInfo);
        this.FanilyBuffInfo.SetActive(false);
        this.FanilyBuffTitle.SetActive(false);
        for (int i = 0; i < data.getBuffs().Count; i++)
        {
            BattleBuff buffData = data.getBuffs()[i];
            if (buffData.getConf().hide != 1 && buffData.getConf().buffType == 4) //*=== 不显示隐藏 & 光环
            {
                if (!FanilyBuffTitle.activeSelf)
                {
                    FanilyBuffTitle.SetActive(true);
                }
                TipBuffInfo buffinfo;
                // Index i in getBuffs() decides between template and clone: when i is 0 the
                // FanilyBuffInfo template is filled, and any other index clones it into the list.
                if (i == 0)
                {
                    buffinfo = TipBuffInfo.GetByComponent(this.FanilyBuffInfo);
                }
                else
                {
                    GameObject item = GameObject.Instantiate<GameObject>(this.FanilyBuffInfo);
                    buffinfo = TipBuffInfo.GetByComponent(item);
                    item.transform.SetParent(this.FanilyBuffInfoList, false);
                }

                buffinfo.gameObject.SetActive(true);
                buffinfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.TypenodeIcon, buffData.getIcon());
                buffinfo.BuffDesText.text = string.Format("{0}{1}",buffData.GetDesc(data),LanguageManager.Instance.GetLanguageText("family_tip_battle_member_count", HotSingleton<BattleManager>.Instance.battleInfo.FamilyTeamEnemyDic[data.confMonster.family].Count));

                // Rebuilt at once so the row's height fits its new text before the list and the
                // background are measured.
                LayoutRebuilder.ForceRebuildLayoutImmediate(buffinfo.gameObject.GetComponent<RectTransform>());

            }

        }
        // The ordinary list takes every buff from getBuffs() and appends the
        // Impact303_SkillRotation and Impact518_GrowthMechanism resist buffs when they exist, so
        // those two appear among the normal buffs.
        UnityUtil.ClearChildren(this.BuffInfoList, this.BuffInfo);
        this.BuffInfo.SetActive(false);
        this.BuffTitle.SetActive(false);
        List<BattleBuff> totalBuff = new List<BattleBuff>();
        totalBuff.AddRange(data.getBuffs());
        BattleBuff buffResist = data.GetResistBuff((int)ImpactType.Impact303_SkillRotation);
        if (buffResist != null)
        {
            totalBuff.Add(buffResist);
        }
        BattleBuff buffGrow = data.GetResistBuff((int)ImpactType.Impact518_GrowthMechanism);
        if (buffGrow != null)
        {
            totalBuff.Add(buffGrow);
        }
        for (int i = 0; i < totalBuff.Count; i++)
        {
            BattleBuff buffData = totalBuff[i];
            // A buff is shown when it is not hidden (hide != 1), and Impact518 is shown even when
            // hidden. buffType 4 aura buffs are left to the family list above.
            if (buffData.getConf().hide != 1 || buffData.getConf().type == (int)ImpactType.Impact518_GrowthMechanism)
            {
                if (buffData.getConf().buffType != 4)
                {
                    if (!BuffTitle.activeSelf)
                    {
                        BuffTitle.SetActive(true);
                    }
                    TipBuffInfo buffinfo;
                    // Same template rule as the other lists, keyed on i within totalBuff, so index
                    // 0 writes into BuffInfo itself.
                    if (i == 0)
                    {
                        buffinfo = TipBuffInfo.GetByComponent(this.BuffInfo);
                    }
                    else
                    {
                        GameObject item = GameObject.Instantiate<GameObject>(this.BuffInfo);
                        buffinfo = TipBuffInfo.GetByComponent(item);
                        item.transform.SetParent(this.BuffInfoList, false);
                    }

                    buffinfo.gameObject.SetActive(true);
                    buffinfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.BuffIcon, buffData.getIcon());
                    // Text is chosen by config type first. The buffType 6, hide 2 and buffAdd 6
                    // checks apply only when no named type matched, and the final else is the
                    // general form of description, optional unclearable note and turns left.
                    // DEF_BUFF with data6 equal to 2 shows the remaining count in place of turns.
                    if (buffData.getConf().type == (int)ImpactType.DEF_BUFF && buffData.getConf().data6 == 2)
                    {
                        buffinfo.BuffDesText.text = string.Format("{0}{1}", buffData.GetDesc(data), LanguageManager.Instance.GetLanguageText("battle_tips_countleft", buffData.GetLeftCountNum()));
                    }
                    else if ((buffData.getConf().type == (int)ImpactType.Impact303_SkillRotation))
                    {
                        // The rotation text alternates with the attacked count. Even counts such
                        // as 0, 2 and 4 use buffTip2, and odd counts use buffTip3. The description
                        // itself is not shown.
                        if (buffData.GetAttackedNum() % 2 == 0)
                        {
                            buffinfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(buffData.getConf().buffTip2);
                        }
                        else
                        {
                            buffinfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(buffData.getConf().buffTip3);
                        }
                    }
                    else if (buffData.getConf().type == (int)ImpactType.Impact487_FireShield)
                    {
                        // The fire shield shows the hit count and the turns left, without GetDesc.
                        buffinfo.BuffDesText.text = buffinfo.BuffDesText.text = string.Format("{0}{1}",
                            LanguageManager.Instance.GetLanguageText("battle_tips_hit_count", buffData.GetAttackedNum()),
                            LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", buffData.GetRound()));
                    }
                    else if (buffData.getConf().type == (int)ImpactType.Impact490_CriticalDamageTimes)
                    {
                        // Critical damage times, like DEF_BUFF with data6 2, shows the description
                        // plus the count left rather than turns.
                        buffinfo.BuffDesText.text = string.Format("{0}{1}", buffData.GetDesc(data), LanguageManager.Instance.GetLanguageText("battle_tips_countleft", buffData.GetLeftCountNum()));
                    }
                    else if (buffData.getConf().type == (int)ImpactType.Impact494_LureDebuff)
                    {
                        buffinfo.BuffDesText.text = string.Format("{0}", buffData.GetDesc(data));
                    }
                    else if (buffData.getConf().type == (int)ImpactType.Impact507_MartyrBuff)
                    {
                        // The martyr buff uses buffIcon3 and buffTip3 while GetLeftCountNum() is
                        // non-zero. At zero it switches to buffIcon2 and buffTip2 and appends the
                        // turns left.
                        if (buffData.GetLeftCountNum() != 0)
                        {
                            buffinfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.BuffIcon, buffData.getConf().buffIcon3);
                            buffinfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(buffData.getConf().buffTip3);
                        }
                        else
                        {
                            buffinfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.BuffIcon, buffData.getConf().buffIcon2);
                            buffinfo.BuffDesText.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText(buffData.getConf().buffTip2), LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", buffData.GetRound()));
                        }
                    }
                    else if (buffData.getConf().type == (int)ImpactType.Impact518_GrowthMechanism)
                    {
                        // The growth buff shows its base buffIcon and plain description. It can
                        // reach here while hidden because of the filter above.
                        buffinfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.BuffIcon, buffData.getConf().buffIcon);
                        buffinfo.BuffDesText.text = buffData.GetDesc(data);
                    }
                    else if (buffData.getConf().type == (int)ImpactType.Impact544_SuckBloodDebuff)
                    {
                        // The suck-blood debuff with data1 equal to 1 leaves out the turns-left
                        // part. Both forms add the impact_des_5559_unclear text when
                        // IsProtectFromClear is set.
                        if (buffData.getConf().data1 == 1)
                        {
                            if (buffData.IsProtectFromClear)
                            {
                                buffinfo.BuffDesText.text = string.Format("{0}{1}",
                                    buffData.GetDesc(data),
                                    LanguageManager.Instance.GetLanguageText("impact_des_5559_unclear"));
                            }
                            else
                            {
                                buffinfo.BuffDesText.text = string.Format("{0}", buffData.GetDesc(data));
                            }
                        }
                        else
                        {
                            if (buffData.IsProtectFromClear)
                            {
                                buffinfo.BuffDesText.text = string.Format("{0}{1}{2}",
                               buffData.GetDesc(data),
                               LanguageManager.Instance.GetLanguageText("impact_des_5559_unclear"),
                               LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", buffData.GetRound()));
                            }
                            else
                            {
                                buffinfo.BuffDesText.text = string.Format("{0}{1}",
                               buffData.GetDesc(data),
                               LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", buffData.GetRound()));
                            }
                        }
                    }
                    else if (buffData.getConf().type == (int)ImpactType.Impact558_CursedCoinBuff)
                    {
                        // The cursed coin icon follows the remaining count: 1 uses buffIcon, 2
                        // uses buffIcon2, 3 uses buffIcon3, and any other count keeps buffIcon.
                        int nums = buffData.GetLeftCountNum();
                        string icon = buffData.getConf().buffIcon;
                        if (nums == 1)
                        {
                            icon = buffData.getConf().buffIcon;
                        }
                        else if (nums == 2)
                        {
                            icon = buffData.getConf().buffIcon2;
                        }
                        else if (nums == 3)
                        {
                            icon = buffData.getConf().buffIcon3;
                        }
                        buffinfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.BuffIcon, icon);
                        buffinfo.BuffDesText.text = string.Format("{0}", buffData.GetDesc(data));
                    }
                    else if (buffData.getConf().buffType == 6)
                    {
                        buffinfo.BuffDesText.text = string.Format("{0}", buffData.GetDesc(data));
                    }
                    else if (buffData.getConf().hide == 2)
                    {
                        buffinfo.BuffDesText.text = string.Format("{0}", buffData.GetDesc(data));
                    }
                    else if (buffData.getConf().buffAdd == 6)
                    {
                        // Turns left are shown as AddNumber/data1 instead of GetRound(). For
                        // example, AddNumber 2 with data1 5 gives 2/5 inside the
                        // battle_tips_turnleft text.
                        string leftRoundNum = string.Format("{0}/{1}", buffData.AddNumber, buffData.getConf().data1);
                        //*===========  动态剩余回合通用规则 6  ======
                        if (buffData.IsProtectFromClear)
                        {
                            buffinfo.BuffDesText.text = string.Format("{0}{1}{2}",
                                buffData.GetDesc(data),
                                LanguageManager.Instance.GetLanguageText("impact_des_5559_unclear"),
                                LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", leftRoundNum));
                        }
                        else
                        {
                            buffinfo.BuffDesText.text = string.Format("{0}{1}",
                                buffData.GetDesc(data),
                                LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", leftRoundNum));
                        }
                    }
                    else
                    {
                        // General case: the description, then the unclearable note if the buff is
                        // protected from clearing, then GetRound() as turns left.
                        if (buffData.IsProtectFromClear)
                        {
                            buffinfo.BuffDesText.text = string.Format("{0}{1}{2}",
                                buffData.GetDesc(data),
                                LanguageManager.Instance.GetLanguageText("impact_des_5559_unclear"),
                                LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", buffData.GetRound()));
                        }
                        else
                        {
                            buffinfo.BuffDesText.text = string.Format("{0}{1}",
                                buffData.GetDesc(data),
                                LanguageManager.Instance.GetLanguageText("battle_tips_turnleft", buffData.GetRound()));
                        }
                    }

                    // HURT_REBOUND with data1 equal to 3 adds one extra row after the buff's own
                    // row, always as a clone of BuffInfo. The row uses buffIcon2 and buffTip2,
                    // with the left count filled in. It is added only when both strings are
                    // non-empty.
                    if (buffData.getConf().type == (int)ImpactType.HURT_REBOUND && buffData.getConf().data1 == 3)
                    {
                        string greatshadowTips = buffData.getConf().buffTip2;
                        string greatshadowIcon = buffData.getConf().buffIcon2;
                        if (!string.IsNullOrEmpty(greatshadowTips) && !string.IsNullOrEmpty(greatshadowIcon))
                        {
                            GameObject item = GameObject.Instantiate<GameObject>(this.BuffInfo);
                            TipBuffInfo extraBuffInfo = TipBuffInfo.GetByComponent(item);
                            item.transform.SetParent(this.BuffInfoList, false);
                            extraBuffInfo.gameObject.SetActive(true);
                            extraBuffInfo.BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.BuffIcon, greatshadowIcon);
                            extraBuffInfo.BuffDesText.text = LanguageManager.Instance.GetLanguageText(greatshadowTips, buffData.GetLeftCountNum());
                        }
                    }
                }

            }

        }

        #region 召唤物
        // Only minions with HP above 0 get a row: the config icon, HP as current over max in
        // orange (1, 0.5, 0), and the round text from UpdateRoundText. SetAsLastSibling places
        // each row after the ones before it. The title and list are shown whenever the list is
        // non-empty, even if every minion is at 0 HP.
        UnityUtil.ClearChildren(this.SummonedInfo, this.MinionItem);
        this.MinionItem.SetActive(false);
        List<BattleMinionData> tFullMinionList = data.GetMinionFullList();
        int tCount = tFullMinionList.Count;
        if (tCount > 0)
        {
            this.SummonedTitle.gameObject.SetActive(true);
            this.SummonedInfo.gameObject.SetActive(true);
            for (int i = 0; i < tCount; ++i)
            {
                BattleMinionData tMinionData = tFullMinionList[i];
                if (tMinionData.getHp() > 0)
                {
                    TipMinionInfo tminion;
                    if (i == 1)
                    {
                        tminion = TipMinionInfo.GetByComponent(this.MinionItem);
                    }
                    else
                    {
                        GameObject item = GameObject.Instantiate<GameObject>(this.MinionItem);
                        tminion = TipMinionInfo.GetByComponent(item);
                        item.transform.SetParent(this.SummonedInfo, false);
                    }
                    tminion.gameObject.SetActive(true);
                    tminion.MinionImage.sprite = ReplaceAssetManager.LoadSprite(IconType.BuffIcon, tMinionData.Config.icon);
                    tminion.MinionHpText.text = string.Format("{0}/{1}", tMinionData.getHp(), tMinionData.getMaxHp());
                    tminion.MinionHpText.color = new Color(1f, 0.5f, 0f, 1f);
                    tminion.UpdateRoundText(tMinionData);
                    tminion.transform.SetAsLastSibling();
                }

            }
        }
        else
        {
            this.SummonedTitle.gameObject.SetActive(false);
            this.SummonedInfo.gameObject.SetActive(false);
        }
        #endregion

        // Resist rows are built before the layout rebuilds below, so ResistInfoRect is measured
        // with its final children.
        SetResistInfo(data);

        // Shown when TalentsSkillId > 0. Each impact of the talent skill that has a description
        // rewrites TalentDesc, so the text of the last such impact is the one that stays. The
        // first argument is talentRate at TalentsSkillLv - 1, and the second is a magnitude from
        // num or rate at getSkillLevel() - 1.
        this.TalentInfoRect.gameObject.SetActive(false);
        if (data.TalentsSkillId > 0)
        {
            this.TalentInfoRect.gameObject.SetActive(true);
            ConfSkill confSkillTalents = ConfSkill.Get(data.TalentsSkillId);
            if (confSkillTalents != null)
            {
                List<int> totalImpact = confSkillTalents.impactEnemy.Concat(confSkillTalents.impactFriend).ToList();
                for (int i = 0; i < totalImpact.Count; i++)
                {
                    ConfImpact confImpact = ConfImpact.Get(totalImpact[i]);
                    if (!string.IsNullOrEmpty(confImpact.impactDes))
                    {
                        // impactWave multiplies per-turn amounts. For impacts with buffTime > 0
                        // whose type is in TipsAddList or in either extra last-hurt list, it
                        // equals buffTime, so buffTime 3 shows three times the per-turn value. All
                        // other impacts use 1.
                        if (confImpact.buffTime > 0 && (GameConstants.TipsAddList.Contains(confImpact.type)
                        || BattleLogicUtils.IMPACT_EXTRA_LASTHURT.Contains(confImpact.type)
                        || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type)))
                        {
                            impactWave = confImpact.buffTime;
                        }
                        else
                        {
                            impactWave = 1;
                        }
                        // A non-zero num[0] means the impact is described by its num table.
                        // Otherwise the amount comes from the rate table, mostly scaled by attack.
                        if (confImpact.num[0] != 0)
                        {
                            this.TalentDesc.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, confImpact.talentRate[data.TalentsSkillLv - 1], Mathf.Abs(confImpact.num[data.getSkillLevel() - 1] * impactWave));
                        }
                        else
                        {
                            int hurt = 0;
                            // Here rate is a percentage of attack. Rate 150 with atk 2000 gives
                            // 150 * 2000 / 100 = 3000, which is then multiplied by impactWave.
                            if (confImpact.type == (int)ImpactType.LAST_HURT || confImpact.type == (int)ImpactType.LAST_HURT_ADD)
                            {
                                hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 100;
                                hurt *= impactWave;
                            }
                            else if (confImpact.type == (int)ImpactType.LAST_HURT_PLUS || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type))
                            {
                                // Here rate is per mille of attack: rate 150 with atk 2000 gives
                                // 300. Integer division truncates, so rate 5 with atk 150 gives
                                // 750 / 1000 = 0.
                                hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                hurt *= impactWave;
                            }
                            else if (confImpact.type == (int)ImpactType.LAST_HURT_ADD_RATE || confImpact.type == (int)ImpactType.LAST_HURT_LAYER)
                            {
                                hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                hurt *= impactWave;
                            }
                            else if (confImpact.type == (int)ImpactType.IMPACT_NO_EFFECT && confImpact.data1 == 80)
                            {
                                hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                if (confImpact.buffTime > 0)
                                {
                                    hurt *= confImpact.buffTime;
                                }
                                
                            }
                            else if (confImpact.type == (int)ImpactType.Impact365_DotWithReduceDef)
                            {
                                hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                hurt *= impactWave;
                            }
                            else if (BattleLogicUtils.THOUSAND_LASTHURT_LIST.Contains(confImpact.type))
                            {
                                hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                hurt *= impactWave;
                            }
                            else
                            {
                                // Fallback: rate is shown unscaled by attack, times impactWave.
                                hurt = confImpact.rate[data.getSkillLevel() - 1] * impactWave;
                            }
                            this.TalentDesc.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, confImpact.talentRate[data.TalentsSkillLv - 1], Mathf.Abs(hurt));
                        }

                    }
                }
                // The icon and name are set only when the talent skill config was found. Otherwise
                // the rect stays visible with its earlier content.
                this.TalentIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.TypenodeIcon,confSkillTalents.icon);
                this.TalentName.text = LanguageManager.Instance.GetLanguageText(confSkillTalents.name);
            }
        }
        else
        {
            this.TalentInfoRect.gameObject.SetActive(false);
        }
        // The realm and family blocks set their own visibility.
        OnInitRealm(data);
        OnInitFamilyResist(data);
        // getRelation() is 1-based: relation 1 picks Icon_professional_red and 5 picks
        // Icon_professional_gold. A value outside 1 to 5 throws ArgumentOutOfRangeException from
        // the list indexer.
        this.RelutionImg.sprite = ReplaceAssetManager.LoadSprite(IconType.RelationIcon,IconList[data.getRelation() - 1]);
        this.RoundTxt.text = data.round.ToString();
        // The first figure is HP plus shield: 800 HP with a 200 shield and max 1000 shows "1000/"
        // followed by "1000", so the first figure can exceed the second.
        this.HpCurTxt.text = string.Format("{0}/", data.getHp() + data.getShieldHp());
        this.HpTotalTxt.gameObject.SetActive(true);
        this.HpTotalTxt.text = data.getMaxHp().ToString();
        // Run before the rebuilds so SkillNameText's width is final when SkillName is laid out.
        RebuildSkillInfoUI();
        LayoutRebuilder.ForceRebuildLayoutImmediate(SkillName);
        LayoutRebuilder.ForceRebuildLayoutImmediate(SkillInfoList);
        LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_TipSkillInfoList3);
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
        // BgImageAlpha is rebuilt after all of its contents so that its sizeDelta is current when
        // BgImage copies it.
        LayoutRebuilder.ForceRebuildLayoutImmediate(BgImageAlpha.rectTransform);
        // BgImage is scaled up from BgImageAlpha: 610 by 590 becomes 1000 by 1000. Both share the
        // same anchored position.
        this.BgImage.rectTransform.sizeDelta = new Vector2(this.BgImageAlpha.rectTransform.sizeDelta.x / 0.61f, this.BgImageAlpha.rectTransform.sizeDelta.y / 0.59f);
        this.BgImage.rectTransform.anchoredPosition = new Vector2(this.BgImageAlpha.rectTransform.anchoredPosition.x, this.BgImageAlpha.rectTransform.anchoredPosition.y);
        // The same sizing is repeated through UnityUtil.SetFrameOut with 1, so it picks up any
        // size change that settles after this frame's rebuild.
        UnityUtil.SetFrameOut(1, delegate
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.BgImageAlpha.rectTransform);
            this.BgImage.rectTransform.sizeDelta = new Vector2(this.BgImageAlpha.rectTransform.sizeDelta.x / 0.61f, this.BgImageAlpha.rectTransform.sizeDelta.y / 0.59f);
            this.BgImage.rectTransform.anchoredPosition = new Vector2(this.BgImageAlpha.rectTransform.anchoredPosition.x, this.BgImageAlpha.rectTransform.anchoredPosition.y);
        });
        // Boss() == 3 units hide the defense skill block and the HP total, show ??? as HP, and
        // fill the observer strip.
        if (data.Boss() == 3)
        {
            this.DefSkillName.gameObject.SetActive(false);
            this.DefSkillDesList.gameObject.SetActive(false);
            if (HpCurTxt)
            {
                HpCurTxt.SetText("???");
            }
            this.HpTotalTxt.gameObject.SetActive(false);
            // The items are rebuilt from tranObserver's current children, and each child is hidden
            // before any data is applied.
            observerPrefabs = new ObserverItem[tranObserver.childCount];
            for (int i = 0; i < tranObserver.childCount; i++)
            {
                GameObject item = tranObserver.GetChild(i).gameObject;
                item.gameObject.SetActive(false);
                observerPrefabs[i] = new ObserverItem(item);
            }
            // Observers are sorted by ascending gridX. If there are more observers than children,
            // the extra observers get no row. Children beyond the data count stay hidden.
            var ObserverDataList = data.ObserverDataList.OrderBy(d => d.gridX).ToList();
            for (int i = 0; i < ObserverDataList.Count; i++)
            {
                if (observerPrefabs.Length > i)
                {
                    observerPrefabs[i].SetData(ObserverDataList[i]);
                }
            }
        }

        // The strip shows only for Boss() == 3 units that have at least one observer.
        RectObserver.gameObject.SetActive(data.Boss() == 3 && data.ObserverDataList.Count > 0);
        // SetVisible is scheduled through UnityUtil.SetFrameOut with 5 and moves the tip back to x
        // 0 once the layout work above has had frames to settle.
        UnityUtil.SetFrameOut(5, SetVisible);
    }

    /// <summary>
    /// Lists resist buffs by cloning ResistInfoRect's child named Image. Buffs are skipped when
    /// hide is 3, when the type is one of the listed impact types, or when the type is in
    /// TROOP_TALENT_SKILL. The rect is shown whenever GetResistBuffs() is non-empty, even if every
    /// buff was filtered out.
    /// </summary>
    private void SetResistInfo(BattleHuman data)
    {
        ResistInfoRect.gameObject.SetActive(false);
        // The template is found by the child name Image and hidden, so that only the clones show.
        var ResistInfo = ResistInfoRect.Find("Image");
        ResistInfo.gameObject.SetActive(false);
        List<BattleBuff> buffs = data.GetResistBuffs();
        if (buffs.Count > 0)
        {

            UnityUtil.ClearChildren(ResistInfoRect,ResistInfo.gameObject);
            for (var i = 0; i < buffs.Count; i++)
            {
                ConfImpact confimapct = buffs[i].getConf();
                if (confimapct.hide != 3
                    && confimapct.type != (int)ImpactType.Impact372_GenerateResonanceGem
                    && confimapct.type != (int)ImpactType.Impact421_AddGemLevelMaxMana
                    && confimapct.type != (int)ImpactType.Impact422_RandomGenSpecialGem
                    && confimapct.type != (int)ImpactType.Impact449_UniverseCore
                    && confimapct.type != (int)ImpactType.Impact516_DrangonGemFamily
                    && confimapct.type != (int)ImpactType.Impact518_GrowthMechanism
                    && !GameConstants.TROOP_TALENT_SKILL.Contains(confimapct.type))
                {
                    GameObject item = UnityUtil.CreateObject(ResistInfo.gameObject, ResistInfoRect, true);
                    item.gameObject.SetActive(true);
                    // Each clone's widgets are found by path, so the template must keep GameObject
                    // (1)/ResistIconImage, SkillInfo/SkillDes and GameObject
                    // (1)/ResistRoundImage/ResistRoundText.
                    Image ResisitIcon = item.transform.Find("GameObject (1)/ResistIconImage").GetComponent<Image>();
                    TextMeshProUGUI ResisitDesc = item.transform.Find("SkillInfo/SkillDes").GetComponent<TextMeshProUGUI>();
                    ResisitIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.BuffIcon, confimapct.buffIcon);
                    TextMeshProUGUI ResisitRoundTxt = item.transform.Find("GameObject (1)/ResistRoundImage/ResistRoundText").GetComponent<TextMeshProUGUI>();
                    // The description comes from BabylonTowerNewModel.GetImpactDesc for the buff's
                    // impact config.
                    ResisitDesc.text = HotSingleton<BabylonTowerNewModel>.Instance.GetImpactDesc(confimapct);
                    // The round badge is shown only when the unit has IsbuffsResistRoundSkill
                    // above 0 and this buff's GetResistSkillRound() is above 0. In every other
                    // case it is hidden.
                    if (data.IsbuffsResistRoundSkill > 0)
                    {
                        ResisitRoundTxt.transform.parent.gameObject.SetActive(true);
                        int leftRound = buffs[i].GetResistSkillRound();
                        if (leftRound > 0)
                        {
                            ResisitRoundTxt.text = leftRound.ToString();
                        }
                        else
                        {
                            ResisitRoundTxt.transform.parent.gameObject.SetActive(false);
                        }

                    }
                    else
                    {
                        ResisitRoundTxt.transform.parent.gameObject.SetActive(false);
                    }
                }
            }
            ResistInfoRect.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shown when RealMId &gt; 0. The number of units sharing the realm on this unit's side, taken
    /// from the enemy or hero team dictionary, is mapped through BattleModel.RealmConfDic to a
    /// level lv. The per-level tables are read at lv - 1. As in the talent block, each impact with
    /// a description rewrites RealmDesc, so the last one stays.
    /// </summary>
    private void OnInitRealm(BattleHuman data)
    {
        this.RealmInfoRect.gameObject.SetActive(false);
        if (data.RealMId > 0)
        {
            this.RealmInfoRect.gameObject.SetActive(true);
            ConfRealm confitem = ConfRealm.Get(data.RealMId);
            ConfSkill confSkillTalents = ConfSkill.Get(confitem.activeSkill);
            if (confSkillTalents != null)
            {
                List<int> totalImpact = confSkillTalents.impactEnemy.Concat(confSkillTalents.impactFriend).ToList();
                int realmCount = 0;
                int lv = 0;
                if (data.IsEnemy)
                {
                    realmCount = HotSingleton<BattleManager>.Instance.battleInfo.RealmTeamEnemyDic[data.RealMId].Count;
                    
                }
                else
                {
                    realmCount = HotSingleton<BattleManager>.Instance.battleInfo.RealmTeamHeroDic[data.RealMId].Count;
                }
                // lv is 1-based because the tables below read it as lv - 1. A team count of 1 that
                // maps to level 1 reads index 0.
                lv = BattleModel.RealmConfDic[realmCount];
                for (int i = 0; i < totalImpact.Count; i++)
                {
                    ConfImpact confImpact = ConfImpact.Get(totalImpact[i]);
                    if (!string.IsNullOrEmpty(confImpact.impactDes))
                    {
                        // Realm amounts are not multiplied by turns, so impactWave is set to 1
                        // before the formulas.
                        impactWave = 1;

                        // For this type, rate[lv - 1] is a minion config id. The text shows that
                        // minion's atk and hp, followed by the realm member count.
                        if (confImpact.type == (int)ImpactType.SUMMON_MINION_RATE)
                        {
                            HotConfMinion confMinion = HotConfMinion.Get(confImpact.rate[lv - 1]);
                            this.RealmDesc.text = string.Format("{0}{1}",LanguageManager.Instance.GetLanguageText(confImpact.impactDes, confMinion.atk, confMinion.hp), LanguageManager.Instance.GetLanguageText("realm_tips_numbers", realmCount));
                        }
                        else if (confImpact.num[0] != 0)
                        {
                            this.RealmDesc.text = string.Format("{0}{1}",LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(confImpact.num[lv - 1] * impactWave)),LanguageManager.Instance.GetLanguageText("realm_tips_numbers", lv));
                        }
                        else
                        {
                            int hurt = 0;
                            if (confImpact.type == (int)ImpactType.LAST_HURT || confImpact.type == (int)ImpactType.LAST_HURT_ADD)
                            {
                                // Same percentage-of-attack formula as in the talent block, but
                                // indexed by realm level instead of skill level.
                                hurt = confImpact.rate[lv - 1] * data.getAtk() / 100;
                                hurt *= impactWave;
                            }
                            else if (confImpact.type == (int)ImpactType.LAST_HURT_PLUS || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type))
                            {
                                hurt = confImpact.rate[lv - 1] * data.getAtk() / 1000;
                                hurt *= impactWave;
                            }
                            else if (confImpact.type == (int)ImpactType.LAST_HURT_ADD_RATE || confImpact.type == (int)ImpactType.LAST_HURT_LAYER)
                            {
                                hurt = confImpact.rate[lv - 1] * data.getAtk() / 1000;
                                hurt *= impactWave;
                            }
                            else if (confImpact.type == (int)ImpactType.Impact365_DotWithReduceDef)
                            {
                                hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                hurt *= impactWave;
                            }
                            else if (BattleLogicUtils.THOUSAND_LASTHURT_LIST.Contains(confImpact.type))
                            {
                                hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                                hurt *= impactWave;
                            }
                            else
                            {
                                hurt = confImpact.rate[lv - 1] * impactWave;
                            }
                            this.RealmDesc.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(hurt)), LanguageManager.Instance.GetLanguageText("realm_tips_numbers", realmCount));
                        }
                    }
                }
                // The realm icon and title are filled from the ConfRealm entry. The title is the
                // battle_tips_realm_title text followed by the realm name.
                this.RealmIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.TypenodeIcon, confitem.icon);
                this.RealmName.text =string.Format("{0}{1}",LanguageManager.Instance.GetLanguageText("battle_tips_realm_title"), LanguageManager.Instance.GetLanguageText(confitem.name));
            }
        }
        else
        {
            this.RealmInfoRect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shown only for FamilyId 12, 13, 14 or 15 that has a ConfFamily entry. The text starts with
    /// bonusDes2. bonus1 and bonus2 follow when they are configured, each after a blank line,
    /// because AppendLine("") comes after a text that already ended with AppendLine.
    /// </summary>
    private void OnInitFamilyResist(BattleHuman data)
    {
        this.FamilyInfoRect.gameObject.SetActive(false);
        if (data.FamilyId == 12
            || data.FamilyId == 13
            || data.FamilyId == 14
            || data.FamilyId == 15)
        {
            this.FamilyInfoRect.gameObject.SetActive(true);
            ConfFamily confFamily = ConfFamily.Get(data.FamilyId);
            if (confFamily != null)
            {
                this.FamilyIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.TypenodeIcon,confFamily.icon);
                this.FamilyName.text = string.Format("{0}{1}",LanguageManager.Instance.GetLanguageText("family_tip_battle_title_01"), LanguageManager.Instance.GetLanguageText(confFamily.name));
                var strB = new StringBuilder();
                strB.AppendLine(LanguageManager.Instance.GetLanguageText(confFamily.bonusDes2));
                if (data.FamilyId == 10)
                {
                    ConfHero confHero = ConfHero.Get(data.GetConfSn);

                    if (confHero != null)
                    {
                        string[] speedkeyArr = new string[] { "DRAGONSLAYER_GEM_SKILL_VFAST_RATE",
                            "DRAGONSLAYER_GEM_SKILL_FAST_RATE",
                            "DRAGONSLAYER_GEM_SKILL_AVG_RATE",
                            "DRAGONSLAYER_GEM_SKILL_SLOW_RATE" };
                        var rateKeyArr = ConfigExtend.GetStringArr(ConfConstants.Get("DRAGONSLAYER_GEM_SKILL_KEY"));
                        int index = ConfigExtend.ManaSpeed(confHero);
                        var mul = ConfigExtend.GetIntegerArr(ConfConstants.Get(speedkeyArr[index]));



                        int starindex = confHero.star - 3;
                        starindex = Mathf.Clamp(starindex, 0, rateKeyArr.Count - 1);
                        if (!string.IsNullOrEmpty(confFamily.bonus1))
                        {
                            strB.AppendLine("");
                            strB.AppendFormat(LanguageManager.Instance.GetLanguageText(confFamily.bonus1), mul[1], mul[2], mul[3], mul[4], rateKeyArr[starindex]);
                        }
                        if (!string.IsNullOrEmpty(confFamily.bonus2))
                        {
                            strB.AppendLine("");
                            strB.Append(LanguageManager.Instance.GetLanguageText(confFamily.bonus2));
                        }
                    }
                }
                else if (data.FamilyId == 14)
                {
                    if (!string.IsNullOrEmpty(confFamily.bonus1))
                    {
                        strB.AppendLine("");
                        strB.Append(LanguageManager.Instance.GetLanguageText(confFamily.bonus1));
                    }
                    if (!string.IsNullOrEmpty(confFamily.bonus2))
                    {
                        //计算出该角色吸血情况 -------------------
                        var guardBuff = data.GetResistBuff((int)ImpactType.Impact449_UniverseCore);
                        if (guardBuff != null)
                        {
                            var confImp = guardBuff.getConf();
                            if (confImp != null)
                            {
                                int sn = confImp.data1;
                                if (sn != 0)
                                {
                                    int lv = (int)(100.0f * guardBuff.GetAttackedNum() / sn);
                                    if (lv > 100)
                                        lv = 100;
                                    strB.AppendLine("");
                                    strB.Append(LanguageManager.Instance.GetLanguageText(confFamily.bonus2, lv));
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(confFamily.bonus1))
                    {
                        strB.AppendLine("");
                        strB.Append(LanguageManager.Instance.GetLanguageText(confFamily.bonus1));
                    }
                    if (!string.IsNullOrEmpty(confFamily.bonus2))
                    {
                        strB.AppendLine("");
                        strB.Append(LanguageManager.Instance.GetLanguageText(confFamily.bonus2));
                    }
                }
                this.FamilyDesc.text = strB.ToString();
            }
            else
            {
                this.FamilyInfoRect.gameObject.SetActive(false);
            }
        }
        else
        {
            this.FamilyInfoRect.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Adds a row to SkillInfoList for each impact id in totalImpact that has a description, and
    /// ids without one get no row. Values come from num or rate at getSkillLevel() - 1, so level 1
    /// reads index 0, with many type-specific formats. The shared impactWave field is written here
    /// before it is used.
    /// </summary>
    private void InitSkillInfo(List<int> totalImpact,BattleHuman data)
    {
        for (int i = 0; i < totalImpact.Count; i++)
        {
            ConfImpact confImpact = ConfImpact.Get(totalImpact[i]);
            if (!string.IsNullOrEmpty(confImpact.impactDes))
            {
                TipSkillInfo buffinfo;
                // Index 0 writes into the SkillInfo template itself, and every other index clones
                // it under SkillInfoList.
                if (i == 0)
                {
                    buffinfo = TipSkillInfo.GetByComponent(this.SkillInfo);
                }
                else
                {
                    GameObject item = GameObject.Instantiate<GameObject>(this.SkillInfo);
                    buffinfo = TipSkillInfo.GetByComponent(item);
                    item.transform.SetParent(this.SkillInfoList, false);
                }

                buffinfo.gameObject.SetActive(true);
                if (confImpact.buffTime > 0 && (GameConstants.TipsAddList.Contains(confImpact.type)
                    || BattleLogicUtils.IMPACT_EXTRA_LASTHURT.Contains(confImpact.type)
                    || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type)))
                {
                    impactWave = confImpact.buffTime;
                }
                else
                {
                    impactWave = 1;
                }
                if (confImpact.num[0] != 0)
                {
                    buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(confImpact.num[data.getSkillLevel() - 1] * impactWave));
                                        
                }
                else if (confImpact.type == (int)ImpactType.Impact330_DotWithPowerPercent)
                {
                    int hurt = 0;
                    hurt = confImpact.rate[data.getSkillLevel() - 1] * impactWave;
                    buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(hurt));
                }
                else
                {             
                    // Two chains follow. The first computes hurt from rate, using percentage, per
                    // mille or raw scaling depending on type. The second picks the text format,
                    // and many of its branches and its default use that hurt.
                    int hurt = 0;
                    if (confImpact.type == (int)ImpactType.LAST_HURT || confImpact.type == (int)ImpactType.LAST_HURT_ADD || BattleLogicUtils.IMPACT_EXTRA_LASTHURT.Contains(confImpact.type))
                    {
                        hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 100;
                        hurt *= impactWave;

                    }
                    else if (confImpact.type == (int)ImpactType.LAST_HURT_PLUS || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type))
                    {
                        hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                        hurt *= impactWave;

                    }
                    else if (confImpact.type == (int)ImpactType.LAST_HURT_ADD_RATE || confImpact.type == (int)ImpactType.LAST_HURT_LAYER)
                    {
                        hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                        hurt *= impactWave;

                    }
                    else if (confImpact.type == (int)ImpactType.ENHANCE_MATCH_ITEM || confImpact.type == (int)ImpactType.Enhance_Match_Item_New_222)
                    {
                        hurt = confImpact.rate[0] * data.getAtk() / 1000;
                        hurt *= impactWave;
                    }
                    else if (confImpact.type == (int)ImpactType.Impact334_DotDiffusion)
                    {
                        hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                        hurt *= impactWave;

                    }
                    else if (confImpact.type == (int)ImpactType.Impact343_SpecialDot)
                    {
                        hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                        hurt *= impactWave;

                    }
                    else if (confImpact.type == (int)ImpactType.Impact360_DirectInjuryDot)
                    {
                        hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                        hurt *= impactWave;

                    }
                    else if (confImpact.type == (int)ImpactType.Impact365_DotWithReduceDef)
                    {
                        hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                        hurt *= impactWave;
                    }
                    else if (BattleLogicUtils.THOUSAND_LASTHURT_LIST.Contains(confImpact.type))
                    {
                        hurt = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                        hurt *= impactWave;
                    }
                    else
                    {

                        hurt = confImpact.rate[data.getSkillLevel() - 1] * impactWave;
                    }
                    // Add-rate and layer impacts also get blockRate and ignoreRate, each being a
                    // data value per mille of attack times impactWave. data1 200 with atk 1000 and
                    // wave 2 gives 200 * 1000 / 1000 * 2 = 400.
                    if (confImpact.type == (int)ImpactType.LAST_HURT_ADD_RATE || confImpact.type == (int)ImpactType.LAST_HURT_LAYER)
                    {
                        int blockRate = confImpact.data1 * data.getAtk() / 1000 * impactWave;
                        int ignoreRate = confImpact.data2 * data.getAtk() / 1000 * impactWave;
                        buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(hurt), blockRate, ignoreRate);
                    }
                    else if (confImpact.type == (int)ImpactType.IMPACT_NO_EFFECT && confImpact.data1 == 177)
                    {
                        ConfImpact confImpactBuff = ConfImpact.Get(confImpact.data2);
                        ConfImpact confImpactAdd = ConfImpact.Get(confImpact.data3);
                        if (confImpactBuff != null && confImpactAdd != null)
                        {
                            int atkRate = confImpactAdd.rate[data.getSkillLevel() - 1];
                            hurt = confImpactBuff.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                            int hurtAdd = confImpactBuff.data1 * data.getAtk() / 1000;
                            int max = hurt + confImpactBuff.data2 * hurtAdd;
                            if (confImpactAdd != null && confImpactAdd != null)
                            {
                                if (confImpactAdd.type == (int)ImpactType.TAUNT_BUFF)
                                {
                                    buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpactBuff.impactDes, Mathf.Abs(hurt), hurtAdd, max);
                                }
                                else
                                {
                                    buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpactBuff.impactDes, atkRate, Mathf.Abs(hurt), hurtAdd, max);
                                }
                            }

                        }

                    }
                    else if (confImpact.type == (int)ImpactType.ADD_BUFF_KILL)
                    {
                        ConfImpact confImpactBuff = ConfImpact.Get(confImpact.data1);
                        int atkRadio = confImpactBuff.num[data.getSkillLevel() - 1];
                        int hurtRadio = confImpactBuff.rate[data.getSkillLevel() - 1];
                        int addCount = (int)(data.getAtk() * hurtRadio * 0.001f);
                        atkRadio += addCount;
                        buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, atkRadio, atkRadio * confImpactBuff.data2);
                    }
                    else if (confImpact.type == (int)ImpactType.EXTRA_DAMAGE_BY_MATCH_ITEM_COUNT)
                    {
                        buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, confImpact.data2, confImpact.data3);
                    }
                    else if (confImpact.type == (int)ImpactType.POWER_PERCENT_BY_CELL_COUNT_202)
                    {
                        buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(hurt), confImpact.data2);
                    }
                    else if (confImpact.type == (int)ImpactType.EXTRA_LOW_DEF_BY_MATCH_ITEM_COUNT)
                    {
                        buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, confImpact.rate[data.getSkillLevel() - 1], confImpact.data2, confImpact.data3);
                    }
                    else if (confImpact.type == (int)ImpactType.BUFF_TRANSFER)
                    {
                        ConfImpact refImpact = ConfImpact.Get(confImpact.data1);
                        int addCount = (int)(refImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000f);
                        buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, addCount);
                    }                     
                    else
                    {
                        buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes, Mathf.Abs(hurt));
                    }

                }
                // When the unit's growth buff has data6 equal to this impact's sn, the finished
                // text is wrapped in impact_518_growth_tip_des, and buffTip3 is appended for
                // enemies or buffTip2 otherwise.
                BattleBuff buffGrow = data.GetResistBuff((int)ImpactType.Impact518_GrowthMechanism);
                if(buffGrow!=null)
                {
                    if (buffGrow.getConf().data6 == confImpact.sn)
                    {
                        string buffTips = data.IsEnemy
                            ? LanguageManager.Instance.GetLanguageText(confImpact.buffTip3)
                            : LanguageManager.Instance.GetLanguageText(confImpact.buffTip2);
                        buffinfo.SkillDes.text = LanguageManager.Instance.GetLanguageText( "impact_518_growth_tip_des", buffinfo.SkillDes.text) + " " + buffTips;
                    }
                }
                // Each row is rebuilt right after its text is final, so the list sees the correct
                // height.
                LayoutRebuilder.ForceRebuildLayoutImmediate(buffinfo.gameObject.GetComponent<RectTransform>());
            }
        }
    }

    /// <summary>
    /// SkillNameText gets the width left in SkillName after SkillTitle's preferred width, and also
    /// after the group spacing when SkillName has a HorizontalLayoutGroup: 400 - 120 - 10 = 270.
    /// Its height is kept. It reads SkillName's current sizeDelta.
    /// </summary>
    private void RebuildSkillInfoUI()
    {
        HorizontalLayoutGroup group = this.SkillName.GetComponent<HorizontalLayoutGroup>();
        if (group != null)
        {
            this.SkillNameText.rectTransform.sizeDelta = Vector2.right * (this.SkillName.sizeDelta.x - this.SkillTitle.preferredWidth - group.spacing)
                            + Vector2.up * this.SkillNameText.rectTransform.sizeDelta.y;
        }
        else
        {
            this.SkillNameText.rectTransform.sizeDelta = Vector2.right * (this.SkillName.sizeDelta.x - this.SkillTitle.preferredWidth)
                + Vector2.up * this.SkillNameText.rectTransform.sizeDelta.y;
        }
        
    }

    /// <summary>
    /// Parks the tip by hiding it and moving it to x 2000, keeping y. OnUpdate reactivates it but
    /// leaves x alone until SetVisible brings it back.
    /// </summary>
    public void SetPoolX()
    {
        if (this.rectTransform == null)
        {
            this.rectTransform = this.gameObject.GetComponent<RectTransform>();
        }
        this.gameObject.SetActive(false);
        this.rectTransform.anchoredPosition = new Vector2(2000, this.rectTransform.anchoredPosition.y);
    }

    /// <summary>
    /// Returns the tip to x 0 and keeps y. OnUpdate schedules it five frames out.
    /// </summary>
    public void SetVisible()
    {
        if (this.rectTransform == null)
        {
            this.rectTransform = this.gameObject.GetComponent<RectTransform>();
        }
        this.rectTransform.anchoredPosition = new Vector2(0, this.rectTransform.anchoredPosition.y);
    }


    /// <summary>
    /// Scratch multiplier shared by InitSkillInfo, the talent block and the realm block. Each of
    /// them sets it before reading it, so its value between calls carries no meaning.
    /// </summary>
    private int impactWave;
    /// <summary>
    /// Relation sprite names, indexed by relation - 1. Every constructor fills in the same five
    /// names in the same order.
    /// </summary>
    private List<string> IconList;
    /// <summary>
    /// Leaves the MonoSkin binding and all widgets unset. SetMonoSkin has to be called before the
    /// tip is used.
    /// </summary>
    public MonsterTip()
    {
        this.IconList = new List<string>()
        {
             "Icon_professional_red",
             "Icon_professional_green",
             "Icon_professional_blue",
             "Icon_professional_purple",
             "Icon_professional_gold"
        };
    }

    /// <summary>
    /// Binds only when the GameObject carries a MonoSkin. Without one, the instance stays unbound
    /// like the parameterless case.
    /// </summary>
    public MonsterTip(GameObject go)
    {
        this.IconList = new List<string>()
        {
            "Icon_professional_red",
            "Icon_professional_green",
            "Icon_professional_blue",
            "Icon_professional_purple",
            "Icon_professional_gold"
        };
        MonoSkin skin = go.GetComponent<MonoSkin>();
        if (skin != null)
        {
            SetMonoSkin(skin);
        }
    }
    public MonsterTip(MonoSkin monoSkin)
    {
        this.IconList = new List<string>()
        {
             "Icon_professional_red",
             "Icon_professional_green",
             "Icon_professional_blue",
             "Icon_professional_purple",
             "Icon_professional_gold"
        };
        SetMonoSkin(monoSkin);
    }

    /// <summary>
    /// Binds in both directions. bindData lets GetByComponent return this same instance later.
    /// Every widget is then looked up in the skin by name, so renaming a prefab node means changing
    /// its string here. AfterSetMonoSkin runs last because BeforeInit needs the three
    /// TipSkillInfoList3_*Go objects.
    /// </summary>
    public void SetMonoSkin(MonoSkin monoSkin)
    {
        monoSkin.bindData = this;
        this.monoSkin = monoSkin;
        this.gameObject = monoSkin.gameObject;
        this.transform = monoSkin.transform;
        
        BgImage = monoSkin.GetComponentInMonoSkin<Image>("BgImage");
        BgImageAlpha = monoSkin.GetComponentInMonoSkin<Image>("BgImageAlpha");
        HeroNameText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("HeroNameText");
        DefSkillName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("DefSkillName");
        DefSkillDesList = monoSkin.GetComponentInMonoSkin<RectTransform>("DefSkillDesList");
        DefSkillInfo = monoSkin.GetGameObject("DefSkillInfo");
        SkillName = monoSkin.GetComponentInMonoSkin<RectTransform>("SkillName");
        SkillTitle = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("SkillTitle");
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
        RelutionImg = monoSkin.GetComponentInMonoSkin<Image>("RelutionImg");
        RoundTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("RoundTxt");
        HpCurTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("HpCurTxt");
        HpTotalTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("HpTotalTxt");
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
        RectObserver = monoSkin.GetComponentInMonoSkin<RectTransform>("RectObserver");
        tranObserver = monoSkin.GetComponentInMonoSkin<RectTransform>("tranObserver");
        FamilyInfoRect = monoSkin.GetComponentInMonoSkin<RectTransform>("FamilyInfoRect");
        FamilyDescInfoRect =  monoSkin.GetComponentInMonoSkin<RectTransform>("FamilyDescInfoRect");
        FamilyIconImage = monoSkin.GetComponentInMonoSkin<Image>("FamilyIconImage");
        FamilyName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("FamilyName");
        FamilyDesc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("FamilyDesc");
       

        AfterSetMonoSkin();
    }
    public void AfterSetMonoSkin()
    {
        BeforeInit();
    }

    /// <summary>
    /// True only for a non-null instance whose monoSkin also passes Unity's object test, so a tip
    /// whose MonoSkin was destroyed reads as false.
    /// </summary>
    public static implicit operator bool(MonsterTip value)
    {
        return value != null && value.monoSkin;
    }
    /// <summary>
    /// Returns the MonsterTip already bound to the GameObject's MonoSkin, or creates one. A new one
    /// binds itself through SetMonoSkin, so the next call returns that same instance.
    /// </summary>
    public static MonsterTip GetByComponent(GameObject go)
    {
        MonoSkin skin = go.GetComponent<MonoSkin>();
        if (skin != null && skin.bindData is MonsterTip)
        {
            return skin.bindData as MonsterTip;
        }
        else
        {
            return new MonsterTip(skin);
        }
    }

    /// <summary>
    /// Set together by SetMonoSkin. gameObject and transform are the skin's own, and OnUpdate,
    /// SetPoolX and SetVisible act on them.
    /// </summary>
    public MonoSkin monoSkin;
    public GameObject gameObject;
    public Transform transform;
}
}
