/*
 * Shows a popup with a hero's assist attack, defence and hp plus a scrolling list of assist skill
 * ids, in one of three layouts chosen by the Param passed as window data. OnInit binds the UI
 * once, builds one AssistHead per child of the head row, and makes both the next button and the
 * mask hide the window. OnOpen either shows the team's head row, where clicking a head loads that
 * slot's assist data, or shows a single head for a position from the local model or from another
 * player's team. UpdateAssistInfo stores the skill ids in m_SkillIds, which the list view's item
 * callback reads by index, so the list count and that field must stay in step. Entries added to
 * m_needUnload while open are released in OnDispose.
 */
using SuperScrollView;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_InfiniteTowerAssistInfoScript : UIWindow
    {
        GameObject Rect_Head;
        GameObject Rect_SingleHead;
        Image Image_SingleHead;
        GameButton GameButton_Next;
        GameButton GameButton_Mask;
 
        TextMeshProUGUI Text_Index;
        TextMeshProUGUI Text_Pos;
        TextMeshProUGUI Text_Attack;
        TextMeshProUGUI Text_Defence;
        TextMeshProUGUI Text_Hp;

        LoopListView2 LoopListView_Skill;

        /// <summary>
        /// Backs the skill list; it is reassigned to the assist data's own list object rather than
        /// copied.
        /// </summary>
        List<int> m_SkillIds = new List<int>();

        /// <summary>
        /// One entry per child of Rect_Head in child order; index i stands for team slot i + 1.
        /// </summary>
        List<AssistHead> assistHeads = new List<AssistHead>();
        
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();

            Rect_Head = FindChild("Image_Background/Rect_Head");
            // Slots are 1-based (i + 1) to match the positions passed to GetHeroData and
            // GetHeroAssistData.
            for (int i = 0; i < Rect_Head.transform.childCount; i++)
            {
                AssistHead assistHead = new AssistHead();
                Transform headTf = Rect_Head.transform.GetChild(i);
                if (headTf == null)
                {
                    continue;
                }

                MonoSkin monoSkin = headTf.GetComponent<MonoSkin>();

                assistHead.Init(i + 1,monoSkin , OnAssistHeadBtnClick);
                assistHeads.Add(assistHead);
            }
            
            Rect_SingleHead = FindChild("Image_Background/Rect_SingleHead");
            Image_SingleHead = FindChildComponent<Image>("Image_Background/Rect_SingleHead/Image_Head");

            GameButton_Next = FindChildComponent<GameButton>("Image_Background/GameButton_Next");
            GameButton_Mask = FindChildComponent<GameButton>("Image_Mask");

            Text_Index = FindChildComponent<TextMeshProUGUI>("Image_Background/Rect_SingleHead/Text_Index");
            Text_Pos = FindChildComponent<TextMeshProUGUI>("Image_Background/Rect_SingleHead/Text_Pos");
            Text_Attack = FindChildComponent<TextMeshProUGUI>("Image_Background/Rect_Attribute/Image_Attack/Text_Attack");
            Text_Defence = FindChildComponent<TextMeshProUGUI>("Image_Background/Rect_Attribute/Image_Defence/Text_Defence");
            Text_Hp = FindChildComponent<TextMeshProUGUI>("Image_Background/Rect_Attribute/Image_Hp/Text_Hp");

            
            LoopListView_Skill = FindChildComponent<LoopListView2>("Image_Background/Rect_Impact/ScrollView");
            // The list starts with zero items; UpdateAssistInfo sets the real count later.
            if (!LoopListView_Skill.isListViewInited)
            {
                LoopListView_Skill.InitListView(0, OnAssistSkillItemByIndex);
            }
            
            // The next button and the mask share one handler, so either closes the window.
            GameButton_Next.onEnableClick.AddListener(OnNextBtnClick);
            GameButton_Mask.onEnableClick.AddListener(OnNextBtnClick);
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // If Data is not a Param, the window keeps whatever it showed last time.
            Param param = Data as Param;
            if (param == null)
            {
                return;
            }

            int position = param.position;
            InfiniteTowerAssistInfoType type = param.type;
            switch (type)
            {
                case InfiniteTowerAssistInfoType.AllHeroes:
                    Rect_Head.SetActive(true);
                    Rect_SingleHead.SetActive(false);

                    // A floor id of -1 returns early with the head row visible but its heads left
                    // as they were.
                    int currentFloor = HotSingleton<InfiniteTowerModel>.Instance.GetCurrentFloorId();
                    if (currentFloor == -1)
                    {
                        return;
                    }

                    TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(currentFloor);
                    // Makes the first occupied slot auto-selected, e.g. slot 1 empty and slot 2
                    // filled calls OnAssistHeadBtnClick(2), loading slot 2's data and highlighting
                    // head index 1.
                    bool isFirst = false;
                    for (int i = 0; i < assistHeads.Count; i++)
                    {
                        AssistHead assistHead = assistHeads[i];
                        if (assistHead  == null)
                        {
                            continue;
                        }

                        HeroData heroData = teamData.GetHeroData(i + 1);
                        if (heroData  == null)
                        {
                            // Empty team slots hide their head instead of showing stale data.
                            assistHead.gameObject.SetActive(false);
                            continue;
                        }

                        if (!isFirst)
                        {
                            isFirst = true;
                            OnAssistHeadBtnClick(i + 1);
                        }
                        
                        assistHead.gameObject.SetActive(true);
                        HotSingleton<InfiniteTowerModel>.Instance.SetAssistHeroIcon(assistHead.headIcon, heroData);
                        // Adds to m_needUnload once for every head shown, and the entries are
                        // released together on dispose.
                        ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.ItemIcon);
                    }
                    break;
                case InfiniteTowerAssistInfoType.SingleHero:
                    Rect_Head.SetActive(false);
                    Rect_SingleHead.SetActive(true);
                    
                    // Index label key is position + 3 with a "00" prefix, e.g. position 1 gives
                    // "infinite_tower_UI_004".
                    Text_Index.text = LanguageManager.Instance.GetLanguageText(string.Format("infinite_tower_UI_00{0}", position + 3));
                    // Position label key is position + 8 padded to three digits: position 1 gives
                    // "..._009", position 2 gives "..._010".
                    Text_Pos.text = LanguageManager.Instance.GetLanguageText(position + 8 >= 10
                        ? string.Format("infinite_tower_UI_0{0}", position + 8)
                        : string.Format("infinite_tower_UI_00{0}", position + 8));
                    
                    
               
                    HeroAssistData heroAssistData = HotSingleton<InfiniteTowerModel>.Instance.GetHeroAssistData(position);
                    UpdateAssistInfo(heroAssistData);
                    break;
                case InfiniteTowerAssistInfoType.OtherPlayerHero:
                    Rect_Head.SetActive(false);
                    Rect_SingleHead.SetActive(true);
                    Text_Index.text = LanguageManager.Instance.GetLanguageText(string.Format("infinite_tower_UI_00{0}", position + 3));
                    Text_Pos.text = LanguageManager.Instance.GetLanguageText(position + 8 >= 10
                        ? string.Format("infinite_tower_UI_0{0}", position + 8)
                        : string.Format("infinite_tower_UI_00{0}", position + 8));
                    // position is 1-based here and must be at least 1 and within teamHeros, or the
                    // indexer throws.
                    HeroData otherHeroData = Singleton<OtherPlayerInfoModel>.Instance.teamHeros[position - 1];
                    // Unlike the SingleHero case, UpdateAssistInfo never receives null here; an
                    // empty slot passes an object whose fields keep their initial values.
                    HeroAssistData heroAssistData1 = new HeroAssistData();
                    if (otherHeroData != null)
                    {
                        heroAssistData1.atk = otherHeroData.AssistAtk;
                        heroAssistData1.def = otherHeroData.AssistDef;
                        heroAssistData1.hp = otherHeroData.AssistHp;
                        // The skill list is shared by reference with the other player's hero data.
                        heroAssistData1.skillIds = otherHeroData.AssistSkillList;
                    }
                    UpdateAssistInfo(heroAssistData1);

                    break;
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            
            ReplaceAssetManager.UnloadAll(m_needUnload);
            m_needUnload = null;
        }

        /// <summary>
        /// Writes stats wrapped in parentheses (atk 120 shows "(120)"); null data shows "(0)" for
        /// all three and an empty skill list.
        /// </summary>
        void UpdateAssistInfo(HeroAssistData heroAssistData)
        {
            if (heroAssistData == null)
            {
                Text_Attack.text = "(0)";
                Text_Defence.text = "(0)";
                Text_Hp.text = "(0)";
                // Giving m_SkillIds a new empty list keeps the item callback, which reads it,
                // consistent with the zero count.
                m_SkillIds = new List<int>();
                LoopListView_Skill.SetListItemCount(m_SkillIds.Count, true);  
                return;
            }
            
            Text_Attack.text = string.Format("({0})", heroAssistData.atk);
            Text_Defence.text = string.Format("({0})", heroAssistData.def);
            Text_Hp.text = string.Format("({0})", heroAssistData.hp);
            
            // m_SkillIds must be set before SetListItemCount, because the item callback indexes
            // it.
            m_SkillIds = heroAssistData.skillIds;
            LoopListView_Skill.SetListItemCount(m_SkillIds.Count, true);  
            // Rewrites items that are already visible, bounded by both the skill count and
            // ShownItemCount, so reused items show the new ids; the list is then scrolled back to
            // item 0.
            for (int i = 0; i < m_SkillIds.Count && i < LoopListView_Skill.ShownItemCount; i++)
            {
                LoopListViewItem2 item = LoopListView_Skill.GetShownItemByIndex(i);
                if (item == null)
                {
                    continue;
                }
                InfiniteTowerAssistSkillItemScript script =
                    InfiniteTowerAssistSkillItemScript.GetByComponent(item.gameObject);
                script.SetItemData(i, m_SkillIds[i]);
            }
            LoopListView_Skill.MovePanelToItemIndex(0,0);
        }

        /// <summary>
        /// Turns on the highlight only for the head at index position - 1, e.g. position 3
        /// highlights index 2 and clears the rest.
        /// </summary>
        void UpdateAssistSelect(int position)
        {
            if (assistHeads == null || assistHeads.Count == 0)
            {
                return;
            }
            
            for (int i = 0; i < assistHeads.Count; i++)
            {
                AssistHead assistHead = assistHeads[i];
                if (assistHead  == null)
                {
                    continue;
                }
                assistHead.SetSelectActice(position - 1 == i);
            }
        }
        #region Click

        /// <summary>
        /// Item callback for the skill list; it returns null for any index outside m_SkillIds and
        /// otherwise creates an "AssistSkillItem" item filled with that skill id.
        /// </summary>
        private LoopListViewItem2 OnAssistSkillItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= m_SkillIds.Count)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("AssistSkillItem");
            InfiniteTowerAssistSkillItemScript script =
                InfiniteTowerAssistSkillItemScript.GetByComponent(item.gameObject);
            script.SetItemData(index, m_SkillIds[index]);
            script.gameObject.SetActive(true);
		
            return item;
        }
        
        /// <summary>
        /// Hides the window through WindowManager rather than disposing it, so OnOpen runs again
        /// with new data on the next show.
        /// </summary>
        void OnNextBtnClick()
        {
            WindowManager.HideWindow(HotWindowType.Window_InfiniteTowerAssistInfo);
        }

        /// <summary>
        /// Head clicks load the local model's assist data for that slot, then move the highlight to
        /// it.
        /// </summary>
        void OnAssistHeadBtnClick(int position)
        {
            HeroAssistData heroAssistData = HotSingleton<InfiniteTowerModel>.Instance.GetHeroAssistData(position);
            UpdateAssistInfo(heroAssistData);
            UpdateAssistSelect(position);
        }

        #endregion
        
        /// <summary>
        /// Window data read by OnOpen; position is the 1-based slot and type picks the layout.
        /// </summary>
        public class Param
        {
            public int position;
            public HeroAssistData heroAssistData;
            public InfiniteTowerAssistInfoType type;
        }

        /// <summary>
        /// Holds the widgets of one head in the team row and reports its slot when clicked.
        /// </summary>
        class AssistHead
        {
            public Image headIcon = null;
            public GameObject gameObject = null;
            GameButton headBtn = null;
            TextMeshProUGUI indexText = null;
            GameObject image_Select = null;

            int position;
            public void Init(int position , MonoSkin monoSkin, Action<int> onHeadBtnClick)
            {
                // A null skin leaves every field null and adds no listener, though OnInit still
                // adds the head to assistHeads.
                if (monoSkin == null)
                {
                    return;
                }

                this.position = position;
                this.gameObject = monoSkin.gameObject;
                headIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_Head");
                headBtn = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Head");
                indexText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Index");
                image_Select = monoSkin.GetGameObject("Image_Select");
                // Each head starts unselected until UpdateAssistSelect runs.
                image_Select.gameObject.SetActive(false);
                // The lambda reads this.position at click time, passing the 1-based slot given to
                // Init.
                headBtn.onEnableClick.AddListener(() =>
                {
                    onHeadBtnClick?.Invoke(this.position);
                });
                
            }

            public void SetSelectActice(bool active)
            {
                image_Select.gameObject.SetActive(active);
            }
                
        }
        
    }
    
}
