/*
 * Drives one box-mission widget on the main UI and picks one of three looks from the server's
 * DBoxMission record: a trigger countdown, a boss cooldown countdown, or progress toward the
 * config target. The constructor finds child widgets by path and routes both buttons to OnBox.
 * InitData stores the record in serverData and redraws the box. OnUpdate, when called repeatedly,
 * ticks the countdowns at most once per second; when one reaches zero it clears that timestamp on
 * serverData and calls InitData again, so the box falls through to the next look. InitData must
 * run before the first click, because OnBox reads serverData and its config row.
 */
using msg;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	public class MainUI_MissionBox
	{
		public string effectFileName = string.Empty;
		
		/// <summary>
		/// The constructor overwrites this with (30, 0, 0).
		/// </summary>
		public Vector3 effectOffset = Vector3.zero;
		
		/// <summary>
		/// Reset to -1 on every InitData.
		/// </summary>
		private int gfxID = -1;

		private GameObject mGameObject;

		public GameObject gameObject => mGameObject;

		public GameButton Slider_BoxBtn;

		public Slider Slider_Box;

		public GameObject box_effect_reward_light;

		public int effectSibling;

		public Image Background;

		public Image BoxIconImage;

		public Animation BoxIconAnimation;

		public Image RefreshNowImage;

		public GameButton BoxClick;

		public TextMeshProUGUI Text_BoxProgressNums;

		public TextMeshProUGUI Text_BoxDesc;

		public TextMeshProUGUI Text_AlanLeaveTime;

		/// <summary>
		/// Unscaled time of the last countdown tick, so the one-second throttle in OnUpdate ignores
		/// Time.timeScale.
		/// </summary>
		private float oldTime;

		/// <summary>
		/// Seconds left until serverData.triggerTime, refreshed by OnUpdate; OnBox scales the skip
		/// cost by it.
		/// </summary>
		private int haveSecond = 0;

		/// <summary>
		/// Seconds until MissionModel's NextAddTime, computed only when OnBox shows the wait tip.
		/// </summary>
		private int CDSecond;

		/// <summary>
		/// Seconds left until serverData.CDTime.
		/// </summary>
		private int BossCDSecond = 0;

		/// <summary>
		/// Latest mission record from the server. It is null until the first InitData call.
		/// OnUpdate zeroes its triggerTime and CDTime in place when they expire.
		/// </summary>
		private DBoxMission serverData;

		public MainUI_MissionBox(GameObject gameObject)
		{
			mGameObject = gameObject;
			effectSibling = 0;
			effectOffset = new Vector3(30f, 0f, 0f);
			// The root object's own GameButton, not a child.
			Slider_BoxBtn = mGameObject.transform.GetComponent<GameButton>();
			Slider_Box = mGameObject.FindChildComponent<Slider>("Slider_Box");
			box_effect_reward_light = mGameObject.FindChild("box_effect_reward_light");
			Background = mGameObject.FindChildComponent<Image>("Slider_Box/Background");
			BoxIconImage = mGameObject.FindChildComponent<Image>("BoxIconImage");
			// The Image and the Animation live on the same BoxIconImage child.
			BoxIconAnimation = mGameObject.FindChildComponent<Animation>("BoxIconImage");
			RefreshNowImage = mGameObject.FindChildComponent<Image>("RefreshNowImage");
			BoxClick = mGameObject.FindChildComponent<GameButton>("BoxClick");
			Text_BoxProgressNums = mGameObject.FindChildComponent<TextMeshProUGUI>("Text_BoxProgressNums");
			Text_BoxDesc = mGameObject.FindChildComponent<TextMeshProUGUI>("Text_BoxDesc");
			Text_AlanLeaveTime = mGameObject.FindChildComponent<TextMeshProUGUI>("Text_AlanLeaveTime");
			Slider_BoxBtn.AddListener(OnSliderBox);
			BoxClick.AddListener(OnBox);
		}

		private void OnBox(object obj)
		{
			// Config row for this mission; every branch below reads it.
			HotConfBoxTask hotConfBondWantedInfo = HotConfBoxTask.Get(serverData.missionSn);
			// The branch order sets priority: a running trigger countdown wins, then a cooldown on
			// a non-rare box, then a full box, and only then the type-based info tips.
			if (serverData.triggerTime > 0)
			{
				if (MissionModel.Instance.NextAddTime > 0 && MissionModel.Instance.RefreshAmount <= 0)
				{
					// NextAddTime is in milliseconds and CurrentTimestamp in seconds. For example,
					// 5,000,000 ms and 4,880 s give 5000 - 4880 = 120 seconds to wait.
					CDSecond = (int)(MissionModel.Instance.NextAddTime / 1000) - (int)((Singleton<PlayerInfoModel>.Instance).CurrentTimestamp);
					TipManager.Instance.ShowSummonTip(string.Format(LanguageManager.Instance.GetLanguageText("wanted_mission_skip_desc_001"), TimeHelper.ToTimeText4(CDSecond)), "", "", "", "",
						"", new Vector2(BoxClick.transform.position.x + 0.4f, BoxClick.transform.position.y - 0.2f));
				}
				else
				{
					// The cost scales with the remaining share of the config duration, which is in
					// hours. For example, time 2 gives 7200 s; haveSecond 1800 and skipCost 40
					// give 1800/7200*40 = 10. With haveSecond 1801 the result is 10.006, which
					// rounds up to 11.
					int num = Mathf.CeilToInt((float)haveSecond / (hotConfBondWantedInfo.time * 3600) * hotConfBondWantedInfo.skipCost);
					TipManager.Instance.ShowMissionBoxTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WantedSkip"), 
						new Vector2(BoxClick.transform.position.x + 0.4f, BoxClick.transform.position.y - 0.2f), delegate
						{
							// The refresh-now request goes out only from the tip's confirm
							// callback.
							Functions.Net.Send(new CSBoxMissionRefreshNow
							{
								boxMissionType = serverData.type
							});
						}, 1f, num);
				}
			}
			else if (serverData.CDTime > 0 && hotConfBondWantedInfo.rare == 0)
			{
				// A non-rare box in cooldown only shows an explanation.
				TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WantedTitans"), 
					LanguageManager.Instance.GetLanguageText("ui_tips_content_WantedTitansOff"), "", "", "","",
					new Vector2(BoxClick.transform.position.x + 0.4f, BoxClick.transform.position.y - 0.2f));
			}
			else if (serverData.progress >= hotConfBondWantedInfo.targetNum)
			{
				// Claims the reward for this box type, then records collection event 60101 with
				// the mission sn.
				Functions.Net.Send(new CSBoxMissionComplete
				{
					boxMissionType = serverData.type
				});
				Singleton<DataCollectionManager>.Instance.TaskDataCollection(60101, serverData.missionSn.ToString());
			}
			else if (serverData.type == 2L)
			{
				if (hotConfBondWantedInfo.rare == 0)
				{
					// For type 2 non-rare boxes, the name of the rank for the player's medal level
					// is appended to the rewards title.
					ConfRaidRank confRaidRank = ConfRaidRank.Get(PlayerModel.Instance.MedalLevel);
					TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(hotConfBondWantedInfo.boxTitle),
						string.Format("{0} {1}", LanguageManager.Instance.GetLanguageText(hotConfBondWantedInfo.rewardsTitle), LanguageManager.Instance.GetLanguageText(confRaidRank.name)), 
						"","","","",
						new Vector2(BoxClick.transform.position.x + 0.4f, BoxClick.transform.position.y - 0.2f));
				}
				else
				{
					TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(hotConfBondWantedInfo.boxTitle), 
						LanguageManager.Instance.GetLanguageText(hotConfBondWantedInfo.rewardsTitle),
						"", "", "", "",
						new Vector2(BoxClick.transform.position.x + 0.4f, BoxClick.transform.position.y - 0.2f));
				}
			}
			else
			{
				TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(hotConfBondWantedInfo.boxTitle), 
					LanguageManager.Instance.GetLanguageText(hotConfBondWantedInfo.rewardsTitle),
					"", "", "","",
					new Vector2(BoxClick.transform.position.x + 0.4f, BoxClick.transform.position.y - 0.2f));
			}
		}

		private void OnSliderBox(object obj)
		{
			OnBox(obj);
		}

		public void OnUpdate()
		{
			// Runs only once serverData exists and at least one unscaled second has passed since
			// the last tick. oldTime starts at 0.
			if (serverData == null || !(Time.unscaledTime - oldTime >= 1f))
			{
				return;
			}
			oldTime = Time.unscaledTime;
			if (serverData.triggerTime > 0)
			{
				// Same milliseconds-to-seconds conversion as in OnBox.
				haveSecond = (int)(serverData.triggerTime / 1000) - (int)(Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
				if (haveSecond > 0)
				{
					// 更新盒子倒计时
					Text_BoxProgressNums.text = TimeHelper.ToTimeText4(haveSecond);
				}
				else
				{
					// Zeroing triggerTime before redrawing makes InitData choose the cooldown or
					// progress look instead of the trigger look again.
					serverData.triggerTime = 0L;
					InitData(serverData);
				}
			}
			// The cooldown is checked in the same tick, even after the trigger branch ran.
			if (serverData.CDTime <= 0)
				return;
			BossCDSecond = (int)(serverData.CDTime / 1000) - (int)(Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
			if (BossCDSecond > 0)
			{
				// 更新 BOSS 倒计时
				Text_AlanLeaveTime.text = TimeHelper.ToTimeText4(BossCDSecond);
			}
			else
			{
				serverData.CDTime = 0L;
				InitData(serverData);
			}
		}

		public void InitData(DBoxMission data)
		{
			HotConfBoxTask oldConfData = HotConfBoxTask.Get(data.missionSn);
			// Reports event 60100 only when the same mission's progress rises from one update to
			// the next and reaches the target. The first call, with serverData still null, never
			// reports.
			if (serverData != null && serverData.missionSn == data.missionSn && serverData.progress < data.progress &&
			 data.progress >= oldConfData.targetNum)
			{
				Singleton<DataCollectionManager>.Instance.TaskDataCollection(60100, data.missionSn.ToString());
			}
			// Hides the shared extras first; each branch below turns on only what it needs.
			Text_BoxDesc.gameObject.SetActive(false);
			Text_AlanLeaveTime.gameObject.SetActive(false);
			BoxIconAnimation.enabled = false;
			serverData = data;
			Slider_Box.value = 0f;
			gfxID = -1;
			if (serverData.triggerTime > 0)
			{
				// Refreshes the countdown text right away. OnUpdate is throttled, so it may do
				// nothing here. If the trigger time has already passed, it zeroes triggerTime and
				// re-enters InitData to draw the other look; the check below then returns so the
				// lock visuals don't overwrite that result.
				OnUpdate();
				if (serverData.triggerTime <= 0)
					return;
				ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.LOCK);
				ShaderManager.SetEffect(Slider_Box.transform, ShaderType.LOCK);
				RefreshNowImage.gameObject.SetActive(true);
				box_effect_reward_light.SetActive(false);
				BoxIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.UI, "icon_box_normal");
				Background.sprite = ReplaceAssetManager.LoadSprite(IconType.TABLE, "Ui_common_frame_075");
			}
			else if (serverData.CDTime > 0)
			{
				// The countdown text shows only while time remains. Rare boxes in cooldown are
				// drawn normally; non-rare ones are drawn locked.
				BossCDSecond = (int)(serverData.CDTime / 1000) - (int)(Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
				if (BossCDSecond > 0)
				{
					Text_AlanLeaveTime.gameObject.SetActive(true);
					Text_AlanLeaveTime.text = TimeHelper.ToTimeText4(BossCDSecond);
				}
				if (oldConfData.rare == 0)
				{
					ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.LOCK);
					ShaderManager.SetEffect(Slider_Box.transform, ShaderType.LOCK);
				}
				else
				{
					ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.White);
					ShaderManager.SetEffect(Slider_Box.transform, ShaderType.White);
				}
				RefreshNowImage.gameObject.SetActive(false);
				box_effect_reward_light.SetActive(false);
				BoxIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.UI, "icon_box_normal");
				Background.sprite = ReplaceAssetManager.LoadSprite(IconType.TABLE, "Ui_common_frame_075");
				Text_BoxProgressNums.text = string.Format("{0}/{1}", serverData.progress, oldConfData.targetNum);
				// The bar fills by ratio; for example, progress 3 of target 10 gives 0.3.
				Slider_Box.value = (float)serverData.progress / (float)oldConfData.targetNum;
				Text_BoxDesc.text = LanguageManager.Instance.GetLanguageText(oldConfData.boxUiName);
			}
			else
			{
				Text_BoxDesc.gameObject.SetActive(true);
				Text_BoxProgressNums.text = string.Format("{0}/{1}", serverData.progress, oldConfData.targetNum);
				Slider_Box.value = (float)serverData.progress / (float)oldConfData.targetNum;
				Text_BoxDesc.text = LanguageManager.Instance.GetLanguageText(oldConfData.boxUiName);
				ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.White);
				ShaderManager.SetEffect(Slider_Box.transform, ShaderType.White);
				RefreshNowImage.gameObject.SetActive(false);
				// The reward light and the icon animation appear only when progress has reached
				// the target.
				box_effect_reward_light.SetActive(serverData.progress >= oldConfData.targetNum);
				BoxIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.UI, oldConfData.icon);
				Background.sprite = ReplaceAssetManager.LoadSprite(IconType.TABLE, oldConfData.boxBgBar);
				if (serverData.progress >= oldConfData.targetNum)
				{
					BoxIconAnimation.enabled = true;
					BoxIconAnimation.Play(PlayMode.StopAll);
				}
			}
		}

		private void OnDestroy()
		{
			// Removes the language-change subscription that Awake adds.
			NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", refreshUI);
		}

		private void Awake()
		{
			NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", refreshUI);
		}

		private void refreshUI()
		{
			// Only the description text depends on language, so only it is re-read from config.
			if(Text_BoxDesc != null && serverData != null)
			{
				HotConfBoxTask oldConfData = HotConfBoxTask.Get(serverData.missionSn);
				if(oldConfData != null)
					Text_BoxDesc.text = LanguageManager.Instance.GetLanguageText(oldConfData.boxUiName);
			}
		}
	}
}
