/*
 * Fills three separate list views, one per attack team, and each holds a single item showing that
 * team's five heroes. The constructor finds the views under the window root and gives each its own
 * item callback. OnOpen asks all three to refresh what they show. Each callback reads its team id
 * from RaidsModel and fetches the team's data from EditTeamNewModel. It then fills the five slots
 * in position order, passing the window's ShowEditTeam to each one.
 */
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using Hot_Project;
namespace Hot_Project
{
    public class NewTournamentReadyScrollListSet
    {
        Window_NewTournamentReadyToBattle window;
        LoopListView2 mLoopListView_1;
        LoopListView2 mLoopListView_2;
        LoopListView2 mLoopListView_3;
        public NewTournamentReadyScrollListSet(Window_NewTournamentReadyToBattle window)
        {
            this.window = window;
            mLoopListView_1 = window.ViewRoot.FindChildComponent<LoopListView2>("Rect_Player/AttackEditTeam_1/ScrollView");
            mLoopListView_2 = window.ViewRoot.FindChildComponent<LoopListView2>("Rect_Player/AttackEditTeam_2/ScrollView");
            mLoopListView_3 = window.ViewRoot.FindChildComponent<LoopListView2>("Rect_Player/AttackEditTeam_3/ScrollView");

            initLoopTeamHero();
        }

        public void OnOpen()
        {
            // Refreshing the shown items makes each view call its item callback again, so the
            // slots are rebuilt from the current team data.
            mLoopListView_1.RefreshAllShownItem();
            mLoopListView_2.RefreshAllShownItem();
            mLoopListView_3.RefreshAllShownItem();
        }

        private void initLoopTeamHero()
        {
            // Count -1 leaves the size open; each callback's range check allows only index 0, so
            // each view ends up with one item.
            mLoopListView_1.InitListView(-1, OnGetItem_1);
            mLoopListView_2.InitListView(-1, OnGetItem_2);
            mLoopListView_3.InitListView(-1, OnGetItem_3);
        }

        private LoopListViewItem2 OnGetItem_1(LoopListView2 listView, int index)
        {
            //小于0或者大于现有总数量的时候返回null，那么此index的现有item的状态将不会发生改变
            if (index < 0 || index >= 1)
            {
                return null;
            }
            // Pooled by prefab name: a reused item already has its five hero objects, so they are
            // built only once per item.
            LoopListViewItem2 item = listView.NewListViewItem("HeroListItemHubUI");
            if (item.transform.childCount <= 0)
            {
                //生成初始英雄
                for (int i = 0; i < 5; i++)
                {
                    //生成小英雄
                    RaidsHeroItemInfoScript.GetHeroItem(item.gameObject, "Window_Raids/HeroItem", 0.55f);
                }
            }
            // The item is named after the attack team id rather than its list index.
            item.name = HotSingleton<RaidsModel>.Instance.NewAtkTeamID_1.ToString();
            // Team data is looked up by the team id stored in RaidsModel, not by the list index.
            TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_1);
            for (int k = 0; k < 5; k++)
            {
                // Hero positions are 1-based, so child k shows the hero at position k + 1.
                int postion = k + 1;
                //设置是否显示
                GameObject heroGameObj = item.transform.GetChild(k).gameObject;
                heroGameObj.SetActive(true);
                RaidsHeroItemInfoScript.GetByComponent(heroGameObj).IniUI(teamData.GetHeroData(postion),
                    OpenHeroInfoType.NewRaidEditTeam, OpenHeroInfoFrom.FromNone, null,
                    window.ShowEditTeam, HotSingleton<RaidsModel>.Instance.NewAtkTeamID_1, 0);
            }
            return item;
        }

        /// <summary>
        /// Same flow as OnGetItem_1, bound to the second attack team id.
        /// </summary>
        private LoopListViewItem2 OnGetItem_2(LoopListView2 listView, int index)
        {
            //小于0或者大于现有总数量的时候返回null，那么此index的现有item的状态将不会发生改变
            if (index < 0 || index >= 1)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("HeroListItemHubUI");
            if (item.transform.childCount <= 0)
            {
                //生成初始英雄
                for (int i = 0; i < 5; i++)
                {
                    //生成小英雄
                    RaidsHeroItemInfoScript.GetHeroItem(item.gameObject, "Window_Raids/HeroItem", 0.55f);
                }
            }
            item.name = HotSingleton<RaidsModel>.Instance.NewAtkTeamID_2.ToString();
            TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_2);
            for (int k = 0; k < 5; k++)
            {
                int postion = k + 1;
                //设置是否显示
                GameObject heroGameObj = item.transform.GetChild(k).gameObject;
                heroGameObj.SetActive(true);
                RaidsHeroItemInfoScript.GetByComponent(heroGameObj).IniUI(teamData.GetHeroData(postion),
                    OpenHeroInfoType.NewRaidEditTeam, OpenHeroInfoFrom.FromNone, null,
                    window.ShowEditTeam, HotSingleton<RaidsModel>.Instance.NewAtkTeamID_2, 0);
            }
            return item;
        }

        /// <summary>
        /// Same flow as OnGetItem_1, bound to the third attack team id.
        /// </summary>
        private LoopListViewItem2 OnGetItem_3(LoopListView2 listView, int index)
        {
            //小于0或者大于现有总数量的时候返回null，那么此index的现有item的状态将不会发生改变
            if (index < 0 || index >= 1)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("HeroListItemHubUI");
            if (item.transform.childCount <= 0)
            {
                //生成初始英雄
                for (int i = 0; i < 5; i++)
                {
                    //生成小英雄
                    RaidsHeroItemInfoScript.GetHeroItem(item.gameObject, "Window_Raids/HeroItem", 0.55f);
                }
            }
            item.name = HotSingleton<RaidsModel>.Instance.NewAtkTeamID_3.ToString();
            TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_3);
            for (int k = 0; k < 5; k++)
            {
                int postion = k + 1;
                //设置是否显示
                GameObject heroGameObj = item.transform.GetChild(k).gameObject;
                heroGameObj.SetActive(true);
                RaidsHeroItemInfoScript.GetByComponent(heroGameObj).IniUI(teamData.GetHeroData(postion),
                    OpenHeroInfoType.NewRaidEditTeam, OpenHeroInfoFrom.FromNone, null,
                    window.ShowEditTeam, HotSingleton<RaidsModel>.Instance.NewAtkTeamID_3, 0);
            }
            return item;
        }
    }
}
