/*
 * Holds the paging list for the world-boss team editor and keeps the window, the model's selection
 * and the model's operated team on the activity's team. The item count comes from the normal team
 * list. Each page that gets built fills its five slots from the team that the world-boss model
 * reports for the current activity. The constructor sets up the list, and OnOpen must then set the
 * count and the starting page.
 */
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Hot_Project;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// Pages through world-boss teams. Every page shows and selects the team of the current
    /// world-boss activity, and the model's mine-war selection id is reused for this.
    /// </summary>
    public class EditTeamWorldBossScrollList
    {
        private const bool testAddTeam = false; // test需要多创建一个队伍，模拟真实情况
        private Window_EditTeamWorldBoss window;
        LoopListView2 mLoopListView;
        int dragSliderIndex = -1;

        float dragStartPosX;
        float dragSliderTime;

        public static int TeamCount
        {
            get
            {
                // Counts the normal team list, so the number of pages follows how many normal
                // teams exist.
                int sum = EditTeamNewModel.normalTeamList.Count;
                return sum;
            }
        }

        public static bool IsTeamShowPoint
        {
            get
            {
                // True for five teams or fewer.
                return TeamCount <= 5;
            }
        }

        public EditTeamWorldBossScrollList(Window_EditTeamWorldBoss window, LoopListView2 mLoopListView)
        {
            this.window = window;
            this.mLoopListView = mLoopListView;
            initLoopTeamHero();
            AddEvent();
        }

        private void AddEvent()
        {
        }

        public void OnSliderValue(BaseEventData baseEventData)
        {
        }

        public void OnOpen(int currentTeamId)
        {
            mLoopListView.ItemSnapEnable = false;
            Singleton<EditTeamNewModel>.Instance.curMineWarSelectId = currentTeamId;
            // Team ids here are taken as 1-based: id 1 opens page 0 and id 3 opens page 2.
            int index = currentTeamId - 1;
            mLoopListView.SetListItemCount(TeamCount);
            mLoopListView.MovePanelToItemIndex(index, 0);

            // Paging by hand is blocked while a guide is running.
            mLoopListView.ScrollRect.horizontal = !Singleton<GuideManager>.Instance.IsGuide;
        }

        public void SetWindowInfo()
        {
        }

        private void initLoopTeamHero()
        {
            LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
            // Same setup as the mine-war list: snapping is not held back by scroll speed, and the
            // real count comes from OnOpen.
            initParam.mSnapVecThreshold = 99999;
            mLoopListView.mOnBeginDragAction = OnBeginDrag;
            mLoopListView.mOnEndDragAction = OnEndDrag;
            mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;
            mLoopListView.InitListView(-1, OnGetItem, initParam);
        }

        void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            // Every page shows the activity team, so the snapped page selects it too and keeps
            // the window and the model in step.
            window.currentTeamId = HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh().teamId;
            // Copied from the window id, so the model also stores the activity team id.
            Singleton<EditTeamNewModel>.Instance.curMineWarSelectId = window.currentTeamId;
            window.currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(window.currentTeamId);
            window.SetWindowInfo();
        }

        LoopListViewItem2 OnGetItem(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= TeamCount)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("HeroListItemHubUI");

            // Five slots are created only for a fresh pooled item; reused items keep theirs.
            if (item.transform.childCount <= 0)
            {
                for (int i = 0; i < 5; ++i)
                {
                    HeroAndSoldierItem_New.CreateItem(item.gameObject);
                }
            }

            // The page index does not pick the team; every index resolves to the activity team.
            int teamId = HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh().teamId;

            item.name = teamId.ToString();
            TeamData for_show_teamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(teamId);
            // Building any page also marks the activity team as the one being operated on.
            Singleton<EditTeamNewModel>.Instance.OperateTeamId = HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh().teamId;
            for (int i = 0; i < 5; ++i)
            {
                int position = i + 1;
                GameObject heroAndSoldierItem = item.transform.GetChild(i).gameObject;
                heroAndSoldierItem.SetActive(true);

                int heroId;
                for_show_teamData.heroDict.TryGetValue(position, out heroId);
                int troopId;
                for_show_teamData.troopDict.TryGetValue(position, out troopId);

                // Designate is passed as the show type here, where the mine-war list passes Both.
                HeroAndSoldierItem_New.GetByComponent(heroAndSoldierItem).initUI(
                    for_show_teamData.GetHeroData(position),
                    for_show_teamData.GetTroopData(position),
                    for_show_teamData.GetArtifactData(position),
                    window.OnClickHero,
                    window.OnClickTeamTroop,
                    window.OnClickTeamArtifact,
                    ShowHeroAndSoldierType.Designate,
                    position
                    );
            }
            return item;
        }

        void OnBeginDrag()
        {
        }

        void OnEndDrag()
        {
        }

        static int testCount = -1;
    }
}
