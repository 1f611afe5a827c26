/*
 * Shows an enemy setup's rounds as a recycled scrolling list: one row per round, plus a last item
 * that appends a new round. SetBattleBaseInfo supplies the data and sets the count to rounds plus
 * one. After each add or delete, pveRounds is edited directly, then the count is reset and every
 * shown item is redrawn, so the list follows the collection.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using SuperScrollView;
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class DiyEnemyStartInfoPanel
    {
        public GameObject _gameObject;

        LoopListView2 ScrollView;

        GameButton _addDiyRoundInfoPanel;

        BattleEnemyInitInfo _battleEnemyInitInfo = null;

        int _itemCount;

        public DiyEnemyStartInfoPanel(GameObject gameObject)
        {
            _gameObject = gameObject;

            ScrollView = GameObjectUtil.FindChildComponent<LoopListView2>(_gameObject, "ScrollView");
            // The callback computes its own bound and returns null past it, so it also works
            // before SetBattleBaseInfo sets a real count.
            ScrollView.InitListView(-1, OnGetItemByIndex);
        }

        public void Init()
        {
            ScrollView.RefreshAllShownItem();
        }

        /// <summary>
        /// Example: with two rounds the bound is 3. Indexes 0 and 1 are round rows, index 2 is the
        /// add item, and index 3 returns null. With no data, only index 0 (the add item) exists.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            _itemCount = 1;
            if (_battleEnemyInitInfo != null)
            {
                _itemCount += _battleEnemyInitInfo.pveRounds.Count;
            }


            if (index < 0 || index >= _itemCount)
            {
                return null;
            }

            LoopListViewItem2 item = null;

            if (index.Equals(_itemCount - 1))
            {
                item = listView.NewListViewItem("RoundInfoItemAdd");
                GameButton _addDiyRoundInfoPanel = item.GetComponent<GameButton>();
                if (_addDiyRoundInfoPanel != null)
                {
                    // Clearing first leaves exactly one AddBattleInitRound listener, even when the
                    // item object has been used before.
                    _addDiyRoundInfoPanel.onEnableClick.RemoveAllListeners();
                    _addDiyRoundInfoPanel.onEnableClick.AddListener(AddBattleInitRound);
                }
            }
            else
            {
                if (_battleEnemyInitInfo != null)
                {
                    item = listView.NewListViewItem("RoundInfoItem");
                    DiyRoundInfoPanel diyRoundInfoPanel = DiyRoundInfoPanel.GetByComponent(item.gameObject);
                    if (diyRoundInfoPanel != null)
                    {
                        diyRoundInfoPanel.SetBattleInitRound(_battleEnemyInitInfo.pveRounds[index], this);
                    }
                }
            }

            return item;

        }

        /// <summary>
        /// Requires SetBattleBaseInfo to have run, because it appends to
        /// _battleEnemyInitInfo.pveRounds. The new round's array value is not set here.
        /// </summary>
        void AddBattleInitRound()
        {
            _battleEnemyInitInfo.pveRounds.Add(new BattleInitRound());
            ScrollView.SetListItemCount(_battleEnemyInitInfo.pveRounds.Count + 1, true);
            ScrollView.RefreshAllShownItem();
        }

        public BattleEnemyInitInfo GetBattleBaseInfo()
        {
            return _battleEnemyInitInfo;
        }

        public void SetBattleBaseInfo(BattleEnemyInitInfo battleEnemyInitInfo)
        {
            _battleEnemyInitInfo = battleEnemyInitInfo;

            ScrollView.SetListItemCount(_battleEnemyInitInfo.pveRounds.Count + 1, true);
            ScrollView.RefreshAllShownItem();
        }

        /// <summary>
        /// After the row's round is removed, array is renumbered to each round's position. For
        /// example, deleting the middle of three rounds leaves array values 0 and 1.
        /// </summary>
        public void DeletePanel(DiyRoundInfoPanel panel)
        {
            BattleInitRound battleInitRound = panel.GetBattleInitRound();
            _battleEnemyInitInfo.pveRounds.Remove(battleInitRound);

            for (int i = 0; i < _battleEnemyInitInfo.pveRounds.Count; i++)
            {
                _battleEnemyInitInfo.pveRounds[i].array = i;
            }

            ScrollView.SetListItemCount(_battleEnemyInitInfo.pveRounds.Count + 1, true);
            ScrollView.RefreshAllShownItem();
        }
    }
}
