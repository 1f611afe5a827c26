/*
 * Draws one artifact slot of a team being edited, either filled with an artifact or empty with an
 * add, lock or empty mark. GetEditTeamArtifactItem or GetByComponent create the wrapper, and
 * SetMonoSkin binds the named prefab children. SetData then decides which artifact, if any, the
 * slot holds, sets the highlight and calls UpdateView. UpdateView collects the XP, glow and
 * frame-sign choices in local flags and applies them at the end, so each refresh resets them.
 * Clicks on either the filled or the empty button go to OnHandleClick, which either reports the
 * slot to the callback or opens the info window.
 */
using System;
using Google.Protobuf;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

namespace Hot_Project
{
	public class EditTeamArtifactItem
	{
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		public GameButton GameButton_Bg;
		public Image Image_Bg;
		public Image Image_Frame;
		public Image Image_FrameSign;
		public GameObject Rect_XP;
		public GameButton GameButton_Info;
		public Image Image_Effect;
		public Image Image_Icon;
		public TextMeshProUGUI Text_Level;
		public GameObject[] Rect_Stars;
		public GameObject Image_Star1;
		public GameObject Image_Star2;
		public GameObject Image_Star3;
		public GameObject Image_Star4;
		public GameObject Image_Star5;
		public GameObject Rect_Rank;
		public TextMeshProUGUI Text_Rank;
		public GameObject Rect_Light;
		public GameButton GameButton_NoData;
		public GameObject Rect_Add;
		public GameObject Rect_Lock;
		public GameObject Rect_Empty;
		public GameObject Image_NoTouch;
		public Image Image_BalanceIcon;
		
		/// <summary>
		/// Null means the slot is empty; SetData also forces null while the artifact switch is on
		/// or when the artifact has no configuration.
		/// </summary>
		private ArtifactData m_ArtifactData;
		private ConfArtifacts m_ConfArtifacts;
		private ArtifactState m_ArtifactState;
		
		private Action<ArtifactData> m_Callback;
		/// <summary>
		/// Team type id used for the balance icon and passed to the info window.
		/// </summary>
		private int CurteamID;

		public EditTeamArtifactItem()
		{

		}

		public EditTeamArtifactItem(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}
		/// <summary>
		/// No binding happens when the object has no MonoSkin, so the fields stay null.
		/// </summary>
		public EditTeamArtifactItem(GameObject go)
		{
		    MonoSkin m_MonoSkin = go.GetComponent<MonoSkin>();
            if (m_MonoSkin != null)
            {
                SetMonoSkin(m_MonoSkin);
            }
		}

		public void SetMonoSkin(MonoSkin monoSkin)
		{
			// Lets GetByComponent find this same wrapper again.
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			this.gameObject = monoSkin.gameObject;
			this.transform = monoSkin.transform;
			
			this.GameButton_Bg = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Bg");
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
			this.GameButton_NoData = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_NoData");
			this.Rect_Add = monoSkin.GetGameObject("Rect_Add");
			this.Rect_Lock = monoSkin.GetGameObject("Rect_Lock");
			this.Rect_Empty = monoSkin.GetGameObject("Rect_Empty");
			this.Image_NoTouch = monoSkin.GetGameObject("Image_NoTouch");
			this.Image_BalanceIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_BalanceIcon");
			
			AfterSetMonoSkin();
		}	

		public void AfterSetMonoSkin()
		{
			Rect_Stars = new GameObject[5]{ Image_Star1, Image_Star2, Image_Star3, Image_Star4, Image_Star5};
			// Each handler is removed before it is added, so rebinding the same wrapper does not
			// register it twice; the filled and empty buttons share OnHandleClick.
			GameButton_Bg.onEnableClick.RemoveListener(OnHandleClick);
			GameButton_Bg.onEnableClick.AddListener(OnHandleClick);
			GameButton_NoData.onEnableClick.RemoveListener(OnHandleClick);
			GameButton_NoData.onEnableClick.AddListener(OnHandleClick);
			GameButton_Info.onEnableClick.RemoveListener(OnInfoClick);
			GameButton_Info.onEnableClick.AddListener(OnInfoClick);
		}
		
		public static EditTeamArtifactItem GetEditTeamArtifactItem(GameObject parent)
		{
			// Loads the EditTeamArtifactItem prefab, adds an instance under parent and wraps it.
			GameObject resObj = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Hot/Window_EditTeam/EditTeamArtifactItem"));
			GameObject go = UGUIHelper.AddChild(parent, resObj, true);
			return new EditTeamArtifactItem(go);
		}

		public void SetData(ArtifactData artifactData, ArtifactState artifactState, int position = 0, Action<ArtifactData> callback = null,int CurteamID = 0)
		{
			// While IsArtifactSwitch is on, every slot is treated as empty, and UpdateView then
			// shows only the lock mark.
			if (!Singleton<ArtifactModel>.Instance.IsArtifactSwitch)
				m_ArtifactData = artifactData != null && artifactData.ConfArtifacts != null ? artifactData : null;
			else
				m_ArtifactData = null;
			
			m_ArtifactState = artifactState;
			m_Callback = callback;
			this.CurteamID = CurteamID;
			// Example: in AS_EditArtifact with position 2 and OperatePosition 2 the slot is lit;
			// any other state or position turns the light off.
			SetItemBright(artifactState == ArtifactState.AS_EditArtifact && position == Singleton<EditTeamNewModel>.Instance.OperatePosition);
			UpdateView();
		}


		public static EditTeamArtifactItem GetByComponent(GameObject go)
		{
			MonoSkin monoskin = go.GetComponent<MonoSkin>();
			if (monoskin != null && monoskin.bindData is EditTeamArtifactItem)
			{
				return monoskin.bindData as EditTeamArtifactItem;
			}
			else
			{
				return new EditTeamArtifactItem(monoskin);
			}
		}

		/// <summary>
		/// 刷新更新视图
		/// </summary>
		private void UpdateView()
		{
			// These start false, so every path that does not set them hides the XP mark, glow and
			// frame sign.
			bool xp = false;
			bool effect = false;
			bool frameSign = false;
			// The overlay depends only on the state: it shows for AS_EditOther whether or not the
			// slot holds an artifact.
			Image_NoTouch.SetActive(m_ArtifactState == ArtifactState.AS_EditOther);
			// Exactly one of the two buttons is active, chosen by whether an artifact is held.
			GameButton_Bg.gameObject.SetActive(m_ArtifactData != null);
			GameButton_NoData.gameObject.SetActive(m_ArtifactData == null);
			//五夺检查
			if(Image_BalanceIcon != null)
			{
				if  (CurteamID == (int)FunctionUnLock.ETeamType.ET_Arena || CurteamID == (int)FunctionUnLock.ETeamType.ET_RaidFive3v3Team)
				{
					Image_BalanceIcon.gameObject.SetActive(true);
				}
				else
				{
					Image_BalanceIcon.gameObject.SetActive(false);
				}
			}
			if (!Singleton<ArtifactModel>.Instance.IsArtifactSwitch)
			{
				if (m_ArtifactData != null)
				{
					m_ConfArtifacts = m_ArtifactData.ConfArtifacts;
					if (m_ConfArtifacts != null)
					{
						ConfRelation confRelation = ConfRelation.Get(m_ConfArtifacts.relation);
						if (confRelation != null)
						{
							Image_Bg.sprite = ReplaceAssetManager.LoadSprite(IconType.Sprite_common_biaozhunicon, confRelation.artifactBgImage);
							Image_Frame.sprite = ReplaceAssetManager.LoadSprite(IconType.Sprite_BOSS, confRelation.troopFrameImage);
							
							if (m_ConfArtifacts.star == 5)
							{
								effect = true;
								Image_Effect.color = CommonUtil.GetColorFromHtml(confRelation.artifactGlowColor);
								frameSign = true;
								Image_FrameSign.sprite = ReplaceAssetManager.LoadSprite(IconType.Sprite_common_biaozhunicon, confRelation.artifactFrameImage);
							}
						}
						Image_Icon.sprite = m_ArtifactData.ItemIconSprite;
						SetStars(m_ConfArtifacts.star);
						// exp == 1 shows the XP mark instead of the rank badge, as in the list
						// tile.
						xp = (m_ConfArtifacts.exp == 1);
						Rect_Rank.SetActive(!(m_ConfArtifacts.exp == 1));
					}
					Text_Level.text = m_ArtifactData.Level.ToString();
					Text_Rank.text = m_ArtifactData.Rank.ToString();
				}
				else if (m_ArtifactState == ArtifactState.AS_ShowLock)
				{
					// Without an artifact, the state picks the empty-slot mark (lock, add or
					// empty); any other state shows add or lock depending on whether the artifact
					// feature is open.
					Rect_Add.SetActive(false);
					Rect_Lock.SetActive(true);
					Rect_Empty.SetActive(false);
				}
				else if (m_ArtifactState == ArtifactState.AS_ShowAdd)
				{
					Rect_Add.SetActive(true);
					Rect_Lock.SetActive(false);
					Rect_Empty.SetActive(false);
				}
				else if (m_ArtifactState == ArtifactState.AS_ShowEmpty)
				{
					Rect_Add.SetActive(false);
					Rect_Lock.SetActive(false);
					Rect_Empty.SetActive(true);
				}
				else
				{
					// This fallback sets only the add and lock marks and leaves Rect_Empty as it
					// was.
					bool isOpen = Singleton<ArtifactModel>.Instance.IsOpen;
					Rect_Add.SetActive(isOpen);
					Rect_Lock.SetActive(!isOpen);
				}
			}
			else
			{
				// While the switch is on, the slot always shows the lock mark.
				Rect_Add.SetActive(false);
				Rect_Lock.SetActive(true);
			}
			
			// Flags are applied here, after every branch, so they are set on every refresh.
			Rect_XP.SetActive(xp);
			Image_Effect.gameObject.SetActive(effect);
			Image_FrameSign.gameObject.SetActive(frameSign);
		}
		
		private void SetStars(int star)
		{
			for (int i = 0; i < Rect_Stars.Length; i++)
			{
				Rect_Stars[i].SetActive(i < star);
			}
		}
		
		private void OnHandleClick()
		{
			// Nothing happens while IsArtifactClose is true. In AS_EditArtifact the click reaches
			// the callback only when the feature is open; otherwise an error tip is shown. In the
			// three display states, a held artifact opens its info window and an empty slot does
			// nothing; other states ignore the click.
			if (!Singleton<ArtifactModel>.Instance.IsArtifactClose())
			{
				if (m_ArtifactState == ArtifactState.AS_EditArtifact)
				{
					if (Singleton<ArtifactModel>.Instance.IsOpen)
					{
						EventHelper.Instance.Do(m_Callback, m_ArtifactData);
					}
					else
					{
						TipManager.Instance.ShowErrorTip("Artifact_Unlock_txt");
					}
				}
				else if (m_ArtifactState == ArtifactState.AS_ShowLock || 
						 m_ArtifactState == ArtifactState.AS_ShowAdd || 
						 m_ArtifactState == ArtifactState.AS_ShowEmpty)
				{
					if (m_ArtifactData != null)
					{
						OnInfoClick();
					}
				}
			}
		}
		
		/// <summary>
		/// 显示神器详细弹窗 参数5关闭INFO显示图标
		/// </summary>
		private void OnInfoClick()
		{
			// IsShowLock is false here, unlike in the list tile.
			WindowManager.ShowWindow(WindowID.WindowID_Window_ArtifactInfo, new Window_ArtifactInfoScript.Param
			{
				ArtifactInfoType = ArtifactInfoType.AIT_EditTeam,
				ArtifactData = m_ArtifactData,
				IsShowLock = false,
				CurteamID = CurteamID
			});
		}
		
		/// <summary>
		/// Turns the selection ring on or off; SetData drives it from the operate position.
		/// </summary>
		public void SetItemBright(bool isShow)
		{
			Rect_Light.SetActive(isShow);
		}
		
	}
}
