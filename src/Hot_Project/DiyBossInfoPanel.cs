/*
 * Edits one boss monster record through a panel of text inputs and shows the boss's configured
 * name and avatar. SetBattleInitMonsterInfo hands in a record or null, and
 * GetBattleInitMonsterInfo returns the same reference. The update button parses the inputs into
 * that record, creating it if needed. Both paths end in RefreshView, which writes the record back
 * into the widgets and then reloads the avatar from the monster config.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class DiyBossInfoPanel
    {
        public GameObject _gameObject;
        public TMP_InputField bossSn_Input;
        public TMP_InputField roundRemain_Input;
        public TextMeshProUGUI unitType;
        public TMP_InputField hp_Input;

        public Image _bossAvatar;
        public TextMeshProUGUI _bossName;

        public GameButton GameButton_UpDate;

        /// <summary>
        /// The record being edited, where null means no boss. A record passed in is kept by
        /// reference, so updates change the caller's object as well.
        /// </summary>
        BattleInitMonster _battleInitMonster = null;

        /// <summary>
        /// Records the icon types loaded for the avatar so they can be released later.
        /// </summary>
        public RecordUnloadAssetsTable m_unloadTable = new RecordUnloadAssetsTable();

        public DiyBossInfoPanel(GameObject gameObject)
        {
            _gameObject = gameObject;

            GameButton_UpDate = GameObjectUtil.FindChildComponent<GameButton>(_gameObject, "MonsterBossItem/GameButton_Update");
            bossSn_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "MonsterBossItem/Input/Sn/InputField");
            roundRemain_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "MonsterBossItem/Input/RoundRemain/InputField");
            hp_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "MonsterBossItem/Input/Hp/InputField");

            _bossAvatar = GameObjectUtil.FindChildComponent<Image>(_gameObject, "MonsterBossItem/BossAvatarImage");
            _bossName = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(_gameObject, "MonsterBossItem/BossName");
            unitType = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(_gameObject, "MonsterBossItem/Input/Type/Type");

            GameButton_UpDate.onEnableClick.AddListener(OnUpdateButtonClick);
        }

        /// <summary>
        /// With no record, the inputs are blanked and the type label falls back to the text "3".
        /// OnUpdateButtonClick then parses that text like any other field.
        /// </summary>
        void RefreshView()
        {
            if (_battleInitMonster != null)
            {
                bossSn_Input.text = _battleInitMonster.sn.ToString();
                roundRemain_Input.text = _battleInitMonster.roundRemain.ToString();
                unitType.text = _battleInitMonster.unitType.ToString();
                hp_Input.text = _battleInitMonster.hp.ToString();
            }
            else
            {
                bossSn_Input.text = "";
                roundRemain_Input.text = "";
                unitType.text = "3";
                hp_Input.text = "";
            }

            UpdateHeroAvatarImage();
        }

        void UpdateHeroAvatarImage()
        {
            // An sn of 0 is handled like a missing record: the avatar and name are cleared instead
            // of being looked up in the config.
            if (_battleInitMonster != null && _battleInitMonster.sn != 0)
            {
                ConfMonster confMonster = ConfMonster.Get(_battleInitMonster.sn);
                string icon = confMonster.icon;
                _bossName.text = LanguageManager.Instance.GetLanguageText(confMonster.name);
                _bossAvatar.sprite = ReplaceAssetManager.LoadSprite(IconType.HeroIcon, icon);
                m_unloadTable.AddUnloadSprite(IconType.HeroIcon);
            }
            else
            {
                _bossAvatar.sprite = null;
                _bossName.text = "";
            }
        }

        /// <summary>
        /// The sn is checked for emptiness, and every field must parse as a number before the
        /// monster is created or changed.
        /// </summary>
        void OnUpdateButtonClick()
        {
            // This is checked before the parse so that an empty sn gets its own message. Empty
            // values in the other inputs fail the TryParse check instead.
            if (string.IsNullOrEmpty(bossSn_Input.text))
            {
                TipManager.Instance.ShowErrorTip("boss sn Cannot be empty", 0, false);
                return;
            }

            // The || chain stops at the first failed parse, and nothing is written until all four
            // values parse. A bad value therefore leaves the existing record unchanged; for
            // example, rounds "abc" shows the numeric error and keeps the old values.
            if (!int.TryParse(bossSn_Input.text, out int sn) || !int.TryParse(roundRemain_Input.text, out int roundRemain)
                || !int.TryParse(unitType.text, out int type) || !int.TryParse(hp_Input.text, out int hp))
            {
                TipManager.Instance.ShowErrorTip("boss input must be numeric", 0, false);
                return;
            }

            if (_battleInitMonster == null)
            {
                _battleInitMonster = new BattleInitMonster();
            }

            _battleInitMonster.sn = sn;
            _battleInitMonster.roundRemain = roundRemain;
            _battleInitMonster.unitType = type;
            _battleInitMonster.hp = hp;
            TipManager.Instance.ShowErrorTip(" BattleInitMonster Update Success", 0, false);
            // Shows the parsed values back in the inputs (for example "007" reads "7") and reloads
            // the avatar for the new sn.
            RefreshView();
        }

        public BattleInitMonster GetBattleInitMonsterInfo()
        {
            return _battleInitMonster;
        }

        public void SetBattleInitMonsterInfo(BattleInitMonster battleInitMonster)
        {
            _battleInitMonster = battleInitMonster;
            RefreshView();
        }
    }
}
