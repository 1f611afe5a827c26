/*
 * Drives one battle item tip card. OnUpdate fills the icon, name and description from the item
 * config. It also reads the item's skill targets to decide whether the item can be used and how
 * the use label reads. SetMonoSkin binds the wrapper to its MonoSkin, looks up the named child
 * widgets and, through AfterSetMonoSkin and Start, registers the card's click handler. A click
 * runs ClickUseText, which picks a random friendly or enemy target, stores it in the battle info
 * and asks BattleManager to cast the item's skill. OnUpdate must run before a click can do
 * anything, because it sets TargetType, IsFriendItem, ItemSn and _battleItem, which the click
 * reads.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using DG.Tweening;

namespace Hot_Project
{
    public class BattleItemTip
    {
        #region properties
        public UnityEngine.UI.Image Icon_Image;
        public TextMeshProUGUI NameTxt;
        public TextMeshProUGUI DescTxt;
        public TextMeshProUGUI UseTxt;

        /// <summary>
        /// -1 means the item cannot be used and clicks are ignored. 1 and 2 are set by OnUpdate and
        /// both allow use; they differ only in the use label.
        /// </summary>
        int TargetType;//选中状态
        BattleItem _battleItem;
        /// <summary>
        /// True when the skill's friend target list was non-empty, which makes a click pick among
        /// heroes instead of living enemies.
        /// </summary>
        private bool IsFriendItem;
        private int ItemSn;

        [HideInInspector]
        public MonoSkin monoSkin;
        [HideInInspector]
        public GameObject gameObject;
        [HideInInspector]
        public Transform transform;
        #endregion

        #region Object Lookup
        public void OnUpdate(int sn, bool isHavdSelect, BattleItem battleItem)
        {
            ItemSn = sn;
            _battleItem = battleItem;
            ConfItem item = ConfItem.Get(sn);
            Icon_Image.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_ITEM, item.icon);
            NameTxt.text = LanguageManager.Instance.GetLanguageText(item.name);
            DescTxt.text = LanguageManager.Instance.GetLanguageText(item.tips);
            // Reset on every call so that a card reused for an unusable item does not keep an
            // earlier item's usable state.
            TargetType = -1;
            if (isHavdSelect)
            {
                TargetType = 1;
                //check target
                ConfSkill confSkill = ConfSkill.Get(item.skill);
                if (confSkill.targetFriend.Length != 0)
                {
                    for (int i = 0; i < confSkill.targetFriend.Length; i++)
                    {
                        // Any entry of 6 raises the type to 2. For example, targetFriend {1, 6}
                        // gives TargetType 2, while {1} leaves it at 1.
                        if (confSkill.targetFriend[i] == 6)
                        {
                            TargetType = 2;
                        }
                    }

                    IsFriendItem = true;
                }
                else if (confSkill.targetEnemy.Length != 0)
                {
                    for (int i = 0; i < confSkill.targetEnemy.Length; i++)
                    {
                        if (confSkill.targetEnemy[i] == 3)
                        {
                            TargetType = 2;
                        }
                    }
                    IsFriendItem = false;
                }
                // Type 1 shows the auto-use label and type 2 the manual-use label.
                if (TargetType == 1)
                {
                    UseTxt.text = LanguageManager.Instance.GetLanguageText("battle_tips_item_autoUse"); ;
                }
                else
                {
                    UseTxt.text = LanguageManager.Instance.GetLanguageText("battle_tips_item_use");
                }
            }
            else
            {
                UseTxt.text = LanguageManager.Instance.GetLanguageText("battle_tips_item_notUse");
            }
        }

        private void Start()
        {
            // The assignment replaces any earlier onClick on this object, so only this handler
            // runs on a click.
            UIEventListener.Get(gameObject).onClick = ClickUseText;
        }


        void ClickUseText(GameObject obj)
        {
            // Nothing happens unless OnUpdate ran with isHavdSelect true.
            if (TargetType > -1)
            {
                if (IsFriendItem)
                {
                    List<BattleHuman> listHero = BattleManager.Instance.battleInfo.GetItemChooseHeros(ItemSn);
                    if (listHero.Count > 0)
                    {
                        // Random.Range with int bounds excludes the upper bound, so with 3
                        // candidates the index is 0, 1 or 2.
                        int index = UnityEngine.Random.Range(0, listHero.Count);
                        BattleManager.Instance.battleInfo.itemTarget = listHero[index];//默认变换一个目标
                    }
                    else
                    {
                        // With no eligible target the item is not used at all, and the log line is
                        // the only trace.
                        HotLog.Info("可以使用的人数为0");
                        return;
                    }
                }
                else
                {
                    List<BattleEnemy> enemyHeros = BattleManager.Instance.aliveEnemys;
                    if (enemyHeros.Count > 0)
                    {
                        int index = UnityEngine.Random.Range(0, enemyHeros.Count);
                        BattleManager.Instance.battleInfo.itemTarget = enemyHeros[index];
                    }
                    else
                    {
                        HotLog.Info("可以使用的人数为0");
                        return;
                    }
                }
                // Reached only after itemTarget has been assigned above, because both empty-list
                // branches return early.
                BattleManager.Instance.itemSkillAttack(_battleItem);
            }
        }
        #endregion

        #region Constructor
        public BattleItemTip()
        {

        }

        public BattleItemTip(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public BattleItemTip(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing this on the MonoSkin is what lets GetByComponent find the same wrapper
            // later.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.Icon_Image = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Icon_Image");
            this.NameTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("NameTxt");
            this.DescTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("DescTxt");
            this.UseTxt = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("UseTxt");

            #region Try Get Property
            #endregion

            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Start();
        }

        #endregion

        #region Interface
        /// <summary>
        /// Lets a wrapper be used in an if test. It is false for a null wrapper and, through
        /// Unity's object comparison, for a missing or destroyed MonoSkin.
        /// </summary>
        public static implicit operator bool(BattleItemTip value)
        {
            return null != value && value.monoSkin;
        }

        /// <summary>
        /// Reuses the wrapper already bound to the object's MonoSkin, so repeated lookups return
        /// the same instance and its state. Otherwise a new wrapper is built and bound.
        /// </summary>
        public static BattleItemTip GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && (monoSkin.bindData is BattleItemTip))
            {
                return monoSkin.bindData as BattleItemTip;
            }
            return new BattleItemTip(monoSkin);
        }

        #endregion

    }
}
