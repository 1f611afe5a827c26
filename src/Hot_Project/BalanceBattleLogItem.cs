/*
 * Fills one row of a ranking-battle log list from a DRaceBalanceBattleLog and opens the opponent's
 * raid info window when the row is tapped. A MonoSkin supplies the UI parts by name. SetMonoSkin
 * binds this wrapper to the skin and looks up each part, so it must run (through a constructor or
 * GetByComponent) before SetData. SetData stores the opponent id that OnPointerClick later reads,
 * so a tap shows the player from the last log set on the row.
 */
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// 冲榜日志
    /// </summary>
	public class BalanceBattleLogItem
	{
		public TextMeshProUGUI playerNameText;
		public TextMeshProUGUI playerAllianceText;
		public TextMeshProUGUI resultText;
		public TextMeshProUGUI MedalsNum;
		public Image winImg;
		public Image loseImg;
		public TextMeshProUGUI timeText;
		public GameButton revengeBtn;
		public AvatarItem avatarItem;
		public GameButton GameButton_Item;
		/// <summary>
		/// Opponent id from the last non-null log. It keeps its earlier value (0 on a fresh item)
		/// when SetData gets null.
		/// </summary>
		public long targetId = 0;
		public GameObject rect_Mdedals;
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		/// <summary>
		/// The click listener and button states are reset before the null check, so a reused row is
		/// reset even for a null log. A null log leaves the texts and images from its earlier data
		/// in place.
		/// </summary>
		public void SetData(DRaceBalanceBattleLog log)
		{
			// Clearing first keeps a reused row from stacking one click handler per SetData call.
			GameButton_Item.onEnableClick.RemoveAllListeners();
			GameButton_Item.onEnableClick.AddListener(OnPointerClick);
			revengeBtn.gameObject.SetActive(false);
			revengeBtn.SetButtonEnable(true);
			playerAllianceText.gameObject.SetActive(true);
			if (null == log)
				return;
			targetId = log.targetId;
			MedalsNum.text = string.Format("x{0}", log.addScore);
			playerNameText.text = log.targetName;
			// Names longer than 20 characters use font size 40 and others use 46. For example, a
			// 25-character name gets 40 and a 12-character name gets 46.
			if (playerNameText.text.Length > 20)
			{
				playerNameText.fontSize = 40;
			}
			else
			{
				playerNameText.fontSize = 46;
			}
			avatarItem.SetItemData(new AvatarItem.Param { AvatarInfo = log.avatarInfo, ImageId = log.imageId, MedalLevel = 1, PlayerLevel = -1 });
			timeText.text = TimeHelper.GetDateText3(TimeHelper.JavaLongTimeToDateTime(log.createTime));
			Color color = Color.red;
			// For attacker logs the medal count is shown, and the result image and language key
			// follow isWin directly. For defender logs the mapping is inverted: isWin false shows
			// winImg with the _002 text, and isWin true shows loseImg with the _001 text.
			if (log.isAttacker)
			{
				rect_Mdedals.SetActive(true);
				revengeBtn.gameObject.SetActive(false);
				if (log.isWin)
				{
					winImg.gameObject.SetActive(true);
					loseImg.gameObject.SetActive(false);
					revengeBtn.gameObject.SetActive(false);
					resultText.text = LanguageManager.Instance.GetLanguageText("raid_land_report_desc_002");
					color = new Color(0.6784314f, 1f, 0.19215687f, 1f);
				}
				else
				{
					winImg.gameObject.SetActive(false);
					loseImg.gameObject.SetActive(true);
					resultText.text = LanguageManager.Instance.GetLanguageText("raid_land_report_desc_001");
					color = new Color(0.9647059f, 0.3254902f, 0.3372549f, 1f);
				}
			}
			else
			{
				rect_Mdedals.SetActive(false);
				if (!log.isWin)
				{
					winImg.gameObject.SetActive(true);
					loseImg.gameObject.SetActive(false);
					resultText.text = LanguageManager.Instance.GetLanguageText("raid_land_report_desc_002");
					color = new Color(0.9647059f, 0.3254902f, 0.3372549f, 1f);
				}
				else
				{
					winImg.gameObject.SetActive(false);
					loseImg.gameObject.SetActive(true);
					resultText.text = LanguageManager.Instance.GetLanguageText("raid_land_report_desc_001");
					color = new Color(0.6784314f, 1f, 0.19215687f, 1f);
					revengeBtn.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Opens the raid player window for the stored targetId, with the model's BanDefTeamID as
		/// the team and isRobot false.
		/// </summary>
		public void OnPointerClick()
		{
			WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param
			{
				targetId = targetId,
				teamId = HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID,
				OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeBalanceAttack,
				isRobot = false,
			});
		}
		public BalanceBattleLogItem()
		{
		}
		/// <summary>
		/// Every field stays null when the object has no MonoSkin.
		/// </summary>
		public BalanceBattleLogItem(GameObject go)
		{
			MonoSkin component = go.GetComponent<MonoSkin>();
			if (component != null)
			{
				this.SetMonoSkin(component);
			}
		}
		
		public BalanceBattleLogItem(MonoSkin monoSkin)
		{
			this.SetMonoSkin(monoSkin);
		}
		
		/// <summary>
		/// Sets this object as the skin's bindData so GetByComponent can return it later instead of
		/// building a second wrapper, then resolves each named part.
		/// </summary>
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			this.gameObject = monoSkin.gameObject;
			this.transform = monoSkin.transform;
			this.GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
			this.playerNameText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("playerNameText");
			this.timeText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("timeText");
			this.playerAllianceText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("playerAllianceText");
			this.resultText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("resultText");
			this.winImg = monoSkin.GetComponentInMonoSkin<Image>("winImg");
			this.loseImg = monoSkin.GetComponentInMonoSkin<Image>("loseImg");
			this.revengeBtn = monoSkin.GetComponentInMonoSkin<GameButton>("revengeBtn");
			this.MedalsNum = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("MedalsNum");
			this.rect_Mdedals = monoSkin.GetGameObject("rect_Mdedals");
			this.avatarItem = monoSkin.GetComponentInMonoSkin<AvatarItem>("avatarItem");
			AfterSetMonoSkin();
		}
		
		public void AfterSetMonoSkin()
		{
		}
		
		/// <summary>
		/// True only while the wrapper exists and its MonoSkin has not been destroyed, using
		/// Unity's object truth test.
		/// </summary>
		public static implicit operator bool(BalanceBattleLogItem value)
		{
			return value != null && value.monoSkin;
		}
		/// <summary>
		/// Reuses the wrapper already bound to the GameObject's MonoSkin, or else builds and binds
		/// a new one.
		/// </summary>
		public static BalanceBattleLogItem GetByComponent(GameObject go)
		{
			MonoSkin component = go.GetComponent<MonoSkin>();
			if (component != null && component.bindData is BalanceBattleLogItem)
			{
				return component.bindData as BalanceBattleLogItem;
			}
			return new BalanceBattleLogItem(component);
		}
	}
}
