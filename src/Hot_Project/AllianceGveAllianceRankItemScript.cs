/*
 * Fills one alliance ranking row from a DGveGlobalRankInfo: its rank badge, row background, name,
 * leader line, score and banner, plus a button that opens that alliance's info window. The row
 * wraps a MonoSkin. SetMonoSkin binds the wrapper as the skin's bindData, looks up each widget by
 * name and hooks the skin's destroy event, so it has to run before SetData. SetData stores the
 * ranking and record, then UpdateView loads the sprites and records their atlases in _needUnload,
 * which is released when the skin is destroyed. GetByComponent reuses a wrapper already bound to a
 * GameObject and creates one only when none is bound.
 */
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	public class AllianceGveAllianceRankItemScript
	{
		public TextMeshProUGUI mRankText;

		public TextMeshProUGUI mAllianceNameText;

		public TextMeshProUGUI mAllianceLeaderText;

		public TextMeshProUGUI mAllianceScoreText;

		public Image mItemBg;

		public Image mRankBg;

		public Image mAllianceIcon;

		public Image mAllianceIconBg;

		public GameButton mViewBtn;

		private int m_CurRanking;

		private DGveGlobalRankInfo m_DGveGlobalRankInfo;

		private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

		public MonoSkin monoSkin;

		public GameObject gameObject;

		public Transform transform;

		/// <summary>
		/// Runs through the skin's OnDestoryEvent, which AfterSetMonoSkin hooks. It releases every
		/// atlas recorded in _needUnload and then drops the table.
		/// </summary>
		private void OnDestroy()
		{
			ReplaceAssetManager.UnloadAll(_needUnload);
			_needUnload = null;
		}

		/// <summary>
		/// The caller supplies the font material for the rank number. The ranking is 1-based, and
		/// ranks 1 to 3 get their own badge frames.
		/// </summary>
		public void SetData(DGveGlobalRankInfo itemData, int ranking, Material material)
		{
			m_CurRanking = ranking;
			m_DGveGlobalRankInfo = itemData;
			UpdateView(material);
			Show();
		}

		private void UpdateView(Material material)
		{
			// Picks the badge frame by rank. Ranks 1, 2 and 3 each have their own frame, and every
			// other value, including 0 or a negative number, shares the generic frame. The rank
			// text gets the passed material in every branch.
			if (m_CurRanking == 1)
			{
				mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.atlasUi20021, "Ui_rank_frame_003");
				mRankText.fontMaterial = material;
				_needUnload.AddUnloadSprite(IconType.atlasUi20021);
			}
			else if (m_CurRanking == 2)
			{
				mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.atlasUi20021, "Ui_rank_frame_004");
				mRankText.fontMaterial = material;
				_needUnload.AddUnloadSprite(IconType.atlasUi20021);
			}
			else if (m_CurRanking == 3)
			{
				mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.atlasUi20021, "Ui_rank_frame_005");
				mRankText.fontMaterial = material;
			}
			else
			{
				mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.atlasUi20021, "Ui_rank_frame_002");
				mRankText.fontMaterial = material;
				_needUnload.AddUnloadSprite(IconType.atlasUi20021);
			}
			// Gives the row a highlight background when the player is in an alliance and this
			// entry's league name equals their alliance's name. The match is by name, not by id.
			if (Singleton<AllianceModel>.Instance.HasLeague && m_DGveGlobalRankInfo.leagueName == Singleton<AllianceModel>.Instance.MyAllianceInfo.Name)
			{
				mItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.atlasUi20021, "Ui_rank_frame_001");
				_needUnload.AddUnloadSprite(IconType.atlasUi20021);
			}
			else
			{
				mItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.atlasUi20021, "Ui_raids_frame_019");
				_needUnload.AddUnloadSprite(IconType.atlasUi20021);
			}
			mRankText.text = m_CurRanking.ToString();
			// Three-digit ranks get a smaller font so they fit the badge. For example, rank 99
			// shows at 80 and rank 100 at 60.
			if (m_CurRanking >= 100)
			{
				mRankText.fontSize = 60f;
			}
			else
			{
				mRankText.fontSize = 80f;
			}
			mAllianceNameText.text = CommonUtil.FilterFontSizeTag(m_DGveGlobalRankInfo.leagueName);
			// Sizes the name by the length of the raw name, before tag filtering. Up to 15
			// characters gives 45, 16 to 20 gives 40, and 21 or more gives 30.
			if (m_DGveGlobalRankInfo.leagueName.Length > 20)
			{
				mAllianceNameText.fontSize = 30f;
			}
			else if (m_DGveGlobalRankInfo.leagueName.Length > 15)
			{
				mAllianceNameText.fontSize = 40f;
			}
			else
			{
				mAllianceNameText.fontSize = 45f;
			}
			string languageText = LanguageManager.Instance.GetLanguageText("alliance_leader_name_001", CommonUtil.FilterFontSizeTag(m_DGveGlobalRankInfo.masterName, true));
			// Sizes the leader line by the length of the fully formatted line, localized prefix
			// included. More than 24 characters gives 25, 21 to 24 gives 30, and anything shorter
			// gives 35.
			if (languageText.Length > 24)
			{
				mAllianceLeaderText.fontSize = 25f;
			}
			else if (languageText.Length > 20)
			{
				mAllianceLeaderText.fontSize = 30f;
			}
			else
			{
				mAllianceLeaderText.fontSize = 35f;
			}
			mAllianceLeaderText.text = LanguageManager.Instance.GetLanguageText("alliance_leader_name_001", CommonUtil.FilterFontSizeTag(m_DGveGlobalRankInfo.masterName, true));
			mAllianceScoreText.text = LanguageManager.Instance.GetLanguageText("alliance_score_number_001", m_DGveGlobalRankInfo.score);
			// Clears earlier listeners so a reused row opens only its current alliance. The lambda
			// reads the field when clicked, so it follows any later SetData call.
			mViewBtn.onEnableClick.RemoveAllListeners();
			mViewBtn.onEnableClick.AddListener(delegate
			{
				WindowManager.ShowWindow(WindowID.WindowID_AllianceInfoScript, new Window_AllianceInfoScript.Param
				{
					AllianceId = m_DGveGlobalRankInfo.leagueId,
					AllianceInfoType = AllianceInfoType.None
				});
			});
			// The banner icon's atlas depends on the banner value, so its type is returned and
			// recorded for unloading together with the shared banner-background atlas.
			IconType type = CommonUtil.SetAllianceIcon(mAllianceIcon, m_DGveGlobalRankInfo.banner);
			CommonUtil.SetAllianceIconBg(mAllianceIconBg, m_DGveGlobalRankInfo.bannerBackgroud);
			_needUnload.AddUnloadSprite(type);
			_needUnload.AddUnloadSprite(IconType.allianceBannerBg);
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public AllianceGveAllianceRankItemScript()
		{
		}

		public AllianceGveAllianceRankItemScript(GameObject go)
		{
			MonoSkin component = go.GetComponent<MonoSkin>();
			if (component != null)
			{
				SetMonoSkin(component);
			}
		}

		public AllianceGveAllianceRankItemScript(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}

		/// <summary>
		/// Must run before SetData. It resolves every widget by its name inside the skin and
		/// registers OnDestroy with the skin.
		/// </summary>
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			gameObject = monoSkin.gameObject;
			transform = monoSkin.transform;
			mRankText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mRankText");
			mAllianceNameText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mAllianceNameText");
			mAllianceLeaderText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mAllianceLeaderText");
			mAllianceScoreText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mAllianceScoreText");
			mItemBg = monoSkin.GetComponentInMonoSkin<Image>("mItemBg");
			mRankBg = monoSkin.GetComponentInMonoSkin<Image>("mRankBg");
			mAllianceIcon = monoSkin.GetComponentInMonoSkin<Image>("mAllianceIcon");
			mAllianceIconBg = monoSkin.GetComponentInMonoSkin<Image>("mAllianceIconBg");
			mViewBtn = monoSkin.GetComponentInMonoSkin<GameButton>("mViewBtn");
			AfterSetMonoSkin();
		}

		public void AfterSetMonoSkin()
		{
			monoSkin.OnDestoryEvent += OnDestroy;
		}

		/// <summary>
		/// Lets a wrapper be tested as a bool. It is true only when the wrapper exists and its
		/// MonoSkin still passes Unity's alive check, so a destroyed skin reads as false.
		/// </summary>
		public static implicit operator bool(AllianceGveAllianceRankItemScript value)
		{
			return value != null && (bool)value.monoSkin;
		}

		/// <summary>
		/// Returns the wrapper already bound to the GameObject's MonoSkin, which keeps one wrapper
		/// per skin. When none is bound, it binds a new one.
		/// </summary>
		public static AllianceGveAllianceRankItemScript GetByComponent(GameObject go)
		{
			MonoSkin component = go.GetComponent<MonoSkin>();
			if (component != null && component.bindData is AllianceGveAllianceRankItemScript)
			{
				return component.bindData as AllianceGveAllianceRankItemScript;
			}
			return new AllianceGveAllianceRankItemScript(component);
		}
	}
}
