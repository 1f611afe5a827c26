/*
 * Wraps one battle item slot of a UI skin. Binding looks up the slot's child widgets by name and
 * stores this wrapper in the skin's bindData, then defers BeforeInit. BeforeInit wires the clicks
 * and lifts the icon, background, amount label and ban overlay out to the slot's parent. setItem
 * fills the slot from ConfItem with a clamped count, onClick checks battle, lock and ban state
 * before handing a target request to the battle model and a notification, and reduceAmount uses up
 * one item. BanItem and ReduceBanRound share isBan and leftBanRound to block the slot for a number
 * of rounds, and setEmpty clears all of it.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class BattleItem : SkillPoint
    {
        /// <summary>
        /// Values combine bitwise, so AddHealth | AddPower is 3; All is ~0, which is -1 with every
        /// bit set, so it contains every flag.
        /// </summary>
        [Flags]
        public enum UseType
        {
            None = 0,
            AddHealth = 1,
            AddPower = 1 << 1,
            Other = 1 << 2,
            All = ~0
        }
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public Image imageBan;
        public TextMeshProUGUI banRoundText;
        public Image itemIcon;
        public TextMeshProUGUI itemAmountLabel;
        public RectTransform Bg;
        public RectTransform Bg0;
        public GameButton GameButton_Mask;


        public int sn;//装备的技能id
        public int amount;//装备个数
        private bool isSelect = false;//设置是否选中状态
        public int position;    //装备格子，技能从下往上排

        /// <summary>
        /// reduceAmount compares sn against this value to decide whether to send the harpoon
        /// refresh notification.
        /// </summary>
        public const int HarpoonHitItemSn = 621;
        /// <summary>
        /// Set by BanItem and counted down by ReduceBanRound; BeforeInit and setEmpty clear it, and
        /// onClick returns early while it is set.
        /// </summary>
        private bool isBan = false;
        private int leftBanRound = 0;

        public BattleItem()
        {
        }

        public BattleItem(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public BattleItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// bindData is assigned first, so later GetByComponent calls on the same object return this
        /// instance. The widgets are found by child name, and AfterSetMonoSkin then defers the
        /// event wiring.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            imageBan = monoSkin.GetComponentInMonoSkin<Image>("imageBan");
            banRoundText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("banRoundText");
            itemIcon = monoSkin.GetComponentInMonoSkin<Image>("itemIcon");
            itemAmountLabel = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("itemAmountLabel");
            Bg = monoSkin.GetComponentInMonoSkin<RectTransform>("Bg");
            Bg0 = monoSkin.GetComponentInMonoSkin<RectTransform>("Bg0");
            GameButton_Mask = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Mask");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            UnityUtil.SetFrameOut(2, BeforeInit);
        }

        /// <summary>
        /// Lets callers write if (item), which is false both for null and for a wrapper built from
        /// a GameObject that had no MonoSkin.
        /// </summary>
        public static implicit operator bool(BattleItem value)
        {
            return value != null && value.monoSkin != null;
        }

        /// <summary>
        /// Returns the wrapper already bound to the skin, so repeated lookups share one set of ban
        /// and amount state.
        /// </summary>
        public static BattleItem GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is BattleItem)
            {
                return skin.bindData as BattleItem;
            }
            return new BattleItem(skin);
        }

        private void BeforeInit()
        {
            GameButton_Mask.onEnableClick.AddListener(OnMaskClickTip);
            // Clicks are taken on Bg, not on the slot root.
            UIEventListener.Get(Bg.gameObject).onClick = (go) =>
            {
                onClick();
            };

            // With raycasting off, the icon does not block pointer hits, so clicks over it still
            // reach Bg even after it is moved above Bg.
            itemIcon.raycastTarget = false;

            // After reparenting, these widgets become siblings of the slot rather than children,
            // so they no longer follow this transform.
            Bg0.SetParent(transform.parent);

            // The staggered delays of 2, 4, 6 and 8 each end with SetAsLastSibling, leaving the
            // order icon, Bg, amount label, ban overlay. UI draws later siblings on top, so the
            // ban overlay covers the rest.
            UnityUtil.SetFrameOut(2, () =>
            {
                itemIcon.transform.SetParent(transform.parent);
                itemIcon.transform.SetAsLastSibling();
            });

            UnityUtil.SetFrameOut(4, () =>
            {
                Bg.SetParent(transform.parent);
                Bg.SetAsLastSibling();
            });

            UnityUtil.SetFrameOut(6, () =>
            {
                itemAmountLabel.transform.SetParent(transform.parent);
                itemAmountLabel.transform.SetAsLastSibling();
            });


            UnityUtil.SetFrameOut(8, () =>
            {
                imageBan.transform.SetParent(transform.parent);
                imageBan.transform.SetAsLastSibling();
            });
            // This reset runs only when the deferred BeforeInit fires, so a BanItem issued before
            // then is undone here.
            imageBan.gameObject.SetActive(false);
            isBan = false;
            leftBanRound = 0;
        }

        /// <summary>
        /// 禁止使用
        /// </summary>
        /// <param name="banRound"></param>
        public void BanItem(int banRound)
        {
            // The overlay and count appear at once. ReduceBanRound then counts the rounds down.
            isBan = true;
            leftBanRound = banRound;
            imageBan.gameObject.SetActive(true);
            banRoundText.text = leftBanRound.ToString();
            MatchEffectManager.ShowObserverBornEffect("effect_impact_banitem", imageBan.transform.position);
            SoundManager.Instance.PlaySound(1101);
        }

        /// <summary>
        /// 每回合调用一次函数，用于自动化减少禁用回合数
        /// </summary>
        public void ReduceBanRound()
        {
            // Example: after BanItem(2), the first call leaves 1 round and keeps the ban; the
            // second reaches 0, hides the overlay and lifts the ban. BanItem(0) is lifted on the
            // first call.
            if(!this.isBan)
            {
                return;
            }
            if(this.leftBanRound > 0)
            {
                this.leftBanRound--;
            }

            if(this.leftBanRound <= 0)
            {
                imageBan.gameObject.SetActive(false);
                isBan = false;
            }

            // The text is refreshed even when the ban ends, so it shows 0 while hidden.
            if (this.banRoundText)
            {
                banRoundText.text = leftBanRound.ToString();
            }
        }

        public void ChangeLayer(bool isChange)
        {
        }

        /// 道具点击事件
        private ArrayList dataResult = new ArrayList() { 1, 1, 1, 1 };
        /// <summary>
        /// The guards run in this order: empty or used-up slot, auto battle, locked board, moving,
        /// item choice already in progress. dataResult is one shared list that is overwritten on
        /// every click, holding side, item sn, chooser result and this item.
        /// </summary>
        public void onClick()
        {
            if (this.sn == 0 || amount <= 0)
            {
                return;
            }

            if (Match3Manager.isAutoBattle)
            {
                return;
            }

            if (Match3Manager.isLocked)
            {
                return;
            }

            if (HotSingleton<SysModel>.Instance.isMoving)
            {
                return;
            }


            BattleManager bm = HotSingleton<BattleManager>.Instance;
            BattleModel bi = bm.battleInfo;
            if (bi.onChoosingItem)
            {
                return;
            }
            // The tap is cleared before the ban check, so clicking a banned item still clears the
            // current tap.
            HotSingleton<BattleManager>.Instance.battleInfo.clearTap();
            if (this.isBan)
            {
                return;
            }
            bi.onChoosingItem = true;

            bi.onChoosingItem = false;
            bi.itemChoose = this;
            ConfSkill skill = ConfSkill.Get(ConfItem.Get(this.sn).skill);

            // A skill with enemy targets takes this branch and returns early, so the guide step at
            // the end only advances on the friend branch.
            if (skill.targetEnemy != null && skill.targetEnemy.Length > 0)
            {
                var result = bm.battleInfo.itemChooseEnenmy();
                dataResult[0] = "enemy";

                dataResult[1] = this.sn;
                dataResult[2] = result;
                dataResult[3] = this;
                NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_STAGE_VISIBLE", dataResult);
                return;
            }
            else
            {
                bool noSearchAlive = false;
                int battleType = 0;
                // Revive sets noSearchAlive and keeps it set, while battleType follows the last
                // non-revive impact. For [RECOVER, REVIVE] the result is 1 with noSearchAlive
                // true; for [POWER, other] it is 0.
                for (int i = 0; i < skill.impactFriend.Length; i++)
                {
                    var impact = ConfImpact.Get(skill.impactFriend[i]);
                    if (impact == null)
                    {
                        continue;
                    }
                    if (impact.type == (int)ImpactType.REVIVE)
                    {
                        noSearchAlive = true;
                    }
                    else if (impact.type == (int)ImpactType.RECOVER || impact.type == (int)ImpactType.LAST_RECOVER)
                    {
                        battleType = 1;
                    }
                    else if (impact.type == (int)ImpactType.POWER || impact.type == (int)ImpactType.LAST_POWER)
                    {
                        battleType = 2;
                    }
                    else
                    {
                        battleType = 0;
                    }
                }
                var result = bm.battleInfo.itemChooseHero(noSearchAlive, battleType);
                dataResult[0] = "friend";
                dataResult[1] = this.sn;
                dataResult[2] = result;
                dataResult[3] = this;
                NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_STAGE_VISIBLE", dataResult);
            }

            if (GuideManager.Instance.IsGuide)
            {
                GuideManager.Instance.Next();
            }
        }
        /// <summary>
        /// Hides the icon, label and overlay, then zeroes count and ban state, so IsEmpty and
        /// canUse both report the slot as unusable.
        /// </summary>
        public void setEmpty()
        {
            itemIcon.gameObject.SetActive(false);
            itemAmountLabel.gameObject.SetActive(false);
            imageBan.gameObject.SetActive(false);

            sn = 0;
            amount = 0;
            isBan = false;
            leftBanRound = 0;
        }

        /// <summary>
        /// Tests amount == 0, while canUse tests &lt;= 0, so a negative amount is not empty but is
        /// also not usable.
        /// </summary>
        public bool IsEmpty()
        {
            return sn == 0 || amount == 0;
        }

        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        /// <summary>
        /// Frees the sprites recorded by setItem; OnDestroy does the same and then drops the table.
        /// </summary>
        private void OnDisable()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
        }

        private void OnDestroy()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }
        /// <summary>
        /// The ban state is left untouched here; only the sn, count, icon and label are replaced.
        /// </summary>
        public void setItem(int sn, int amount, int _position)
        {
            if (sn == 601)
            {
                GuideManager.Instance.Add(1030001,
                this.gameObject.GetComponent<RectTransform>(), null);
            }

            position = _position;
            ConfItem itemData = ConfItem.Get(sn);// 道具数据
            BattleItem battleItemInfo = this;

            battleItemInfo.itemIcon.gameObject.SetActive(true);
            battleItemInfo.itemAmountLabel.gameObject.SetActive(true);

            battleItemInfo.sn = sn;
            // Example: a requested count of 5 with carryNum 3 stores 3. Test mode then overrides
            // this with 999 regardless of the clamp.
            if (amount > itemData.carryNum)
            {
                battleItemInfo.amount = itemData.carryNum;//数量超出上限
            }
            else
            {
                battleItemInfo.amount = amount;
            }

            if (GameConfigManager.Instance.TestPattern)
            {
                battleItemInfo.amount = 999;
            }

            battleItemInfo.itemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.ITEM, itemData.icon);//赋图标
            // Records the ITEM icon type so OnDisable and OnDestroy can unload it.
            _needUnload.AddUnloadSprite(IconType.ITEM);
            battleItemInfo.itemAmountLabel.text = battleItemInfo.amount.ToString(); //刷新显示数量
        }

        public bool canUse()
        {
            if (sn == 0 || amount <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decrements with no lower bound; canUse reports whether any items remain.
        /// </summary>
        public void reduceAmount()
        {
            amount--;
            refreshAmount();
            if(sn == HarpoonHitItemSn)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_HarpoonUseRefresh", null);
            }
        }

        public void refreshAmount()
        {
            itemAmountLabel.text = amount.ToString();
        }

        /// <summary>
        /// Cached slot position shared by all three getters. Vector3.zero means not yet captured,
        /// so it is read on the first call and later moves are not reflected; at the exact origin
        /// it is read again on every call.
        /// </summary>
        Vector3 point = Vector3.zero;
        public Vector3 getSkillStartPoint()
        {
            if (point == Vector3.zero)
            {
                point = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
            }

            return point;
        }
        public Vector3 getSkillEndPoint()
        {
            if (point == Vector3.zero)
            {
                point = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
            }
            return point;
        }
        public Vector3 getSkillBottomPoint()
        {
            if (point == Vector3.zero)
            {
                point = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
            }
            return point;
        }

        /// <summary>
        /// The tip shows the remaining ban rounds and sits 0.9 units above the mask button.
        /// </summary>
        private void OnMaskClickTip()
        {
            TipManager.Instance.ShowCommonTip(string.Empty,
            string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_battle_item_tips"), leftBanRound),
            new Vector2(GameButton_Mask.transform.position.x, GameButton_Mask.transform.position.y + 0.9f), 0.5f);

        }
    }
}
