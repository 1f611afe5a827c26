/*
 * Edits one battle round: it shows the round's array and wave and lists the round's monsters in a
 * LoopListView2 that has one extra trailing item for adding a monster. SetMonoSkin resolves the
 * widgets and calls Init, which sets up the list. SetBattleInitRound must come after it, since
 * RefreshView uses those widgets. Each monster row is a DiyMonsterInfoPanel that calls back into
 * ChangePosition and DeleteDiyMonsterInfoPanel. Every change to the monster list is followed by
 * resetting the item count to monsters.Count + 1 and refreshing the shown items. Deleting the
 * whole round is passed up to the owning DiyEnemyStartInfoPanel.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class DiyRoundInfoPanel
    {
        private GameButton _addDiyMonsterInfoPanel;
        private GameButton GameButton_DeletRound;
        
        private TMP_InputField ArrayInputField;
        private TextMeshProUGUI Wave;
        private LoopListView2 ScrollView;
        private BattleInitRound _battleInitRound;
        private DiyEnemyStartInfoPanel _panel;

        private int _itemCount;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        
        public void Init()
        {
            // The real item count is set later by RefreshView through SetListItemCount.
            ScrollView.InitListView(-1, OnGetItemByIndex);
            GameButton_DeletRound.onEnableClick.AddListener(OnDeleteButtonClick);
        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            // The count is recomputed on each request: monsters plus the add item, or just the add
            // item when no round is set. For example, with 3 monsters the count is 4; indices 0–2
            // are monster rows, index 3 is the add button, and 4 or more returns null.
            _itemCount = 1;
            if (_battleInitRound != null)
            {
                _itemCount += _battleInitRound.monsters.Count;
            }
            
            if (index < 0 || index >= _itemCount)
            {
                return null;
            }
            
            LoopListViewItem2 listViewItem2 = null ;
            if (index.Equals(_itemCount - 1))
            {
                listViewItem2 = listView.NewListViewItem("MonsterItemAdd");
                GameButton gameButton = listViewItem2.GetComponent<GameButton>();
                if (gameButton != null)
                {
                    // List items are recycled, so old click handlers are removed before the add
                    // handler is attached.
                    gameButton.onEnableClick.RemoveAllListeners();
                    gameButton.onEnableClick.AddListener(AddDiyMonsterInfoPanel);
                }
            }
            else if(_battleInitRound != null)
            {
                listViewItem2 = listView.NewListViewItem("MonsterItem");
                DiyMonsterInfoPanel panel = DiyMonsterInfoPanel.GetByComponent(listViewItem2.gameObject);
                if ((object)panel != null)
                {
                    // The list index maps directly to the monster index, because the add item is
                    // always last.
                    panel.SetBattleInitMonster(_battleInitRound.monsters[index], this);
                }
            }
            
            return listViewItem2;
        }

        private void RefreshView()
        {
            ArrayInputField.text = _battleInitRound.array.ToString();
            Wave.text = _battleInitRound.wave.ToString();
            // The +1 leaves room for the trailing add item.
            ScrollView.SetListItemCount(_battleInitRound.monsters.Count + 1);
            ScrollView.RefreshAllShownItem();
        }

        public void ChangePosition(BattleInitMonster battleInitMonster, bool moveRight)
        {
            // A monster not found gives index −1. Moving it right would yield moveIndex 0, which
            // is why index is checked on its own below.
            int index = _battleInitRound.monsters.IndexOf(battleInitMonster);
            int moveIndex = index;
            if (moveRight)
            {
                moveIndex++;
            }
            else
            {
                moveIndex--;
            }

            // With 3 monsters, moving index 2 right gives 3 and moving index 0 left gives −1; both
            // return without changing anything.
            if (index < 0 || moveIndex < 0 || _battleInitRound.monsters.Count <= moveIndex)
            {
                return;
            }

            // The two entries are swapped, so the count is unchanged and only the shown items need
            // refreshing.
            BattleInitMonster movedMonster = _battleInitRound.monsters[moveIndex];
            _battleInitRound.monsters[moveIndex] = battleInitMonster;
            _battleInitRound.monsters[index] = movedMonster;
            ScrollView.RefreshAllShownItem();
        }

        private void AddDiyMonsterInfoPanel()
        {
            // The new default monster goes at the end, just before the add item, which moves down
            // one place.
            _battleInitRound.monsters.Add(new BattleInitMonster());
            ScrollView.SetListItemCount(_battleInitRound.monsters.Count + 1);
            ScrollView.RefreshAllShownItem();
        }

        public void DeleteDiyMonsterInfoPanel(DiyMonsterInfoPanel panel)
        {
            BattleInitMonster battleInitMonster = panel.GetBattleInitMonster();
            // List.Remove drops the first matching entry. If none matches, nothing is removed, but
            // the count is still reset and the view refreshed.
            _battleInitRound.monsters.Remove(battleInitMonster);
            ScrollView.SetListItemCount(_battleInitRound.monsters.Count + 1);
            ScrollView.RefreshAllShownItem();
        }

        private void OnDeleteButtonClick()
        {
            _panel.DeletePanel(this);
        }

        public BattleInitRound GetBattleInitRound()
        {
            // The array value is read back from the input only here; if that field is empty or not
            // a number the previous value is kept.
            if (int.TryParse(ArrayInputField.text, out int array))
            {
                _battleInitRound.array = array;
            }
            return _battleInitRound;
        }

        public void SetBattleInitRound(BattleInitRound battleInitRound, DiyEnemyStartInfoPanel panel)
        {
            _battleInitRound = battleInitRound;
            _panel = panel;
            RefreshView();
        }

        public DiyRoundInfoPanel()
        {
        }

        public DiyRoundInfoPanel(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public DiyRoundInfoPanel(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Wave = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Wave");
            // The array value is edited through the child named "InputField"; the wave is
            // display-only text.
            ArrayInputField = monoSkin.GetComponentInMonoSkin<TMP_InputField>("InputField");
            ScrollView = monoSkin.GetComponentInMonoSkin<LoopListView2>("ScrollView");
            GameButton_DeletRound = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_DeletRound");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Init();
        }

        public static implicit operator bool(DiyRoundInfoPanel value)
        {
            return value != null && value.monoSkin;
        }

        public static DiyRoundInfoPanel GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is DiyRoundInfoPanel)
            {
                return skin.bindData as DiyRoundInfoPanel;
            }

            return new DiyRoundInfoPanel(skin);
        }
    }
}
