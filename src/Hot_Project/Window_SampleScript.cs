/*
 * Shows the global player ranking from SampleModel in a SuperScrollView recycling list, with a row
 * type that fills one list item. OnInit finds the widgets and starts the list with zero items.
 * OnOpen then sets the count to the size of globalRankList and refreshes, and the list calls
 * OnGetItemByIndex for each visible index. That callback takes an item from the "ItemPrefab1"
 * pool, wraps it in a fresh SampleRankItem that finds its children by path, and fills it from the
 * model entry. OnLaterOpen stretches the list to the height of a reference object unless the
 * layout enlarges width.
 */
using HotMsg;
using System.Collections.Generic;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	/// <summary>
	/// Wraps one ranking row's GameObject. The constructor finds each widget by its path under the
	/// row, so the prefab hierarchy has to match these paths.
	/// </summary>
	class SampleRankItem
	{
		private GameObject mGameObject;

		public TextMeshProUGUI mRankText;

		public TextMeshProUGUI mPlayerNameText;

		public TextMeshProUGUI mAllianceNameText;

		public TextMeshProUGUI mMedalText;

		public TextMeshProUGUI mLvText;

		public Image mItemBg;

		public Image mRankBg;

		public Image mMedalLvImg;

		public Image mPlayerIcon;

		public Image mPlayerBg;

		public Image mPlayerPin;

		private long id;

		public SampleRankItem(GameObject gameObject)
		{
			mGameObject = gameObject;
			mRankText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Image/Image/rank");
			mPlayerNameText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Image/name");
			mAllianceNameText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Image/alliance");
			mMedalText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Image/Image1/medal_panel/cup_num");
			mLvText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Image/icon_bg/level_bg/level");
			mItemBg = GameObjectUtil.FindChildComponent<Image>(mGameObject, "Image");
			mRankBg = GameObjectUtil.FindChildComponent<Image>(mGameObject, "Image/Image");
			mMedalLvImg = GameObjectUtil.FindChildComponent<Image>(mGameObject, "Image/icon_bg/level_bg/medalLv");
			mPlayerIcon = GameObjectUtil.FindChildComponent<Image>(mGameObject, "Image/icon_bg/icon");
			mPlayerBg = GameObjectUtil.FindChildComponent<Image>(mGameObject, "Image/icon_bg/bg");
			mPlayerPin = GameObjectUtil.FindChildComponent<Image>(mGameObject, "Image/icon_bg/icon/pin");
		}

		/// <summary>
		/// Every call overwrites the material, colors, font sizes, name position and click handler.
		/// Because of this, a recycled row carries nothing over from the player it showed before.
		/// </summary>
		public void SetItemData(DHumanRankingInfo itemData, int index)
		{
			id = itemData.id;
			CommonUtil.SetPlayerBg(mPlayerBg, itemData.avatarInfo);
			CommonUtil.SetPlayerPin(mPlayerPin, itemData.avatarInfo);
			Sprite playerIcon = CommonUtil.GetPlayerIcon(itemData.icon);
			mPlayerIcon.sprite = playerIcon;
			// Ranks 1 to 3 each get their own font material, and all other ranks share one; the
			// loaded material is used directly rather than copied.
			if (itemData.ranking == 1)
			{
				mRankText.fontSharedMaterial = TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank1");
			}
			else if (itemData.ranking == 2)
			{
				mRankText.fontSharedMaterial = TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank2");
			}
			else if (itemData.ranking == 3)
			{
				mRankText.fontSharedMaterial = TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank3");
			}
			else
			{
				mRankText.fontSharedMaterial = TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_HeroListInfoLevel2");
			}
			// The local player's own row gets yellow name and medal text and a green alliance
			// name. Every other row is reset to white and blue, which matters because rows are
			// reused.
			if (itemData.id == PlayerModel.Instance.ID)
			{
				mPlayerNameText.color = UIColor.yellow1;
				mAllianceNameText.color = UIColor.green1;
				mMedalText.color = UIColor.yellow1;
			}
			else
			{
				mPlayerNameText.color = UIColor.white1;
				mAllianceNameText.color = UIColor.blue1;
				mMedalText.color = UIColor.white1;
			}
			mLvText.text = itemData.level.ToString();
			// Sets the name font by length: up to 14 characters gives 50, 15 to 20 gives 40, and
			// 21 or more gives 30.
			if (itemData.name.Length > 20)
			{
				mPlayerNameText.fontSize = 30f;
			}
			else if (itemData.name.Length > 14)
			{
				mPlayerNameText.fontSize = 40f;
			}
			else
			{
				mPlayerNameText.fontSize = 50f;
			}
			mPlayerNameText.text = itemData.name;
			mRankText.text = itemData.ranking.ToString();
			if (itemData.ranking >= 100)
			{
				mRankText.fontSize = 60f;
			}
			else
			{
				mRankText.fontSize = 80f;
			}
			mAllianceNameText.text = itemData.leagueName;
			// With no alliance, the player name sits at y 0. With an alliance, it moves up to y
			// 16, and the alliance font shrinks with length: up to 14 characters gives 40, 15 to
			// 20 gives 35, and longer gives 30.
			if (string.IsNullOrEmpty(itemData.leagueName))
			{
				mPlayerNameText.rectTransform.anchoredPosition = new Vector3(mPlayerNameText.rectTransform.anchoredPosition.x, 0f);
			}
			else
			{
				mPlayerNameText.rectTransform.anchoredPosition = new Vector3(mPlayerNameText.rectTransform.anchoredPosition.x, 16f);
				if (itemData.leagueName.Length > 20)
				{
					mAllianceNameText.fontSize = 30f;
				}
				else if (itemData.leagueName.Length > 14)
				{
					mAllianceNameText.fontSize = 35f;
				}
				else
				{
					mAllianceNameText.fontSize = 40f;
				}
			}
			mMedalText.text = itemData.score.ToString();
			CommonUtil.SetPlayerMedalImg(mMedalLvImg, CommonUtil.CalculateMedalLv(itemData.score));
			// The click target is the GameButton on the row background. Old listeners are removed
			// first so a reused row opens only its current player's info, and the lambda captures
			// this call's itemData.
			GameButton component = mItemBg.transform.GetComponent<GameButton>();
			component.onEnableClick.RemoveAllListeners();
			component.onEnableClick.AddListener(delegate
			{
				WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param
				{
					targetId = itemData.id,
					isRobot = false
				});
			});
		}
	}

	/// <summary>
	/// The close button and the list callback are wired in OnInit, while the row count is read from
	/// SampleModel each time OnOpen runs.
	/// </summary>
	internal class Window_SampleScript : UIWindow
	{
		private GameButton mCloseBtn;

		private List<DHumanRankingInfo> curRankList = new List<DHumanRankingInfo>();

		private LoopListView2 mMedalListView;

		private Toggle mMedalRankToggle;

		private Toggle mAllianceToggle;

		private GameObject mRankReferenceObj;

		private Image mBgImg;

		private Image mBgImg2;

		protected override void OnInit()
		{
			HotLogUtil.Log("hot Window_SampleScript oninit");
			InitUIWidget();
			InitUIWidgetEvent();
			// Starts empty. OnOpen sets the real count, and OnGetItemByIndex supplies each row.
			mMedalListView.InitListView(0, OnGetItemByIndex, CommonUtil.GetSuperListViewInitParam(300));
		}

		protected override void OnOpen()
		{
			HotLogUtil.Log("hot Window_SampleScript OnOpen");
			// Takes the count from the model's current list and refreshes the shown rows, so data
			// that changed before this open is displayed.
			mMedalListView.SetListItemCount(HotSingleton<SampleModel>.Instance.globalRankList.Count);
			mMedalListView.RefreshAllShownItem();
		}

		protected override void OnLaterOpen()
		{
			// Adds the drift-screen helper only if ViewRoot lacks one, reusing it on later opens,
			// then lets it update the layout.
			if (SDKManager.Instance.IsDriftScreen)
			{
				DriftScreenBottomHelper driftScreenBottomHelper = base.ViewRoot.GetComponent<DriftScreenBottomHelper>();
				if (driftScreenBottomHelper == null)
				{
					driftScreenBottomHelper = base.ViewRoot.AddComponent<DriftScreenBottomHelper>();
				}
				driftScreenBottomHelper.UpdateDrift();
			}
			CalculateListHeight();
		}

		protected override void OnData()
		{
		}

		private void InitUIWidget()
		{
			mCloseBtn = FindChildComponent<GameButton>("GameButton_Close");
			mMedalListView = FindChildComponent<LoopListView2>("ScrollView_Rank");
			mMedalRankToggle = FindChildComponent<Toggle>("Toggle_Group_Top/Toggle_Rank");
			mAllianceToggle = FindChildComponent<Toggle>("Toggle_Group_Top/Toggle_Alliance");
			mBgImg = FindChildComponent<Image>("top_Bg_Image");
			mBgImg2 = FindChildComponent<Image>("top_Bg_Image2");
			mRankReferenceObj = FindChild("rank_Reference");
		}

		private void InitUIWidgetEvent()
		{
			mCloseBtn.onEnableClick.AddListener(OnCloseUI);
		}

		public void ToggleChange(bool isOn)
		{
			HotLogUtil.Log("Toggle isOn");
		}

		private void CalculateListHeight()
		{
			// When the aspect ratio does not enlarge width, the list keeps its width but takes its
			// height from the rect of the rank_Reference object.
			if (!Singleton<LayerManager>.Instance.UIAspectRatioInfo.IsEnlargeWidth)
			{
				RectTransform referenceRect = mRankReferenceObj.GetComponent<RectTransform>();
				RectTransform listRect = mMedalListView.GetComponent<RectTransform>();
				listRect.sizeDelta = new Vector2(listRect.sizeDelta.x, referenceRect.rect.height);
			}
		}

		private void OnTopToggleValueChanged(Toggle obj, bool isOn)
		{
			// Swaps the toggle's two child labels, so "Label1" shows when it is on and "Label"
			// when it is off. Only a toggle turning on plays the sound and logs.
			FindChild("Label", obj.gameObject).SetActive(!isOn);
			FindChild("Label1", obj.gameObject).SetActive(isOn);
			if (isOn)
			{
				SoundManager.Instance.PlaySound(2002);
				// The Object casts make these comparisons use Unity's equality operator.
				if ((Object)obj == (Object)mMedalRankToggle)
				{
					HotLogUtil.Log("hot Window_SampleScript MedalRankToggle Click");
				}
				else if ((Object)obj == (Object)mAllianceToggle)
				{
					HotLogUtil.Log("hot Window_SampleScript AllianceToggle Click");
				}
			}
		}

		private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
		{
			// An out-of-range index or a null entry returns null instead of building a row.
			if (index < 0 || index >= HotSingleton<SampleModel>.Instance.globalRankList.Count)
			{
				return null;
			}
			DHumanRankingInfo data = HotSingleton<SampleModel>.Instance.globalRankList[index];
			if (data == null)
			{
				return null;
			}
			// Each call takes an item from the named prefab pool and builds a new SampleRankItem
			// over it, so the child lookups repeat every time a row is fetched.
			LoopListViewItem2 item = listView.NewListViewItem("ItemPrefab1");
			SampleRankItem sampleRankItem = new SampleRankItem(item.gameObject);
			sampleRankItem.SetItemData(data, index);
			if (!item.IsInitHandlerCalled)
			{
				item.IsInitHandlerCalled = true;
			}
			return item;
		}

		private void OnCloseUI()
		{
			WindowManager.HideWindow(HotWindowType.Window_Sample);
		}

		protected override void OnClose()
		{
			HotLogUtil.Log("hot Window_SampleScript OnClose");
		}

		public void OnUpdate()
		{
		}

		public override void OnBack()
		{
			HotLogUtil.Log("hot Window_SampleScript OnBack");
		}
	}
}
