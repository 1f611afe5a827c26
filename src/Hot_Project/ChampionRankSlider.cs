/*
 * Drives the championship stage-reward bar. SetData stores a click callback and the championship
 * data, then either hides the whole bar when stage rewards do not apply or fills it from the
 * championship model. The two reward buttons pass the model's slider reward at index 0 or 1 to
 * that callback, so the caller decides what to open. The score, slider value and reward icons are
 * read from the shared model when UpdateView runs, while the activity image comes from the data
 * passed in.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hot_Project
{
	public class ChampionRankSlider
	{
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public Slider Slider_RankReward;
        public GameButton GameButton_Actvity;
        public Image Image_Act;
        public GameButton GameButton_Reward1;
        public GameButton GameButton_Reward2;
        public Image Image_Reward1;
        public Image Image_Reward2;
        public TextMeshProUGUI Text_Score;
        /// <summary>
        /// Null until SetData; reward clicks before that do nothing.
        /// </summary>
        private Action<SliderReward> OnClick_callback;
        private ChampionShipData championShipData;
        /// <summary>
        /// The score folded into one cycle by SetScore.
        /// </summary>
        private int SliderScore;
        #region 初始化
        public ChampionRankSlider() { }
        public ChampionRankSlider(GameObject go)
        {
            MonoSkin _monoSkin = go.GetComponent<MonoSkin>();
            if (_monoSkin != null)
            {
                SetMonoSkin(_monoSkin);
            }
        }
        public ChampionRankSlider(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            Slider_RankReward = monoSkin.GetComponentInMonoSkin<Slider>("Slider_RankReward");
            GameButton_Actvity = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Actvity");
            Image_Act = monoSkin.GetComponentInMonoSkin<Image>("Image_Act");
            GameButton_Reward1 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Reward1");
            GameButton_Reward2 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Reward2");
            Image_Reward1 = monoSkin.GetComponentInMonoSkin<Image>("Image_Reward1");
            Image_Reward2 = monoSkin.GetComponentInMonoSkin<Image>("Image_Reward2");
            Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
            // Removing first keeps one registration per button if SetMonoSkin runs again on this
            // wrapper.
            RemoveListenter();
            AddListener();
        }
        public static ChampionRankSlider GetByComponent(GameObject go)
        {
            MonoSkin _monoSkin = go.GetComponent<MonoSkin>();
            if (_monoSkin != null && _monoSkin.bindData is ChampionRankSlider)
            {
                return _monoSkin.bindData as ChampionRankSlider;
            }
            return new ChampionRankSlider(_monoSkin);
        }
        #endregion
        #region 基础方法
        private void AddListener()
        {
            GameButton_Actvity.onEnableClick.AddListener(OnActClick);
            GameButton_Reward1.onEnableClick.AddListener(OnReward1Click);
            GameButton_Reward2.onEnableClick.AddListener(OnReward2Click);
        }

        private void RemoveListenter()
        {
            GameButton_Actvity.onEnableClick.RemoveListener(OnActClick);
            GameButton_Reward1.onEnableClick.RemoveListener(OnReward1Click);
            GameButton_Reward2.onEnableClick.RemoveListener(OnReward2Click);
        }
        #endregion


        #region 点击按钮响应
        private void OnActClick()
        {           
        }

        private void OnReward1Click()
        {
            if (OnClick_callback != null)
            {
                // The reward is fetched at click time, so it reflects the model's state at that
                // moment, not at SetData.
                OnClick_callback(HotSingleton<ChampionshipModel>.Instance.GetSliderRewardByIndex(0));
            }
		}

        private void OnReward2Click()
        {
            if (OnClick_callback != null)
            {
                OnClick_callback(HotSingleton<ChampionshipModel>.Instance.GetSliderRewardByIndex(1));
            }
        }
		#endregion


		#region 页面逻辑
		public void SetData(ChampionShipData championShipData, Action<SliderReward> callback)
        {
            OnClick_callback = callback;
            this.championShipData = championShipData;
            // When IsStageReward is false the bar is hidden and UpdateView is skipped, but the
            // callback and data are still stored.
            if(championShipData.IsStageReward)
            {
                this.gameObject.SetActive(true);
                UpdateView();
            }
            else
            {
                this.gameObject.SetActive(false);
            }            
        }

        private void UpdateView()
        {
            SetScore();
            Image_Act.sprite = championShipData.ActImage;
            Slider_RankReward.value = HotSingleton<ChampionshipModel>.Instance.slidervalue;
            // A null icon keeps whatever sprite the button image already had.
            if (HotSingleton<ChampionshipModel>.Instance.GetSliderRewardByIndex(0).Icon != null)
            { 
                Image_Reward1.sprite = HotSingleton<ChampionshipModel>.Instance.GetSliderRewardByIndex(0).Icon;
            }
            if (HotSingleton<ChampionshipModel>.Instance.GetSliderRewardByIndex(1).Icon != null)
            {
                Image_Reward2.sprite = HotSingleton<ChampionshipModel>.Instance.GetSliderRewardByIndex(1).Icon;
            }
        }

        private void SetScore()
        {
            int score = HotSingleton<ChampionshipModel>.Instance.score;
			// The displayed text comes from ChampionPlayerData.Score, while the cycle below uses
			// the model's separate score field.
			Text_Score.text = HotSingleton<ChampionshipModel>.Instance.ChampionPlayerData.Score.ToString();
            // Scores up to 60 are kept as they are. Above 60 the score is taken modulo the largest
            // value in scoreL, and an exact multiple maps to 60 instead of 0. For example, if that
            // largest value were 60, a score of 130 gives 10 and a score of 120 gives 60.
            if (score > 60)
			{
                if(score % HotSingleton<ChampionshipModel>.Instance.scoreL.Max() == 0)
				{
                    SliderScore = 60;
				}
                else
				{
                    SliderScore = score % HotSingleton<ChampionshipModel>.Instance.scoreL.Max();
                }
			}
			else
			{
                SliderScore = score;
			}  
        }

		#endregion
		public void ShowChamSliderRewardTip(SliderReward SliderReward, Vector2 vector2)
		{
	
		}
	}
}
