/*
 * Drives a round banner. UpdateRound or ShowPvpBattleCd chooses the boss image or the text badge,
 * shows the object and plays BattleRoadAnim. When the skin raises a Unity message, the banner
 * hides itself and runs the callback stored by UpdateRound once. The message handler is registered
 * during binding, and GetByComponent returns the existing wrapper, so repeated lookups add no
 * second handler.
 */
using System;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    public class BattleRound
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public GameObject BossImg;
        public GameObject bociImg;
        public TextMeshProUGUI bociText;
        public Animation BattleRoadAnim;
        /// <summary>
        /// Set by UpdateRound and cleared before it is invoked, so each callback runs at most once.
        /// </summary>
        private Action callBack;

        public BattleRound()
        {
        }

        public BattleRound(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public BattleRound(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            BossImg = monoSkin.GetGameObject("BossImg");
            bociImg = monoSkin.GetGameObject("bociImg");
            bociText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("bociText");
            BattleRoadAnim = monoSkin.GetComponentInMonoSkin<Animation>("BattleRoadAnim");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            BeforeInit();
        }

        public static implicit operator bool(BattleRound value)
        {
            return value != null && value.monoSkin != null;
        }

        public static BattleRound GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is BattleRound)
            {
                return skin.bindData as BattleRound;
            }
            return new BattleRound(skin);
        }

        private void BeforeInit()
        {
            // Any message the skin raises ends the display; its text is not inspected.
            monoSkin.OnReceiveUnityMessageEvent += handleOnShowOneFinished;
        }

        /// <summary>
        /// A boss round hides the text badge and plays sound 3; otherwise the text is shown at size
        /// 36.
        /// </summary>
        public void UpdateRound(string textContent, bool boss, Action callBack)
        {
            this.callBack = callBack;
            BossImg.SetActive(boss);
            bociImg.SetActive(!boss);
            if (!boss)
            {
                bociText.fontSize = 36;
                bociText.text = textContent;
            }
            else
            {
                SoundManager.Instance.PlaySound(3);
            }
            gameObject.SetActive(true);
            // PlayMode.StopAll stops other clips on the component before the default clip plays,
            // so calling again restarts the banner.
            BattleRoadAnim.Play(PlayMode.StopAll);
        }

        //pvp战斗中显示这个倒计时
        public void ShowPvpBattleCd(string textContent)
        {
            // 整个倒计时都不显示boss的提示
            BossImg.SetActive(false);
            // callBack is not changed here, so the hide handler afterwards runs whatever
            // UpdateRound left pending, or nothing.
            bociImg.SetActive(true);
            bociText.fontSize = 30;
            bociText.text = textContent;

            gameObject.SetActive(true);
            BattleRoadAnim.Play(PlayMode.StopAll);
        }

        private void handleOnShowOneFinished(string str)
        {
            this.gameObject.SetActive(false);
            // The action is copied and cleared before it runs, so a callback that calls
            // UpdateRound again can store a new action without it being wiped.
            Action pending = callBack;
            callBack = null;
            EventHelper.Instance.Do(pending);
        }
    }
}
