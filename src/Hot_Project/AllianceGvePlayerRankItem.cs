/*
 * Drives one row of the alliance GVE player ranking list. SetMonoSkin binds the row to a MonoSkin,
 * resolves its widgets and registers the click listener. SetData then stores the rank entry, the
 * task maximum and an optional click callback, fills the view and activates the row. UpdateView
 * picks the rank frame from the position, highlights the local player's row and fills the avatar,
 * name, score and task text. The listener is removed when the skin raises its destroy event.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	public class AllianceGvePlayerRankItem
	{
		public MonoSkin monoSkin;

		public GameObject gameObject;

		public Transform transform;

		public GameButton GameButton_Item;

		public Image ImageBg;

		public Image Image_Rank;

		public TextMeshProUGUI Text_Rank;

		public AvatarItem avatarItem;

		public TextMeshProUGUI Text_Name;

		public TextMeshProUGUI Text_Score;

		public TextMeshProUGUI Text_Task;

		/// <summary>
		/// Copied from SetData; m_CurMaxEnergy only supplies the denominator of the task count.
		/// </summary>
		private int m_CurRanking;

		private int m_CurMaxEnergy;

		/// <summary>
		/// Optional callback from SetData, replaced on every call.
		/// </summary>
		private System.Action m_ItemClick;

		private HotMsg.DGveLeagueRankInfo m_DGveLeagueRankInfo;

		public AllianceGvePlayerRankItem()
		{
		}

		public AllianceGvePlayerRankItem(GameObject go)
		{
			MonoSkin skin = go.GetComponent<MonoSkin>();
			if (skin != null)
			{
				SetMonoSkin(skin);
			}
		}

		public AllianceGvePlayerRankItem(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}

		/// <summary>
		/// Sets this instance as bindData so GetByComponent returns it, resolves widgets by name,
		/// then registers listeners through AfterSetMonoSkin.
		/// </summary>
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			gameObject = monoSkin.gameObject;
			transform = monoSkin.transform;
			GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
			ImageBg = monoSkin.GetComponentInMonoSkin<Image>("ImageBg");
			Image_Rank = monoSkin.GetComponentInMonoSkin<Image>("Image_Rank");
			Text_Rank = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Rank");
			avatarItem = monoSkin.GetComponentInMonoSkin<AvatarItem>("avatarItem");
			Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
			Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
			Text_Task = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Task");
			AfterSetMonoSkin();
		}

		public void AfterSetMonoSkin()
		{
			Start();
			monoSkin.OnDestoryEvent += OnDestroy;
		}

		/// <summary>
		/// Invoked by AfterSetMonoSkin rather than by Unity, and paired with OnDestroy through the
		/// skin's OnDestoryEvent.
		/// </summary>
		private void Start()
		{
			AddListener();
		}

		private void OnDestroy()
		{
			RemoveListener();
		}

		private void AddListener()
		{
			GameButton_Item.onEnableClick.AddListener(OnItemClick);
		}

		private void RemoveListener()
		{
			GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
		}

		/// <summary>
		/// meterial is applied to the rank number in every case; when callback is null, clicks do
		/// nothing.
		/// </summary>
		public void SetData(int ranking, HotMsg.DGveLeagueRankInfo dGveLeagueRankInfo, Material meterial, int maxEnergy, System.Action callback = null)
		{
			m_CurRanking = ranking;
			m_DGveLeagueRankInfo = dGveLeagueRankInfo;
			m_ItemClick = callback;
			m_CurMaxEnergy = maxEnergy;
			UpdateView(meterial);
			Show();
		}

		/// <summary>
		/// Reuses the instance already bound to the object's MonoSkin, or otherwise creates and
		/// binds a new one.
		/// </summary>
		public static AllianceGvePlayerRankItem GetByComponent(GameObject go)
		{
			MonoSkin skin = go.GetComponent<MonoSkin>();
			if (skin != null && skin.bindData is AllianceGvePlayerRankItem)
			{
				return skin.bindData as AllianceGvePlayerRankItem;
			}
			return new AllianceGvePlayerRankItem(skin);
		}

		private void UpdateView(Material meterial)
		{
			Text_Rank.text = $"{m_CurRanking}";
			// Ranks 1, 2 and 3 each get their own frame; every other value, including 0 or
			// negatives, uses the common frame.
			if (m_CurRanking == 1)
			{
				Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_RaidsRank, "Ui_rank_frame_003");
				Text_Rank.fontMaterial = meterial;
			}
			else if (m_CurRanking == 2)
			{
				Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_RaidsRank, "Ui_rank_frame_004");
				Text_Rank.fontMaterial = meterial;
			}
			else if (m_CurRanking == 3)
			{
				Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_RaidsRank, "Ui_rank_frame_005");
				Text_Rank.fontMaterial = meterial;
			}
			else
			{
				Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_RaidsRank, "Ui_rank_frame_002");
				Text_Rank.fontMaterial = meterial;
			}
			// The local player's row gets a distinct background, matched by comparing humanId with
			// PlayerModel.Instance.ID.
			if (m_DGveLeagueRankInfo.humanId == PlayerModel.Instance.ID)
			{
				ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_RaidsRank, "Ui_rank_frame_001");
			}
			else
			{
				ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_RaidsRank, "Ui_raids_frame_019");
			}
			avatarItem.SetItemData(new AvatarItem.Param
			{
				AvatarInfo = m_DGveLeagueRankInfo.avatarInfo,
				ImageId = m_DGveLeagueRankInfo.imageId,
				MedalLevel = CommonUtil.CalculateMedalLv(m_DGveLeagueRankInfo.medal),
				PlayerLevel = m_DGveLeagueRankInfo.level
			});
			Text_Name.text = CommonUtil.FilterFontSizeTag(m_DGveLeagueRankInfo.name, true);
			// N0 shows the score with group separators and no decimals, so 12345 appears as 12,345
			// under an en-US culture.
			Text_Score.text = $"{m_DGveLeagueRankInfo.score.ToString("N0")}";
			// Shown as completed over maximum, so taskCount 3 with maxEnergy 10 appears as 3/10.
			Text_Task.text = $"{m_DGveLeagueRankInfo.taskCount}/{m_CurMaxEnergy}";
		}

		public void Show()
		{
			gameObject.SetActive(value: true);
		}

		public void Hide()
		{
			gameObject.SetActive(value: false);
		}

		private void OnItemClick()
		{
			m_ItemClick?.Invoke();
		}
	}
}
