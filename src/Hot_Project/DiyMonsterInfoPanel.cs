/*
 * Edits one battle monster entry inside a list row: it shows the monster's sn, roundRemain,
 * unitType and hp in input fields and a localized name, and writes edited values back into the
 * held BattleInitMonster. A row is bound either through a constructor or GetByComponent, both of
 * which go through SetMonoSkin; that resolves the widgets and wires the buttons. The owning
 * DiyRoundInfoPanel then hands it data with SetBattleInitMonster. Move and delete clicks are
 * forwarded to that owner, which changes the round's monster list and refreshes the rows.
 */
using Hot_Project.BattleLogic;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class DiyMonsterInfoPanel
    {
        private GameButton GameButton_DeleteMonster;
        private GameButton GameButton_Update;
        private GameButton GameButton_Left;
        private GameButton GameButton_Right;
        private TMP_InputField Sn_InputField;
        private TMP_InputField RoundRemian_InputField;
        private TMP_InputField UnitType_InputField;
        private TMP_InputField Hp_InputField;
        
        private TextMeshProUGUI MonsterName;
        private BattleInitMonster _battleInitMonster;
        private DiyRoundInfoPanel _panel;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        
        /// <summary>
        /// Listeners are cleared before being added, so binding the same skin again leaves one
        /// handler per button rather than stacking duplicates.
        /// </summary>
        private void Init()
        {
            GameButton_DeleteMonster.onEnableClick.RemoveAllListeners();
            GameButton_Update.onEnableClick.RemoveAllListeners();
            GameButton_Left.onEnableClick.RemoveAllListeners();
            GameButton_Right.onEnableClick.RemoveAllListeners();
            GameButton_DeleteMonster.onEnableClick.AddListener(OnDeleteButtonClick);
            GameButton_Update.onEnableClick.AddListener(OnUpdateButtonClick);
            GameButton_Left.onEnableClick.AddListener(OnMoveLeftButtonClick);
            GameButton_Right.onEnableClick.AddListener(OnMoveRightButtonClick);
        }

        private void RefreshView()
        {
            // An sn of 0 stops the refresh, so the inputs and name keep whatever they last showed.
            if (_battleInitMonster.sn == 0)
            {
                return;
            }

            Sn_InputField.text = _battleInitMonster.sn.ToString();
            RoundRemian_InputField.text = _battleInitMonster.roundRemain.ToString();
            UnitType_InputField.text = _battleInitMonster.unitType.ToString();
            Hp_InputField.text = _battleInitMonster.hp.ToString();
            ConfMonster confMonster = ConfMonster.Get(_battleInitMonster.sn);
            // With no config entry for the sn, the name text is not updated and keeps its previous
            // value.
            if (confMonster != null)
            {
                MonsterName.text = LanguageManager.Instance.GetLanguageText(confMonster.name);
            }
        }

        private void OnMoveRightButtonClick()
        {
            // true moves the monster one index higher in the round's list; the owner ignores moves
            // past either end.
            _panel.ChangePosition(_battleInitMonster, true);
        }

        private void OnMoveLeftButtonClick()
        {
            _panel.ChangePosition(_battleInitMonster, false);
        }

        private void OnUpdateButtonClick()
        {
            // int.Parse throws if a field is empty or not a number; fields assigned before the
            // failing one keep their new values and the view is not refreshed.
            _battleInitMonster.sn = int.Parse(Sn_InputField.text);
            _battleInitMonster.roundRemain = int.Parse(RoundRemian_InputField.text);
            _battleInitMonster.unitType = int.Parse(UnitType_InputField.text);
            _battleInitMonster.hp = int.Parse(Hp_InputField.text);
            RefreshView();
        }

        private void OnDeleteButtonClick()
        {
            _panel.DeleteDiyMonsterInfoPanel(this);
        }
        
        public BattleInitMonster GetBattleInitMonster()
        {
            return _battleInitMonster;
        }

        public void SetBattleInitMonster(BattleInitMonster battleInitMonster, DiyRoundInfoPanel panel)
        {
            // The owner panel is stored too, because the move and delete handlers call back into
            // it.
            _battleInitMonster = battleInitMonster;
            _panel = panel;
            RefreshView();
        }

        public DiyMonsterInfoPanel()
        {
        }

        public DiyMonsterInfoPanel(GameObject go)
        {
            // Without a MonoSkin on the object the instance stays unbound and its widget fields
            // remain null.
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public DiyMonsterInfoPanel(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // bindData is set first so GetByComponent finds this instance when the same object is
            // looked up again. The child lookups must run before AfterSetMonoSkin, because Init
            // uses the buttons.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Sn_InputField = monoSkin.GetComponentInMonoSkin<TMP_InputField>("Sn_InputField");
            RoundRemian_InputField = monoSkin.GetComponentInMonoSkin<TMP_InputField>("RoundRemian_InputField");
            UnitType_InputField = monoSkin.GetComponentInMonoSkin<TMP_InputField>("UnitType_InputField");
            Hp_InputField = monoSkin.GetComponentInMonoSkin<TMP_InputField>("Hp_InputField");
            MonsterName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("MonsterName");
            GameButton_DeleteMonster = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_DeleteMonster");
            GameButton_Left = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Left");
            GameButton_Right = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Right");
            GameButton_Update = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Update");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Init();
        }

        public static implicit operator bool(DiyMonsterInfoPanel value)
        {
            // True only when the instance exists and its monoSkin passes Unity's object check, so
            // a destroyed skin reads as false.
            return value != null && value.monoSkin;
        }

        public static DiyMonsterInfoPanel GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is DiyMonsterInfoPanel)
            {
                // Reusing the instance already bound to the skin keeps one panel, with one set of
                // listeners, per row object.
                return skin.bindData as DiyMonsterInfoPanel;
            }

            return new DiyMonsterInfoPanel(skin);
        }
    }
}
