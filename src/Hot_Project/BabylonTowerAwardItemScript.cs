/*
 * Drives one reward-tier row of a ranking list, wrapped around a MonoSkin. SetMonoSkin caches the
 * named child components, then AfterSetMonoSkin subscribes the help button and language notice and
 * hooks OnDestroy to the skin's destroy event. SetData stores the quest, tier and current rank and
 * rebuilds the view. The view has a title built from the tier's rank range, a highlighted frame
 * plus help button when the current rank lies in that range, and one award icon per reward entry,
 * with the row height grown for each row of seven icons. Loaded frame sprites are recorded in
 * _needUnload so they can be released when the row is disabled or destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotMsg;
using TMPro;

namespace Hot_Project
{
    public class BabylonTowerAwardItemScript
    {
		public RectTransform Transform_Item;
		public GameButton GameButton_Help;
		public Image Image_Bg;
		public TextMeshProUGUI Text_Title;
		public GameObject Rect_AwardItem;
		public GameObject Rect_AwardContent;
		private QuestInfo m_QuestInfo;
		private int m_CurRank;
		/// <summary>
		/// Award icons are keyed by their position in the row, so a later SetData reuses the same
		/// icon objects slot by slot instead of adding new ones.
		/// </summary>
		private Dictionary<int, AwardItemScript1> m_AwardItemScriptDict = new Dictionary<int, AwardItemScript1>();

		private DRankRewardInfo m_BTRewardInfo;
		private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;


        #region Unity回调

        void Start() {
			AddListener ();
		}

		void OnDestroy()
		{
			// Drops the listeners, forgets the cached icons and unloads the recorded sprites.
			// _needUnload is left null, which UpdateView checks for and replaces with a fresh
			// table.
			RemoveListener();
			m_AwardItemScriptDict.Clear();
			ReplaceAssetManager.UnloadAll(this._needUnload);
			this._needUnload = null;
		}

		void OnDisable()
		{
			ReplaceAssetManager.UnloadAll(this._needUnload);
		}

		void AddListener()
		{
			GameButton_Help.onEnableClick.AddListener(OnHelpClick);
			NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
		}

		void RemoveListener()
		{
			GameButton_Help.onEnableClick.RemoveListener(OnHelpClick);
			NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
		}

		void Update()
		{
		}
		#endregion

		/// <summary>
		/// 设置数据
		/// </summary>
		public void SetData(QuestInfo questInfo, DRankRewardInfo btRankRewardInfo, int curRank , Action callback = null)
		{
			this.m_QuestInfo = questInfo;
			this.m_CurRank = curRank;
			this.m_BTRewardInfo = btRankRewardInfo;

			this.UpdateView();
		}

		/// <summary>
		/// 刷新界面
		/// </summary>
		private void UpdateView()
		{
			if (_needUnload == null)
			{
				_needUnload = new RecordUnloadAssetsTable();
			}
			if (m_BTRewardInfo != null)
			{
				string tierText = "";
				Sprite bgSprite = null;
				// The help button starts hidden and is turned back on only for the tier that holds
				// the current rank.
				this.GameButton_Help.gameObject.SetActive(false);
				// A rankBegin of 0 marks an open-ended tier that starts at rankEnd. Otherwise
				// rankEnd is the lower bound and rankBegin the upper, so rankEnd 4 with rankBegin
				// 10 is titled "4-10", and a tier with both set to 3 shows the single rank.
				if (m_BTRewardInfo.rankBegin == 0)
				{
					tierText = string.Format("{0}\n{1} {2}", LanguageManager.Instance.GetLanguageText("event_quest_rank_002"),
						m_BTRewardInfo.rankEnd, LanguageManager.Instance.GetLanguageText("event_quest_ranks_002"));
				}
				else
				{
					if (m_BTRewardInfo.rankBegin == m_BTRewardInfo.rankEnd)
					{
						tierText = string.Format("{0}\n{1}", LanguageManager.Instance.GetLanguageText("event_quest_rank_002"),
							  m_BTRewardInfo.rankEnd);
					}
					else
					{
						tierText = string.Format("{0}\n{1}-{2}", LanguageManager.Instance.GetLanguageText("event_quest_ranks_001"),
							  m_BTRewardInfo.rankEnd, m_BTRewardInfo.rankBegin);
					}

				}

				// This is the same range test as OnHelpClick. With rankEnd 4 and rankBegin 10, a
				// current rank of 7 is highlighted while 11 is not. With rankBegin 0 and rankEnd
				// 50, any rank of 50 or more is highlighted.
				if (m_CurRank >= m_BTRewardInfo.rankEnd && m_BTRewardInfo.rankBegin == 0 ||
				 m_CurRank >= m_BTRewardInfo.rankEnd && m_CurRank <= m_BTRewardInfo.rankBegin)
				{
					this.GameButton_Help.gameObject.SetActive(true);
					bgSprite = ReplaceAssetManager.LoadSprite(IconType.UI_Frame_Monthlycontest, "Ui_Monthly-contest_frame_013");
				}
				else
				{
					bgSprite = ReplaceAssetManager.LoadSprite(IconType.UI_Frame_Monthlycontest, "Ui_Monthly-contest_frame_006");
				}

				Text_Title.text = tierText;

				Image_Bg.sprite = bgSprite;
				// Recording the frame icon type lets OnDisable and OnDestroy release the loaded
				// sprites through ReplaceAssetManager.UnloadAll.
				_needUnload.AddUnloadSprite(IconType.UI_Frame_Monthlycontest);
				DDropInfo dropInfo = m_BTRewardInfo.reward;
				SetAwardItems(dropInfo);

				Show();
			}
		}

		/// <summary>
		/// 设置奖励物品
		/// </summary>
		/// <param name="dropInfo"></param>
		private void SetAwardItems(DDropInfo dropInfo)
		{
			int itemAllNum = 0;
			// Hides the template that new icons are cloned from.
			Rect_AwardItem.SetActive(false);
			SetAwardItems(Rect_AwardContent, dropInfo, 0.6f, out itemAllNum);
			// Icons are laid out seven per row. Nine icons give ceil(9/7) = 2 rows and a height of
			// 224 + 136 = 360. Zero icons give 0 rows, clamped to 1, which keeps the base height
			// of 224.
			int lineNum = (int)Math.Ceiling((double)(itemAllNum / (float)7));
			lineNum = lineNum <= 1 ? 1 : lineNum;

			float iniHeight = 224;//默认去掉头高度值
			if (lineNum > 1)
			{
				iniHeight += (lineNum - 1) * 136;
			}

			Transform_Item.sizeDelta = new Vector2(Transform_Item.sizeDelta.x, iniHeight);
		}

		/// <summary>
		/// 设置奖励物品
		/// </summary>
		/// <param name="content"></param>
		/// <param name="dropInfo"></param>
		/// <param name="scale"></param>
		private void SetAwardItems(GameObject content, DDropInfo dropInfo, float scale, out int itemNum)
		{
			// Every cached icon is hidden first, so slots beyond the new reward count stay hidden
			// when a tier has fewer rewards than the last one shown.
			foreach (var item in m_AwardItemScriptDict.Values)
			{
				item.Hide();
			}

			// Icons are placed in a fixed order: the resource fields with type 1 first, then bonus
			// entries in list order. Bonus entries whose type is not 2, 3, 4, 6 or 101 get no icon
			// and no slot. itemNum doubles as the slot index passed to CreateAwardItem.
			itemNum = 0;
			if (dropInfo != null)
			{
				//宝石
				if (dropInfo.diamond > 0)
				{
					CreateAwardItem(itemNum, content, 1, 1, dropInfo.diamond, scale);
					itemNum += 1;
				}
				//粮食
				if (dropInfo.food > 0)
				{
					CreateAwardItem(itemNum, content, 1, 2, dropInfo.food, scale);
					itemNum += 1;
				}
				//铁矿
				if (dropInfo.iron > 0)
				{
					CreateAwardItem(itemNum, content, 1, 3, dropInfo.iron, scale);
					itemNum += 1;
				}

				//人口
				if (dropInfo.farmer > 0)
				{
					CreateAwardItem(itemNum, content, 1, 4, dropInfo.farmer, scale);
					itemNum += 1;
				}

				//经验
				if (dropInfo.exp > 0)
				{
					CreateAwardItem(itemNum, content, 1, 101, dropInfo.exp, scale);
					itemNum += 1;
				}

				for (int j = 0; j < dropInfo.bonus.Count; j++)
				{
					//item
					if (dropInfo.bonus[j].type == 2)
					{
						CreateAwardItem(itemNum, content, 2, dropInfo.bonus[j].amountType, dropInfo.bonus[j].amount, scale);
						itemNum += 1;
					}

					//equip
					if (dropInfo.bonus[j].type == 3)
					{
						CreateAwardItem(itemNum, content, 3, dropInfo.bonus[j].amountType, dropInfo.bonus[j].amount, scale);
						itemNum += 1;
					}

					//skill
					if (dropInfo.bonus[j].type == 4)
					{
						CreateAwardItem(itemNum, content, 4, dropInfo.bonus[j].amountType, dropInfo.bonus[j].amount, scale);
						itemNum += 1;
					}

					//序列
					if (dropInfo.bonus[j].type == 6)
					{
						CreateAwardItem(itemNum, content, 6, dropInfo.bonus[j].amountType, dropInfo.bonus[j].amount, scale);
						itemNum += 1;
					}

					//hero
					if (dropInfo.bonus[j].type == 101)
					{
						CreateAwardItem(itemNum, content, 101, dropInfo.bonus[j].amountType, dropInfo.bonus[j].amount, scale);
						itemNum += 1;
					}

				}
			}

			content.SetActive(true);
		}

		/// <summary>
		/// 创建奖励物品
		/// </summary>
		/// <param name="index"></param>
		/// <param name="content"></param>
		/// <param name="type"></param>
		/// <param name="itemId"></param>
		/// <param name="itemNum"></param>
		/// <param name="scale"></param>
		private void CreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale)
		{
			// The coroutine runs on AppEngine because this wrapper is not itself a component.
			// Unity runs a coroutine synchronously up to its first yield, so the icon is fetched
			// and filled before this call returns.
			AppEngine.Instance.StartCoroutine(ICreateAwardItem(index, content, type, itemId, itemNum, scale));
		}

		private IEnumerator ICreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale)
		{
			AwardItemScript1 item = null;
			if (m_AwardItemScriptDict.ContainsKey(index))
			{
				item = m_AwardItemScriptDict[index];
			}
			else
			{
				// A missing slot gets a new child under content, built from the Rect_AwardItem
				// template, and is cached under its index for reuse.
				item = UGUIHelper.AddChild(content, Rect_AwardItem).GetComponent<AwardItemScript1>();
				m_AwardItemScriptDict.Add(index, item);
			}
			item.SetItemData(type, itemId, itemNum, scale, 1,false, -1);

			//优化创建列表
			yield return new WaitForEndOfFrame();
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}
		public void Hide()
		{
			gameObject.SetActive(false);
		}

		private void OnHelpClick()
		{
			// Only the tier that holds the current rank shows its tip, the same test UpdateView
			// uses to enable the button. The tip is placed just below and to the left of the
			// button's world position.
			if (m_CurRank >= m_BTRewardInfo.rankEnd && m_BTRewardInfo.rankBegin == 0 ||
			 m_CurRank >= m_BTRewardInfo.rankEnd && m_CurRank <= m_BTRewardInfo.rankBegin)
			{
				LogUtil.LogFormat("#BT# 当前排名奖励提示");
				string titleStr = LanguageManager.Instance.GetLanguageText("event_quest_tier_reward_tips_title_001");
				string textStr = LanguageManager.Instance.GetLanguageText("event_quest_challenge_result_desc_002");
				TipManager.Instance.ShowCommonTip(titleStr, textStr, new Vector2(GameButton_Help.transform.position.x-0.5f, GameButton_Help.transform.position.y -0.8f), 0.5f);
			}
		}

		private void OnSettingLanguageChange()
		{

		}
		#region Hot

		public BabylonTowerAwardItemScript()
        {
            
        }
            
        public BabylonTowerAwardItemScript(GameObject go)
        {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if(ms != null)
            {
                SetMonoSkin(ms);
            }
        }
            
        public BabylonTowerAwardItemScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Setting bindData lets GetByComponent return this same instance for the GameObject
            // later.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.Transform_Item = monoSkin.GetComponentInMonoSkin<RectTransform>("Transform_Item");
            this.GameButton_Help = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Help");
            this.Image_Bg = monoSkin.GetComponentInMonoSkin<Image>("Image_Bg");
            this.Text_Title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
            this.Rect_AwardItem = monoSkin.GetGameObject("Rect_AwardItem");
            this.Rect_AwardContent = monoSkin.GetGameObject("Rect_AwardContent");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            // Start subscribes the listeners here, and hooking the skin's destroy event makes
            // OnDestroy remove them when the skin goes away.
            Start();
			monoSkin.OnDestoryEvent += OnDestroy;
        }

		public static implicit operator bool(BabylonTowerAwardItemScript value)
        {
            // True only when the wrapper exists and its MonoSkin has not been destroyed by Unity.
            return value != null && value.monoSkin;
        }
        public static BabylonTowerAwardItemScript GetByComponent(GameObject go)
        {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null && ms.bindData is BabylonTowerAwardItemScript)
            {
                return ms.bindData as BabylonTowerAwardItemScript;
            }
            else
            {
                return new BabylonTowerAwardItemScript(ms);
            }
        }
		#endregion
    }
}
