/*
 * Tracks whether a BattleHuman is hidden and which buff hid it, switches its UI between hidden and
 * normal, and scales incoming damage by that buff's data1 percentage. Entering the state does
 * nothing for dead units and first turns a ghost back to normal.
 */
using UnityEngine;

namespace Hot_Project
{
    public class HidingComponent
    {
        public bool IsHiding { get; set; }
        public BattleHuman self;
        public BattleBuff buff;

        public HidingComponent(BattleHuman t)
        {
            self = t;
        }

        /// <summary>
        /// Localised text cached on the first call.
        /// </summary>
        string str_hiding_text = string.Empty;
        public void ShowHidingText()
        {
            if (string.IsNullOrEmpty(str_hiding_text))
            {
                str_hiding_text = LanguageManager.Instance.GetLanguageText("skill_name_Hidden");
            }
            self.GetUI().showHurtText(str_hiding_text, DamageUI.missSkin, false);
        }

        public void EnterHidingState(BattleBuff _buff)
        {
            if (self.isDead())
            {
                return; //dead
            }

            if (self.IsGhostState())
            {
                self.PlayGhostToNormal();
            }
            IsHiding = true;

            self.GetUI().EnterHiding();
            buff = _buff;
        }

        public void ExitHidingState()
        {
            IsHiding = false;
            self.GetUI().ReturnNormal();
        }

        /// <summary>
        /// 修正伤害
        /// </summary>
        /// <param name="damage"></param>
        /// <returns></returns>
        public int ModifyDamage(int damage)
        {
            if (buff != null)
            {
                var effectVaule = buff.getConf().data1;
                if (effectVaule == 100)
                {
                    return 0;
                }

                return Mathf.CeilToInt(damage * (effectVaule / 100f));
            }

            return damage;
        }
    }

}
