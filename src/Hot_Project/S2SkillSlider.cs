/*
 * Binds named parts of a MonoSkin (a power bar, up to four clickable skill icons, a tip panel and
 * sixteen buff rows) and drives them during a battle. Binding runs SetMonoSkin, which looks up
 * every part by name and then calls AfterSetMonoSkin and BeforeInit to wrap the buff rows into
 * BuffListInfo. The Init methods store each icon's tip text, set its sprite and register a click
 * handler. A click hides the buff rows, writes the stored text into the shared SkillTip panel and
 * rebuilds its layout. UpdatePower shrinks the bar and a trailing black bar, and plays an
 * animation once the trail reaches zero; ResetPower refills both bars.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System;
using Hot_Project.BattleLogic;
using Hot_Project;

namespace Hot_Project
{
    public class S2SkillSlider
    {
        /// <summary>
        /// Full bar width used by UpdatePower; for example, curPower 50 of maxPower 200 gives 50 /
        /// 200 * 447 = 111.75. It matches maxVec.x, so a refill and a full-power update produce the
        /// same width.
        /// </summary>
        public float maxPowerWidth = 447f;
        /// <summary>
        /// Full bar size that ResetPower tweens to. Its height of 74 matches the fixed height
        /// UpdatePower writes, so only the width ever changes.
        /// </summary>
        public Vector2 maxVec = new Vector2(447f, 74f);
        public RectTransform SliderValueBlackImg;
        public RectTransform SliderValueImg;
        public Image AllianceSkillIconImage;
        public Animation SliderValueImgAnim;
        public Image SliderValueImg2;
        public TextMeshProUGUI AllianceBattleSliderTipText;
        /// <summary>
        /// Rows in the order Rect_buffItem1 to Rect_buffItem16, filled by BeforeInit.
        /// GetSkillBuffTip uses a blessing's list index as the row index, so only sixteen blessings
        /// can be shown; a seventeenth logs an error instead.
        /// </summary>
        public List<TipBuffInfo> BuffListInfo = new List<TipBuffInfo>();
        public TextMeshProUGUI LeftAcount;
        public Image StartSkillIcon;
        public GameObject S2_Special_obj;
        public Image StartSkillIcon2;
        public GameObject S2_Special_obj2;
        public Image StartSkillIcon3;
        public GameObject S2_Special_obj3;
        public Image StartSkillIcon_Zhufu;
        public GameObject S2_Special_Zhufu;
        public RectTransform SkillTip;
        public GameObject Rect_buffItem1;
        public GameObject Rect_buffItem2;
        public GameObject Rect_buffItem3;
        public GameObject Rect_buffItem4;
        public GameObject Rect_buffItem5;
        public GameObject Rect_buffItem6;
        public GameObject Rect_buffItem7;
        public GameObject Rect_buffItem8;
        public GameObject Rect_buffItem9;
        public GameObject Rect_buffItem10;
        public GameObject Rect_buffItem11;
        public GameObject Rect_buffItem12;
        public GameObject Rect_buffItem13;
        public GameObject Rect_buffItem14;
        public GameObject Rect_buffItem15;
        public GameObject Rect_buffItem16;
    
        public S2SkillSlider() { }
    
        /// <summary>
        /// If the object has no MonoSkin, every field stays null and the implicit bool conversion
        /// returns false.
        /// </summary>
        public S2SkillSlider(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            };
        }
    
        public S2SkillSlider(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
    
        /// <summary>
        /// Storing this in bindData lets GetByComponent return this same instance later instead of
        /// wrapping the skin again. Parts are found by their names in the skin. The lookups must
        /// finish before AfterSetMonoSkin, because BeforeInit reads the Rect_buffItem fields.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            SliderValueBlackImg = monoSkin.GetComponentInMonoSkin<RectTransform>("SliderValueBlackImg");
            SliderValueImg = monoSkin.GetComponentInMonoSkin<RectTransform>("SliderValueImg");
            AllianceSkillIconImage = monoSkin.GetComponentInMonoSkin<Image>("AllianceSkillIconImage");
            SliderValueImgAnim = monoSkin.GetComponentInMonoSkin<Animation>("SliderValueImgAnim");
            SliderValueImg2 = monoSkin.GetComponentInMonoSkin<Image>("SliderValueImg2");
            AllianceBattleSliderTipText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("AllianceBattleSliderTipText");
            LeftAcount = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("LeftAcount");
            StartSkillIcon = monoSkin.GetComponentInMonoSkin<Image>("StartSkillIcon");
            S2_Special_obj = monoSkin.GetGameObject("S2_Special_obj");
            StartSkillIcon2 = monoSkin.GetComponentInMonoSkin<Image>("StartSkillIcon2");
            S2_Special_obj2 = monoSkin.GetGameObject("S2_Special_obj2");
            StartSkillIcon3 = monoSkin.GetComponentInMonoSkin<Image>("StartSkillIcon3");
            S2_Special_obj3 = monoSkin.GetGameObject("S2_Special_obj3");
            StartSkillIcon_Zhufu = monoSkin.GetComponentInMonoSkin<Image>("StartSkillIcon_Zhufu");
            S2_Special_Zhufu = monoSkin.GetGameObject("S2_Special_Zhufu");
            SkillTip = monoSkin.GetComponentInMonoSkin<RectTransform>("SkillTip");
            Rect_buffItem1 = monoSkin.GetGameObject("Rect_buffItem1");
            Rect_buffItem2 = monoSkin.GetGameObject("Rect_buffItem2");
            Rect_buffItem3 = monoSkin.GetGameObject("Rect_buffItem3");
            Rect_buffItem4 = monoSkin.GetGameObject("Rect_buffItem4");
            Rect_buffItem5 = monoSkin.GetGameObject("Rect_buffItem5");
            Rect_buffItem6 = monoSkin.GetGameObject("Rect_buffItem6");
            Rect_buffItem7 = monoSkin.GetGameObject("Rect_buffItem7");
            Rect_buffItem8 = monoSkin.GetGameObject("Rect_buffItem8");
            Rect_buffItem9 = monoSkin.GetGameObject("Rect_buffItem9");
            Rect_buffItem10 = monoSkin.GetGameObject("Rect_buffItem10");
            Rect_buffItem11 = monoSkin.GetGameObject("Rect_buffItem11");
            Rect_buffItem12 = monoSkin.GetGameObject("Rect_buffItem12");
            Rect_buffItem13 = monoSkin.GetGameObject("Rect_buffItem13");
            Rect_buffItem14 = monoSkin.GetGameObject("Rect_buffItem14");
            Rect_buffItem15 = monoSkin.GetGameObject("Rect_buffItem15");
            Rect_buffItem16 = monoSkin.GetGameObject("Rect_buffItem16");
            AfterSetMonoSkin();
        }
        public void AfterSetMonoSkin()
        {
            BeforeInit();
        }
    
        /// <summary>
        /// Lets callers write "if (slider)"; this is true only when the instance exists and is
        /// bound to a skin.
        /// </summary>
        public static implicit operator bool(S2SkillSlider value)
        {
            return value != null && value.monoSkin != null;
        }
    
        /// <summary>
        /// Reuses the instance already bound to the skin, or creates and binds a new one. Returns
        /// null when the object has no MonoSkin.
        /// </summary>
        public static S2SkillSlider GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                if (monoSkin.bindData is S2SkillSlider)
                {
                    return monoSkin.bindData as S2SkillSlider;
                }
                else
                {
                    return new S2SkillSlider(monoSkin);
                }
            }
            return null;
        }
    
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        #region 附加




        private int MaxAcount;
        /// <summary>
        /// Scale that ResetPower writes back onto the animated bar object every time the bar
        /// refills.
        /// </summary>
        Vector3 dscale = new Vector3(0.94f, 1f, 1f);
        /// <summary>
        /// Tip texts cached by Init and the InitStartSkill methods and read later by the click
        /// handlers. The blessing text in tipsStart_Zhufu is instead rebuilt on every click.
        /// </summary>
        private string tips1;
        private string tipsStart;
        private string tipsStart2 ;
        private string tipsStart3;
        private string tipsStart_Zhufu;
        /// <summary>
        /// Parallel lists of blessing skill ids and levels, filled by InitStartSkillZhufu.
        /// GetTotalTipsZhufu pairs them by index, so both lists must have the same length. They
        /// stay null until InitStartSkillZhufu runs.
        /// </summary>
        List<int> ZhufuskillIdList;
        List<int> ZhufuskillLevelList;
        /// <summary>
        /// Clears the list first so that binding a skin a second time does not add the sixteen rows
        /// twice.
        /// </summary>
        void BeforeInit()
        {
            BuffListInfo.Clear();
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem1));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem2));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem3));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem4));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem5));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem6));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem7));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem8));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem9));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem10));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem11));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem12));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem13));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem14));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem15));
            BuffListInfo.Add(TipBuffInfo.GetByComponent(Rect_buffItem16));

        }

        /// <summary>
        /// Despite its name, this hides every buff row. Each click handler calls it first, so rows
        /// filled for an earlier blessing tip do not stay visible; only GetSkillBuffTip turns rows
        /// back on.
        /// </summary>
        public void SetBuffListVisible()
        {
            foreach (var item in BuffListInfo)
                item.gameObject.SetActive(false);
        }

        /// <summary>
        /// Chooses the header by battle type, then calls GetSkillBuffTip once per blessing with its
        /// list index. That call returns an empty string, so the returned text is just the header
        /// and a newline; the details of each blessing go into the buff rows instead.
        /// </summary>
        private string GetTotalTipsZhufu(int battleType = BattleType.STAGE_LEVEL)
        {
            string tips = string.Empty;
            if (battleType == BattleType.QUEST_BABYLONTOWER_NEW)
                tips = LanguageManager.Instance.GetLanguageText("new_battle_blessings_tips_desc") + "\n";
            else 
                tips = LanguageManager.Instance.GetLanguageText("battle_blessings_tips_desc") + "\n";
            for (int i = 0; i < ZhufuskillIdList.Count; i++)
            {
                tips += GetSkillBuffTip(ZhufuskillIdList[i], ZhufuskillLevelList[i], i);
            }
            return tips;
        }

        /// <summary>
        /// Here level counts from 1 (it reads index level - 1), while GetSkillTip counts from 0.
        /// The loop uses the first friendly impact that has config: if that impact has a
        /// description it fills the row at index, and either way the loop stops. The returned
        /// string is always empty.
        /// </summary>
        private string GetSkillBuffTip(int skillId, int level, int index)
        {
            ConfSkill skill = ConfSkill.Get(skillId);
            string tips = "";
            for (int i = 0; i < skill.impactFriend.Length; ++i)
            {
                ConfImpact ci = ConfImpact.Get(skill.impactFriend[i]);
                if (ci != null)
                {
                    int value = 0;
                    int num = ci.num[level - 1];
                    int rate = ci.rate[level - 1];
                    // Chooses the number shown in the text: a non-zero num wins, otherwise rate is
                    // used, always as an absolute value. For example, num 0 and rate -15 give 15,
                    // and num -20 and rate 5 give 20.
                    if (num == 0 && rate != 0)
                        value = System.Math.Abs(rate);
                    else if (num == 0 && rate == 0)
                        value = 0;
                    else
                        value = System.Math.Abs(num);
                    if (ci.impactDes.Length > 0)
                    {
                        // Guards against writing past the sixteen rows.
                        if (index < BuffListInfo.Count)
                        {
                            // A zero value uses the text without a format argument.
                            if (value == 0)
                                BuffListInfo[index].BuffDesText.text = LanguageManager.Instance.GetLanguageText(ci.buffTip);
                            else
                                BuffListInfo[index].BuffDesText.text = LanguageManager.Instance.GetLanguageText(ci.buffTip, value);
                            BuffListInfo[index].BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Skill,ci.buffIcon);
                            BuffListInfo[index].gameObject.SetActive(true);
                        }
                        else
                            HotLog.Error("BuffListInfo 长度不够,现有{0},需要{1}",BuffListInfo.Count,index+1);
                        // Only the first configured friendly impact is shown for each blessing
                        // row.
                        break;
                    }
                    else
                        break;
                }
            }
            return tips;
        }
        /// <summary>
        /// Joins the descriptions of friendly impacts and then enemy impacts, one per line, at the
        /// given tier (counting from 0). Impacts with no config or an empty description are
        /// skipped. A skill with no matching impacts yields an empty string.
        /// </summary>
        private string GetSkillTip(int skillId, int level = 0)
        {
            ConfSkill skill = ConfSkill.Get(skillId);
            string tips = "";
            for (int i = 0; i < skill.impactFriend.Length; ++i)
            {
                ConfImpact ci = ConfImpact.Get(skill.impactFriend[i]);
                if (ci != null)
                {
                    int value = 0;
                    int num = ci.num[level];
                    int rate = ci.rate[level];
                    // Same choice of value as in GetSkillBuffTip: a non-zero num wins, otherwise
                    // rate, always as an absolute value.
                    if (num == 0 && rate != 0)
                        value = System.Math.Abs(rate);
                    else if (num == 0 && rate == 0)
                        value = 0;
                    else
                        value = System.Math.Abs(num);
                    if (ci.impactDes.Length > 0)
                    {
                        if (tips.Length > 0)
                            tips += "\n";
                        if (value == 0)
                            tips += LanguageManager.Instance.GetLanguageText(ci.impactDes);
                        else
                            tips += LanguageManager.Instance.GetLanguageText(ci.impactDes, value);
                    }
                }
            }

            // For these three skill ids, only the friendly impacts are listed and enemy impacts
            // are left out.
            if (skillId == 10015 || skillId == 10016 || skillId == 10017)
                return tips;
            
            // Enemy impact lines follow the friendly ones in the same text, with a newline added
            // only when text is already present.
            for (int i = 0; i < skill.impactEnemy.Length; ++i)
            {
                ConfImpact ci = ConfImpact.Get(skill.impactEnemy[i]);
                if (ci != null)
                {
                    int value = 0;
                    int num = ci.num[level];
                    int rate = ci.rate[level];
                    if (num == 0 && rate != 0)
                        value = System.Math.Abs(rate);
                    else if (num == 0 && rate == 0)
                        value = 0;
                    else
                        value = System.Math.Abs(num);
                    if (ci.impactDes.Length > 0)
                    {
                        if (tips.Length > 0)
                            tips += "\n";
                        if (value == 0)
                            tips +=LanguageManager.Instance.GetLanguageText(ci.impactDes);
                        else
                            tips +=LanguageManager.Instance.GetLanguageText(ci.impactDes, value);
                    }
                }
            }
            return tips;
        }

        /// <summary>
        /// When skillId is not positive, the bar is hidden and the method returns without changing
        /// MaxAcount, the tip or the click handler. Otherwise the flag chooses one of two fixed
        /// anchor positions for the bar.
        /// </summary>
        public void Init(int skillId, int maxValue, bool isAdjustPosition = false)
        {
            if (skillId>0)
            {
                SliderValueImgAnim.gameObject.SetActive(true);
                if (isAdjustPosition)
                {
                    SliderValueImgAnim.gameObject.transform.SetAnchorPositionX(14f);
                    SliderValueImgAnim.gameObject.transform.SetAnchorPositionY(-67f);
                }
                else
                {
                    SliderValueImgAnim.gameObject.transform.SetAnchorPositionX(30.8f);
                    SliderValueImgAnim.gameObject.transform.SetAnchorPositionY(-24.3f);
                }
            }
            else 
            {
                SliderValueImgAnim.gameObject.SetActive(false);
                return;
            }

            // Must be set before ResetPower, which writes MaxAcount into LeftAcount.
            MaxAcount = maxValue;
            tips1 = GetSkillTip(skillId);
            ResetPower();
            // Assigning the handler replaces the previous one, so calling Init again does not add
            // a second handler.
            UIEventListener.Get(SliderValueImgAnim.gameObject).onClick = OnShowSkillTip;
        }
    
        /// <summary>
        /// When impact is true and the skill's first friendly impact has config, the icon switches
        /// to that impact's buff icon; otherwise it keeps the skill's own icon. A skillId that is
        /// not positive hides the icon and leaves the earlier tip in place.
        /// </summary>
        public void InitStartSkill(int skillId, bool impact = false)
        {
            if (skillId > 0) S2_Special_obj.SetActive(true);
            else
            {
                S2_Special_obj.SetActive(false);
                return;
            };
            tipsStart = GetSkillTip(skillId);
            UIEventListener.Get(S2_Special_obj).onClick = OnShowSkillTipStart;
            ConfSkill skill = ConfSkill.Get(skillId);
            StartSkillIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Skill, skill.icon);
            if (impact && skill.impactFriend != null && skill.impactFriend.Length > 0)
            {
                ConfImpact ci = ConfImpact.Get(skill.impactFriend[0]);
                if (ci != null)
                    StartSkillIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Skill,ci.buffIcon);
            }
        }

        /// <summary>
        /// Same steps as InitStartSkill, for the second icon slot.
        /// </summary>
        public void InitStartSkill2(int skillId, bool impact = false)
        {
            if (skillId > 0) S2_Special_obj2.SetActive(true);
            else
            {
                S2_Special_obj2.SetActive(false);
                return;
            };
            tipsStart2 = GetSkillTip(skillId);
            UIEventListener.Get(S2_Special_obj2).onClick = OnShowSkillTipStart2;
            ConfSkill skill = ConfSkill.Get(skillId);
            StartSkillIcon2.sprite = ReplaceAssetManager.LoadSprite(IconType.Skill, skill.icon);
            if (impact && skill.impactFriend != null && skill.impactFriend.Length > 0)
            {
                ConfImpact ci = ConfImpact.Get(skill.impactFriend[0]);
                if (ci != null)
                    StartSkillIcon2.sprite = ReplaceAssetManager.LoadSprite(IconType.Skill, ci.buffIcon);
            }
        }

        /// <summary>
        /// Same steps for the third slot, which always shows the skill's own icon.
        /// </summary>
        public void InitStartSkill3(int skillId)
        {
            if (skillId > 0) S2_Special_obj3.SetActive(true);
            else
            {
                S2_Special_obj3.SetActive(false);
                return;
            };
            tipsStart3 = GetSkillTip(skillId);
            UIEventListener.Get(S2_Special_obj3).onClick = OnShowSkillTipStart3;
            ConfSkill skill = ConfSkill.Get(skillId);
            StartSkillIcon3.sprite = ReplaceAssetManager.LoadSprite(IconType.Skill,skill.icon);
        }

        /// <summary>
        /// The tower models fill both lists through out parameters. Any other battle type logs an
        /// error and empties both lists, creating them if they are null, so the count check below
        /// hides the icon.
        /// </summary>
        public void InitStartSkillZhufu(int battleType)
        {
            if(battleType == BattleType.QUEST_BABYLONTOWER)
                HotSingleton<BabylonTowerModel>.Instance.GetZhufuSkill(out ZhufuskillIdList, out ZhufuskillLevelList);
            else if(battleType == BattleType.QUEST_BABYLONTOWER_NEW)
                HotSingleton<BabylonTowerNewModel>.Instance.GetZhufuSkill(out ZhufuskillIdList, out ZhufuskillLevelList);
            else
            {
                HotLog.Error("战斗类型:{0}不应该有祝福类的技能", battleType);
                if (ZhufuskillLevelList != null)
                    ZhufuskillLevelList.Clear();
                else
                    ZhufuskillLevelList = new List<int>();
                if (ZhufuskillIdList != null)
                    ZhufuskillIdList.Clear();
                else
                    ZhufuskillIdList = new List<int>();
            }
            if (ZhufuskillIdList.Count > 0)
            {
                S2_Special_Zhufu.SetActive(true);
            }
            else
            {
                S2_Special_Zhufu.SetActive(false);
                return;
            };
            // The lambda keeps battleType so that the header can be chosen when the icon is
            // clicked; the blessing text itself is built at click time, not here.
            UIEventListener.Get(S2_Special_Zhufu).onClick = delegate (GameObject obj) { OnShowSkillTipStart_Zhufu(battleType); };
            StartSkillIcon_Zhufu.sprite = ReplaceAssetManager.LoadSprite(IconType.Babylon, "Ui_babylon_frame_003");
        }
        /// <summary>
        /// Uses the same object and icon image as the blessing icon, so whichever of this method
        /// and InitStartSkillZhufu runs last decides the click handler and the sprite. The icon
        /// shows only for the infinite tower when an assist hero exists.
        /// </summary>
        public void InitStartSkillAssist(int battleType)
        {
            if(battleType != BattleType.QUEST_INFINITE_TOWER || !HotSingleton<InfiniteTowerModel>.Instance.HasAssistHero())
            {
                S2_Special_Zhufu.SetActive(false);
                return;
            }

            S2_Special_Zhufu.SetActive(true);
            UIEventListener.Get(S2_Special_Zhufu).onClick = delegate (GameObject obj) { OnShowSkillTipStart_Assist(); };
            StartSkillIcon_Zhufu.sprite = ReplaceAssetManager.LoadSprite(IconType.Banner, "icon_Infinite_001");
        }
        /// <summary>
        /// Hides the icon slot shared by the blessing and assist features.
        /// </summary>
        public void HideSkillZhufu()
        {
            S2_Special_Zhufu.SetActive(false);
        }

        /// <summary>
        /// Every tip handler follows these steps: hide the buff rows, set the text, show the panel,
        /// then rebuild the layout from the text outward to SkillTip, so the panel is sized to the
        /// new text in the same frame.
        /// </summary>
        private void OnShowSkillTip(GameObject obj)
        {
            SetBuffListVisible();
            AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(tips1);
            SkillTip.gameObject.SetActive(true);
            // The layout is rebuilt only after the panel is active, so the rebuild covers its
            // current content.
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent.GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(SkillTip);
        }

        private void OnShowSkillTipStart(GameObject obj)
        {
            SetBuffListVisible();
            AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(tipsStart);
            SkillTip.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent.GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(SkillTip);
        }
        private void OnShowSkillTipStart2(GameObject obj)
        {
            SetBuffListVisible();
            AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(tipsStart2);
            SkillTip.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent.GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(SkillTip);
        }

        private void OnShowSkillTipStart3(GameObject obj)
        {
            SetBuffListVisible();
            AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(tipsStart3);
            SkillTip.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent.GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(SkillTip);
        }

        /// <summary>
        /// Builds the blessing text on every click. That also fills and shows the buff rows right
        /// after SetBuffListVisible hid them, so the rows always match the blessing lists as they
        /// are now.
        /// </summary>
        private void OnShowSkillTipStart_Zhufu(int battletype)
        {
            SetBuffListVisible();
            tipsStart_Zhufu = GetTotalTipsZhufu(battletype);
            AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(tipsStart_Zhufu);
            SkillTip.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent.GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(SkillTip);
        }

        /// <summary>
        /// Instead of the shared tip panel, this opens a window listing all assist heroes.
        /// </summary>
        private void OnShowSkillTipStart_Assist()
        {
            WindowManager.ShowWindow(HotWindowType.Window_InfiniteTowerAssistInfo, new Window_InfiniteTowerAssistInfoScript.Param 
            {
                type = InfiniteTowerAssistInfoType.AllHeroes,
            }, null, -1, AlignType.Left);
        }

        /// <summary>
        /// Returns early once the black trail has reached zero, which happens after the bar has
        /// emptied and its animation has played, until ResetPower restores it. The fill width
        /// changes at once, and the black bar tweens to the same size over one second, so the lost
        /// amount shrinks away visibly.
        /// </summary>
        public void UpdatePower(int curPower, int maxPower)
        {
            if (SliderValueBlackImg.sizeDelta.x <= 0f)
            {
                return;
            }
            LeftAcount.text = curPower.ToString();

            // Cast to float so that a power below maxPower does not round down to zero.
            float offsetMax = (float)curPower / maxPower * maxPowerWidth;
            SliderValueImg.sizeDelta = new Vector2(offsetMax, 74f);
            SliderValueBlackImg.DOSizeDelta(SliderValueImg.sizeDelta, 1f).OnComplete(SizeUpdateCom);
        }
        /// <summary>
        /// Runs when the black tween finishes. The checks use the Unity object bool conversion, so
        /// a destroyed part stops the call. Only when the trail has reached zero width are both
        /// bars set to zero and the animation played; partial drops do nothing here.
        /// </summary>
        void SizeUpdateCom()
        {
            if (SliderValueImgAnim && SliderValueImg && SliderValueBlackImg && SliderValueBlackImg.sizeDelta.x <= 0f)
            {

                SliderValueBlackImg.sizeDelta = SliderValueImg.sizeDelta = Vector2.zero;
                SliderValueImgAnim.Play();
            }
        }
        /// <summary>
        /// Stops the animation, restores the colour and scale, shows MaxAcount and tweens the fill
        /// to full. The black bar jumps to full only when that tween completes, so if it was at
        /// zero, UpdatePower calls during that second still return early.
        /// </summary>
        public void ResetPower()
        {
            SliderValueImgAnim.Stop();
            SliderValueImg2.color = Color.white;
            LeftAcount.text = MaxAcount.ToString();
            SliderValueImgAnim.transform.localScale = dscale;
            SliderValueImg.DOSizeDelta(maxVec, 1f).OnComplete(() => { if (SliderValueBlackImg) SliderValueBlackImg.sizeDelta = maxVec; });
        }

        /// <summary>
        /// Hides every icon slot and the power bar. The cached tips and click handlers stay as they
        /// were until the next Init calls.
        /// </summary>
        public void ResetUI()
        {

            S2_Special_obj.SetActive(false);
            S2_Special_obj2.SetActive(false);
            S2_Special_obj3.SetActive(false);
            S2_Special_Zhufu.SetActive(false);
            SliderValueImgAnim.gameObject.SetActive(false);
        }
        #endregion
    }
}
