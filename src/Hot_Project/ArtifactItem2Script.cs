/*
 * Builds and refreshes one artifact tile in a selectable list. It binds named children of a
 * MonoSkin prefab to fields, then draws an ArtifactData onto them. A tile is created by
 * GetArtifactItem2 or wrapped by GetByComponent, and both end in SetMonoSkin. SetData then stores
 * the caller's flags and runs UpdateView, which hides the tile and its optional parts, fills in
 * art, stars, level and rank, and picks at most one blocking overlay message from the
 * ArtifactState. A click on the background hands the stored callback and artifact to EventHelper,
 * and the info button opens the artifact info window for the same artifact.
 */
using System;
using Google.Protobuf;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

namespace Hot_Project
{
	/// <summary>
	/// 神器信息 union的物品
	/// </summary>
	public class ArtifactItem2Script
	{
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		public GameButton GameButton_Bg;
		public GameObject Rect_Team;
		public Text Text_Team;
		public Image Image_Bg;
		public Image Image_Frame;
		public Image Image_FrameSign;
		public GameObject Rect_XP;
		public GameButton GameButton_Info;
		public Image Image_Effect;
		public Image Image_Icon;
		public TextMeshProUGUI Text_Level;
		/// <summary>
		/// Filled by AfterSetMonoSkin with the five star objects in order, so index i is the star
		/// drawn when the star count is greater than i.
		/// </summary>
		public GameObject[] Rect_Stars;
		public GameObject Image_Star1;
		public GameObject Image_Star2;
		public GameObject Image_Star3;
		public GameObject Image_Star4;
		public GameObject Image_Star5;
		public GameObject Rect_Rank;
		public TextMeshProUGUI Text_Rank;
		public GameObject Rect_Light;
		public GameObject Image_NoTouch;
		public TextMeshProUGUI Text_NoTouch;
		public Image Image_BalanceIcon;
		
		/// <summary>
		/// Artifact last passed to SetData; when it is null, UpdateView leaves the whole tile
		/// hidden.
		/// </summary>
		private ArtifactData m_ArtifactData;
		private ConfArtifacts m_ConfArtifacts;
		private ArtifactState m_ArtifactState;
		/// <summary>
		/// Read only in the AS_Evolve state: false puts the not-same overlay on every tile.
		/// </summary>
		private bool m_IsEvolve;
		/// <summary>
		/// Hero star limit used by AS_EditArtifact; an artifact whose configured star is above it
		/// cannot be equipped.
		/// </summary>
		private int m_HeroStar;
		/// <summary>
		/// When true and the artifact belongs to any team, the team label is shown.
		/// </summary>
		private bool m_IsShowTeam;
		
		private Action<ArtifactData> m_Callback;
		/// <summary>
		/// Team type id compared with FunctionUnLock.ETeamType values to choose the balance icon
		/// and the BattleRoyale rules, and passed on to the info window.
		/// </summary>
		private int teamId;
		
		public ArtifactItem2Script()
		{

		}

		public ArtifactItem2Script(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}
		/// <summary>
		/// No binding happens when the object has no MonoSkin, so the wrapper's fields stay null.
		/// </summary>
		public ArtifactItem2Script(GameObject go)
		{
		    MonoSkin m_MonoSkin = go.GetComponent<MonoSkin>();
            if (m_MonoSkin != null)
            {
                SetMonoSkin(m_MonoSkin);
            }
		}

		public void SetMonoSkin(MonoSkin monoSkin)
		{
			// Storing this wrapper on the skin lets GetByComponent return the same instance later
			// instead of building a new one.
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			this.gameObject = monoSkin.gameObject;
			this.transform = monoSkin.transform;
			
			this.GameButton_Bg = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Bg");
			this.Rect_Team = monoSkin.GetGameObject("Rect_Team");
			this.Text_Team = monoSkin.GetComponentInMonoSkin<Text>("Text_Team");
			this.Image_Bg = monoSkin.GetComponentInMonoSkin<Image>("Image_Bg");
			this.Image_Frame = monoSkin.GetComponentInMonoSkin<Image>("Image_Frame");
			this.Image_FrameSign = monoSkin.GetComponentInMonoSkin<Image>("Image_FrameSign");
			// The XP field is bound to the child named Image_Exp.
			this.Rect_XP = monoSkin.GetGameObject("Image_Exp");
			this.GameButton_Info = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Info");
			this.Image_Effect = monoSkin.GetComponentInMonoSkin<Image>("Image_Effect");
			this.Image_Icon = monoSkin.GetComponentInMonoSkin<Image>("Image_Icon");
			this.Text_Level = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Level");
			this.Image_Star1 = monoSkin.GetGameObject("Image_Star1");
			this.Image_Star2 = monoSkin.GetGameObject("Image_Star2");
			this.Image_Star3 = monoSkin.GetGameObject("Image_Star3");
			this.Image_Star4 = monoSkin.GetGameObject("Image_Star4");
			this.Image_Star5 = monoSkin.GetGameObject("Image_Star5");
			this.Rect_Rank = monoSkin.GetGameObject("Rect_Rank");
			this.Text_Rank = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Rank");
			this.Rect_Light = monoSkin.GetGameObject("Rect_Light");
			this.Text_NoTouch = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_NoTouch");
			this.Image_BalanceIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_BalanceIcon");
			this.Image_NoTouch = monoSkin.GetGameObject("Image_NoTouch");
			// Must come after the lookups above, because it reads the star objects and both
			// buttons.
			AfterSetMonoSkin();
		}	

		public void AfterSetMonoSkin()
		{
			// The order here fixes which star object SetStars lights for each index.
			Rect_Stars = new GameObject[5]{ Image_Star1, Image_Star2, Image_Star3, Image_Star4, Image_Star5};
			GameButton_Bg.onEnableClick.AddListener(OnHandleClick);
			GameButton_Info.onEnableClick.AddListener(OnInfoClick);
		}
		
		/// <summary>
		/// Loads the ArtifactItem2 prefab from the EditTeam UI folder, adds an instance under
		/// parent and wraps it.
		/// </summary>
		public static ArtifactItem2Script GetArtifactItem2(GameObject parent)
		{
			GameObject resObj = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Hot/Window_EditTeam/ArtifactItem2"));
			GameObject go = UGUIHelper.AddChild(parent, resObj, true);
			return new ArtifactItem2Script(go);
		}

		/// <summary>
		/// heroStar defaults to 0, so in the default AS_EditArtifact branch any artifact of star 1
		/// or more gets the overlay unless the caller passes the hero's star.
		/// </summary>
		public void SetData(ArtifactData artifactData, ArtifactState artifactState, bool isEvolve, bool isShowTeam, int heroStar = 0, Action<ArtifactData> callback = null,int teamId = 0)
		{
            m_ArtifactData = artifactData;
			m_ArtifactState = artifactState;
			m_IsEvolve = isEvolve;
			m_IsShowTeam = isShowTeam;
			m_HeroStar = heroStar;
			m_Callback = callback;
            this.teamId = teamId;
            UpdateView();
		}

        ///更新视图
        void UpdateView()
        {
			// Every optional part is reset first so a reused tile keeps nothing from its previous
			// artifact; the tile itself is shown again only once configuration data is found.
			gameObject.SetActive(false);
			Rect_XP.SetActive(false);
			SetLightActive(false);
			Image_NoTouch.SetActive(false);
			Rect_Team.SetActive(false);
			Image_Effect.gameObject.SetActive(false);
			Image_FrameSign.gameObject.SetActive(false);
			if (m_ArtifactData != null)
			{
				m_ConfArtifacts = m_ArtifactData.ConfArtifacts;
				if (m_ConfArtifacts != null)
				{
					ConfRelation confRelation = ConfRelation.Get(m_ConfArtifacts.relation);
					if (confRelation != null)
					{
						// Background and frame art come from the relation entry; without one,
						// these sprites keep their previous values.
						Image_Bg.sprite = ReplaceAssetManager.LoadSprite(IconType.Sprite_common_biaozhunicon, confRelation.artifactBgImage);
						Image_Frame.sprite = ReplaceAssetManager.LoadSprite(IconType.Sprite_BOSS, confRelation.troopFrameImage);
						// Only five-star artifacts get the tinted glow and the frame sign.
						if (m_ConfArtifacts.star == 5)
						{
							Image_Effect.gameObject.SetActive(true);
							Image_Effect.color = CommonUtil.GetColorFromHtml(confRelation.artifactGlowColor);
							Image_FrameSign.gameObject.SetActive(true);
							Image_FrameSign.sprite = ReplaceAssetManager.LoadSprite(IconType.Sprite_common_biaozhunicon, confRelation.artifactFrameImage);
						}
					}
					Image_Icon.sprite = m_ArtifactData.ItemIconSprite;
					SetStars(m_ConfArtifacts.star);
					// exp == 1 makes the XP mark replace the rank badge; any other value shows the
					// rank badge instead.
					Rect_XP.SetActive(m_ConfArtifacts.exp == 1);
					Rect_Rank.SetActive(!(m_ConfArtifacts.exp == 1));
					gameObject.SetActive(true);
				}
				// Level and rank text are written even when configuration is missing, though the
				// tile then stays hidden.
				Text_Level.text = m_ArtifactData.Level.ToString();
				Text_Rank.text = m_ArtifactData.Rank.ToString();
				//五夺检查
				if(Image_BalanceIcon != null)
				{
					// The balance icon is shown only for the arena and 3v3 raid team types, and
					// only when the prefab lookup found it.
					if(teamId == (int)FunctionUnLock.ETeamType.ET_Arena || teamId == (int)FunctionUnLock.ETeamType.ET_RaidFive3v3Team)
					{
						Image_BalanceIcon.gameObject.SetActive(true);
					}
					else
					{
						Image_BalanceIcon.gameObject.SetActive(false);
					}
				}
				// The team list is used for the team label and, in the switch below, to block
				// level-up or evolve while the artifact sits in a team.
				List<int> list = Singleton<EditTeamNewModel>.Instance.GetArtifactInTeamList(m_ArtifactData.Id, true);
				if (m_IsShowTeam && list != null && list.Count > 0)
				{
					Rect_Team.SetActive(true);
					string teamText = string.Empty;
					Text_Team.fontSize = 26;
					// Example: teams [1, 2, 3, 4] are cut to [1, 2] and shown as "1 2 .."; two or
					// fewer are all shown. RemoveRange changes the returned list itself, but its
					// Count stays above zero, so the checks below still treat the artifact as in a
					// team.
					if (list.Count > 2)
					{
						int shownCount = 2;
						list.RemoveRange(shownCount, list.Count - shownCount);
						teamText = string.Join(" ", list.ToArray()) + " ..";
					}
					else
					{
						teamText = string.Join(" ", list.ToArray());
					}
					// The joined ids are passed as the argument of the localized format text.
					Text_Team.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroListScript_02", teamText);
				}

				// Each case checks its reasons in priority order and breaks at the first match, so
				// only one overlay message is shown: team membership, then lock, then alliance war
				// defence, then tournament.
				switch (m_ArtifactState)
				{
					case ArtifactState.AS_LevelUp:
						if (list != null && list.Count > 0)
						{
							Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
							Image_NoTouch.SetActive(true);
							break;
						}
						//如果神器已锁，所有界面都不可编辑进阶的神器
						if (m_ArtifactData.Locked)
						{
							Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_11");
							Image_NoTouch.SetActive(true);
							break;
						}
						//  联盟战防守阵容中 不能进阶
						if (Singleton<EditTeamNewModel>.Instance.IsArtifactInAllianceWarDefTeam(m_ArtifactData.Id, true))
						{
							Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("alliance_war_artifact_in_war_team_txt");
							Image_NoTouch.SetActive(true);
							break;
						}
						//   杯赛中 不能进阶
						if (HotSingleton<RaidsModel>.Instance.ArtifactInToutnamentTeam(m_ArtifactData.Id))
						{
							Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("tournament_artifact_in_team_txt");
							Image_NoTouch.SetActive(true);
							break;
						}
						break;
					// When the current screen cannot evolve, every tile is blocked whatever the
					// other checks say; otherwise the same four checks as level-up apply.
					case ArtifactState.AS_Evolve:
						//如果当前界面不能进阶 所有界面都不能进阶其他界面的神器
						if (m_IsEvolve == false)
						{
							Image_NoTouch.SetActive(true);
							Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_Artifact_Not_Same");
							break;
						}
						//如果当前界面可以进阶
						if (m_IsEvolve)
						{
							if (list != null && list.Count > 0)
							{
								Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
								Image_NoTouch.SetActive(true);
								break;
							}
							//如果神器已锁，所有界面都不可编辑进阶的神器
							if (m_ArtifactData.Locked)
							{
								Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_11");
								Image_NoTouch.SetActive(true);
								break;
							}
							//  联盟战防守阵容中 不能进阶
							if (Singleton<EditTeamNewModel>.Instance.IsArtifactInAllianceWarDefTeam(m_ArtifactData.Id, true))
							{
								Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("alliance_war_artifact_in_war_team_txt");
								Image_NoTouch.SetActive(true);
								break;
							}
							//   杯赛中 不能进阶
							if (HotSingleton<RaidsModel>.Instance.ArtifactInToutnamentTeam(m_ArtifactData.Id))
							{
								Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("tournament_artifact_in_team_txt");
								Image_NoTouch.SetActive(true);
								break;
							}
						}
						break;

					case ArtifactState.AS_EditArtifact://选择神器界面
					{
						// In BattleRoyale defence teams the selected artifact is lit, and an
						// artifact is blocked if its star is above the hero's. It is also blocked
						// if it is already in a tournament defence team, unless it is the one
						// being operated on.
						if (teamId is (int)FunctionUnLock.ETeamType.BattleRoyaleDef_1 or (int)FunctionUnLock.ETeamType.BattleRoyaleDef_2 or (int)FunctionUnLock.ETeamType.BattleRoyaleDef_3)
						{
							//如果选中了圆环显示选中动画
							SetLightActive(m_ArtifactData.Id == Singleton<EditTeamNewModel>.Instance.OperateDataId);
							//神器星级超出英雄星级时，不可上阵
							if (m_ArtifactData.ConfArtifacts.star > m_HeroStar)
							{
								Image_NoTouch.SetActive(true);
								Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_Artifact_Not_Use");
								break;
							}
							//  锦标赛中 不可上阵
							if (m_ArtifactData.Id != Singleton<EditTeamNewModel>.Instance.OperateDataId
							    && Singleton<EditTeamNewModel>.Instance.ArtifactInNewToutnamentDefTeam(m_ArtifactData.Id))
							{
								Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("tournament_artifact_in_team_txt");
								Image_NoTouch.SetActive(true);
								break;
							}
						}
						else if (teamId is (int)FunctionUnLock.ETeamType.BattleRoyaleAtk_1 or (int)FunctionUnLock.ETeamType.BattleRoyaleAtk_2 or (int)FunctionUnLock.ETeamType.BattleRoyaleAtk_3)
						{
							//如果选中了圆环显示选中动画
							SetLightActive(m_ArtifactData.Id == Singleton<EditTeamNewModel>.Instance.OperateDataId);
							//神器星级超出英雄星级时，不可上阵
							if (m_ArtifactData.ConfArtifacts.star > m_HeroStar)
							{
								Image_NoTouch.SetActive(true);
								Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_Artifact_Not_Use");
								break;
							}
							//  3v3 杯赛中 不可上阵
							if (m_ArtifactData.Id != Singleton<EditTeamNewModel>.Instance.OperateDataId
							    && Singleton<EditTeamNewModel>.Instance.ArtifactInNewToutnamentAtkTeam(m_ArtifactData.Id))
							{
								// Attack teams follow the defence rules, but they check tournament
								// attack teams and use the 3v3 tournament message.
								Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("heroportrait_3v3raidtournament");
								Image_NoTouch.SetActive(true);
								break;
							}
						}
						else
						{
							//神器星级超出英雄星级时，不可上阵
							Image_NoTouch.SetActive(m_ArtifactData.ConfArtifacts.star > m_HeroStar);
							// The text is always set, but it is visible only when the line above
							// enabled the overlay, that is, when the artifact's star exceeds
							// m_HeroStar.
							Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_Artifact_Not_Use");
						
							//如果选中了圆环显示选中动画
							SetLightActive(m_ArtifactData.Id == Singleton<EditTeamNewModel>.Instance.OperateDataId);
						}
						break;
					}
				}
            }
        }


		/// <summary>
		/// Returns the wrapper already bound to the object's MonoSkin, or builds and binds a new
		/// one.
		/// </summary>
		public static ArtifactItem2Script GetByComponent(GameObject go)
		{
			MonoSkin monoskin = go.GetComponent<MonoSkin>();
			if (monoskin != null && monoskin.bindData is ArtifactItem2Script)
			{
				return monoskin.bindData as ArtifactItem2Script;
			}
			else
			{
				return new ArtifactItem2Script(monoskin);
			}
		}


		/// <summary>
		/// Example: star 3 shows stars 0 to 2 and hides 3 and 4; values above five show all, and
		/// zero or less show none.
		/// </summary>
		private void SetStars(int star)
		{
			for (int i = 0; i < Rect_Stars.Length; i++)
			{
				Rect_Stars[i].SetActive(i < star);
			}
		}
		public void SetLightActive(bool value)
		{
			Rect_Light.SetActive(value);
		}
		
		/// <summary>
		/// Passes the stored callback and artifact to EventHelper.Do without checking the state.
		/// </summary>
		private void OnHandleClick()
		{
			EventHelper.Instance.Do(m_Callback, m_ArtifactData);
		}

		/// <summary>
		/// 显示神器详细弹窗 参数3点击INFO显示图标
		/// </summary>
		private void OnInfoClick()
		{
			// IsShowLock is true here, unlike in the equipped-slot item, and the team id goes with
			// it to the window.
			WindowManager.ShowWindow(WindowID.WindowID_Window_ArtifactInfo, new Window_ArtifactInfoScript.Param
			{
				ArtifactInfoType = ArtifactInfoType.AIT_EditTeam,
				ArtifactData = m_ArtifactData,
				IsShowLock = true,
				CurteamID = teamId
			});
		}
	}
}
