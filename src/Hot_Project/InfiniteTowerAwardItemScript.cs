/*
 * Shows one infinite-tower reward row: the floor number, a claim button whose state depends on
 * progress, and a strip of reward icons. SetMonoSkin looks up the named children and binds the
 * instance to the skin. AfterSetMonoSkin then runs Start to hook the claim button and subscribes
 * OnDestory to the skin's destroy event, since this plain class gets no Unity callbacks of its
 * own. SetData stores the index and reward info and redraws the row. A claim click sends the
 * stored index to the tower model unless a server switch closes rewards. Reward icons are cached
 * per slot index and reused across redraws.
 */
using System.Collections.Generic;
using System.Collections;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
namespace Hot_Project
{
	public class InfiniteTowerAwardItemScript
	{
		/// <summary>
		/// Slot index passed to RequestObtainStageReward when the claim button is pressed.
		/// </summary>
		private int m_Index = 0;
		private InfiniteTowerRewardInfo m_RewardInfo = null;
		/// <summary>
		/// Maps reward slot index to its icon script. Entries are created once per index and
		/// reused; nothing here removes them.
		/// </summary>
		private Dictionary<int, AwardItemScript1> m_AwardItemScriptDict = new Dictionary<int, AwardItemScript1>();
		private void Start()
        {
			AddListener();
        }
        private void OnDestory()
        {
			RemoveListener();
		}

		private void AddListener()
        {
			GameButton_Claim.onEnableClick.AddListener(this.OnClaimBtnClick);
		}

		private void RemoveListener()
		{
			// RemoveAllListeners clears every handler on the button's click event, not only
			// OnClaimBtnClick.
			GameButton_Claim.onEnableClick.RemoveAllListeners();
		}
		
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		public RectTransform Transform_Item;
		public Image Image_Bg;
		public TextMeshProUGUI Text_Title;
		public GameObject Rect_AwardItem;
		public GameObject Rect_AwardContent;
		public GameButton GameButton_Claim;
		public TextMeshProUGUI Text_Mask;
		
		public InfiniteTowerAwardItemScript()
		{}
		
		public InfiniteTowerAwardItemScript(GameObject go)
		{
			var skin=go.GetComponent<MonoSkin>();
			if(skin!=null)
			{
				SetMonoSkin(skin);
			}
		}
		
		public InfiniteTowerAwardItemScript(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}
		
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData=this;
			this.monoSkin=monoSkin;
			this.gameObject=monoSkin.gameObject;
			transform=monoSkin.transform;
			Transform_Item=monoSkin.GetComponentInMonoSkin<RectTransform>("Transform_Item");
			Image_Bg=monoSkin.GetComponentInMonoSkin<Image>("Image_Bg");
			Text_Title=monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
			Rect_AwardItem=monoSkin.GetGameObject("Rect_AwardItem");
			Rect_AwardContent=monoSkin.GetGameObject("Rect_AwardContent");
			GameButton_Claim=monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Claim");
			Text_Mask=monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Mask");
			
			AfterSetMonoSkin();
		}
		
		//用于额外添加初始化
		public void AfterSetMonoSkin()
		{
			Start();
			monoSkin.OnDestoryEvent += OnDestory;
		}
		
		public void SetData(int index, InfiniteTowerRewardInfo rewardInfo)
        {
			m_Index = index;
			m_RewardInfo = rewardInfo;
			UpdateView();
		}

		private void UpdateView()
        {
			// Until SetData supplies reward info, nothing is drawn and Show is not called.
			if(m_RewardInfo == null)
            {
				return;
            }
			int needFloor = m_RewardInfo.floor;
            // The button appears once the player's current floor reaches the reward floor. For
            // example, reward floor 10 with curFloor 12 and canClaim false shows a disabled button
            // with the claimed text, while curFloor 9 hides the button.
            if (HotSingleton<InfiniteTowerModel>.Instance.curFloor >= needFloor)
            {
				GameButton_Claim.gameObject.SetActive(true);
				if(m_RewardInfo.canClaim)
                {
					GameButton_Claim.enabled = true;
					Text_Mask.text = LanguageManager.Instance.GetLanguageText("infinite_tower_UI_018");
				}
				else
                {
					GameButton_Claim.enabled = false;
					Text_Mask.text = LanguageManager.Instance.GetLanguageText("rewards_Claimed");
				}
            }
            else
            {
				GameButton_Claim.gameObject.SetActive(false);
            }
			Text_Title.text = m_RewardInfo.floor.ToString();
			msg.DDropInfo rewardDrop = m_RewardInfo.reward;
			SetAwardItems(rewardDrop);

			Show();
		}
		private void SetAwardItems(msg.DDropInfo dropInfo)
		{
			// The template slot is hidden so only its clones under Rect_AwardContent appear; it
			// remains the source that AddChild copies.
			Rect_AwardItem.SetActive(false);
			int itemNum;
			SetAwardItems(Rect_AwardContent, dropInfo, 0.5f, out itemNum);
		}
		/// <summary>
		/// Every cached slot is hidden first. Then diamond, food, iron, farmer and exp, in that
		/// order, followed by bonus entries of types 2, 3, 4, 6 and 101, each take the next slot
		/// index when positive or matching. Example: diamond 50, exp 10 and one bonus of type 3
		/// fill slots 0, 1 and 2, while a bonus of type 5 is skipped and takes no slot. A null
		/// dropInfo leaves all slots hidden and itemNum at 0.
		/// </summary>
		private void SetAwardItems(GameObject content, msg.DDropInfo dropInfo, float scale, out int itemNum)
		{
			foreach (AwardItemScript1 value in m_AwardItemScriptDict.Values)
			{
				value.Hide();
			}
			itemNum = 0;
			if (dropInfo != null)
			{
				if (dropInfo.diamond > 0)
				{
					CreateAwardItem(itemNum, content, 1, 1, dropInfo.diamond, scale);
					itemNum++;
				}
				if (dropInfo.food > 0)
				{
					CreateAwardItem(itemNum, content, 1, 2, dropInfo.food, scale);
					itemNum++;
				}
				if (dropInfo.iron > 0)
				{
					CreateAwardItem(itemNum, content, 1, 3, dropInfo.iron, scale);
					itemNum++;
				}
				if (dropInfo.farmer > 0)
				{
					CreateAwardItem(itemNum, content, 1, 4, dropInfo.farmer, scale);
					itemNum++;
				}
				if (dropInfo.exp > 0)
				{
					CreateAwardItem(itemNum, content, 1, 101, dropInfo.exp, scale);
					itemNum++;
				}

				for (int i = 0; i < dropInfo.bonus.Count; i++)
				{
					if (dropInfo.bonus[i].type == 2)
					{
						CreateAwardItem(itemNum, content, 2, dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, scale);
						itemNum++;
					}
					if (dropInfo.bonus[i].type == 3)
					{
						CreateAwardItem(itemNum, content, 3, dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, scale);
						itemNum++;
					}
					if (dropInfo.bonus[i].type == 4)
					{
						CreateAwardItem(itemNum, content, 4, dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, scale);
						itemNum++;
					}
					if (dropInfo.bonus[i].type == 6)
					{
						CreateAwardItem(itemNum, content, 6, dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, scale);
						itemNum++;
					}
					if (dropInfo.bonus[i].type == 101)
					{
						CreateAwardItem(itemNum, content, 101, dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, scale);
						itemNum++;
					}
				}
			}
			content.SetActive(true);
		}

		private void CreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale)
		{
			AppEngine.Instance.StartCoroutine(ICreateAwardItem(index, content, type, itemId, itemNum, scale));
		}

		/// <summary>
		/// StartCoroutine runs this body up to the yield at once, so the slot exists and holds its
		/// data before CreateAwardItem returns. An index not yet cached clones the template under
		/// content.
		/// </summary>
		private IEnumerator ICreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale)
		{
			AwardItemScript1 awardItemScript = null;
			if (m_AwardItemScriptDict.ContainsKey(index))
			{
				awardItemScript = m_AwardItemScriptDict[index];
			}
			else
			{
				GameObject obj = UGUIHelper.AddChild(content, Rect_AwardItem, true);
				awardItemScript = obj.GetComponent<AwardItemScript1>();
				m_AwardItemScriptDict.Add(index, awardItemScript);
			}
			awardItemScript.SetItemData(type, itemId, itemNum, scale, 1, false);

			yield return new WaitForEndOfFrame();
		}

		public void Show()
		{
			this.gameObject.SetActive(true);
		}

        private void OnClaimBtnClick()
        {
			// Any switch value other than "0" blocks the request and shows a notice tip offset
			// from the button's position.
			if(Singleton<ApplicationModel>.Instance.GetSwitch("infinite_tower_reward_close") != "0")
            {
				TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("infinite_tower_title_txt"), LanguageManager.Instance.GetLanguageText("notice_system_update"), new Vector2(GameButton_Claim.transform.position.x + 0.2f, GameButton_Claim.transform.position.y - 0.2f));
				return;
			}
			HotSingleton<InfiniteTowerModel>.Instance.RequestObtainStageReward(m_Index);
		}
		
		/// <summary>
		/// Uses Unity's object truthiness on monoSkin, so a destroyed skin makes the wrapper false.
		/// </summary>
		public static implicit operator bool(InfiniteTowerAwardItemScript value)
		{
			return value!=null && value.monoSkin;
		}
		
		public static InfiniteTowerAwardItemScript GetByComponent(GameObject go)
		{
			var skin=go.GetComponent<MonoSkin>();
			if(skin!=null)
			{
				if(skin.bindData is InfiniteTowerAwardItemScript)
				{
					return skin.bindData as InfiniteTowerAwardItemScript;
				}
			}
			return new InfiniteTowerAwardItemScript(skin);
		}
	}
}
