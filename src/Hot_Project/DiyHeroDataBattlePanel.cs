/*
 * Edits up to five enemy heroes, one per HeroPosition, through one shared set of input fields. The
 * top buttons choose a position: RefreshView disables the chosen button, fills the inputs from
 * that position's dictionary entry or blanks them, and reloads the avatar and name. The OK button
 * parses the inputs into a new BattleHeroInitInfo stored under the current position. Import and
 * export walk positions 0 through Five with null for an empty position, using either
 * BattleHeroInitInfo lists or BattleInitMonster entries that wrap a DMatchHero and a DHero.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using HotMsg;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

namespace Hot_Project
{
    public class DiyHeroDataBattlePanel
    {
        public GameObject _gameObject;

        TMP_Dropdown _battleTypeDropdown;

        GameButton[] _heroButtons;
        public TMP_InputField heroId_Input;
        public TMP_InputField confId_Input;
        public TMP_InputField rank_Input;
        public TMP_InputField level_Input;
        public TMP_InputField positionId_Input;
        public TMP_InputField troopSn_Input;
        public TMP_InputField troopLevel_Input;
        public TMP_InputField skillLevel_Input;
        public TMP_InputField equipmentSn_Input;
        public TMP_InputField equipmentLevel_Input;
        public TMP_InputField equipmentRank_Input;
        public TMP_InputField troopId_Input;
        public TMP_InputField equipmentId_Input;
        public TMP_InputField grade_Input;

        public GameButton GameButton_Ok;
        public TextMeshProUGUI CurrentSelectHeroText;

        public Image _heroAvatar;
        public TextMeshProUGUI _heroName;

        /// <summary>
        /// The position the inputs currently show and the one the OK button writes to.
        /// </summary>
        HeroPosition CurrHeroPosition;

        /// <summary>
        /// Holds one entry per filled position. A missing key means that position has no hero, and
        /// it exports as null.
        /// </summary>
        Dictionary<HeroPosition, BattleHeroInitInfo> EnemyBattleHeroInfo_Dic = null;

        public RecordUnloadAssetsTable m_unloadTable = new RecordUnloadAssetsTable();

        public DiyHeroDataBattlePanel(GameObject gameObject)
        {
            _gameObject = gameObject;

            // Starts on the first position. No hero button is disabled until the first RefreshView
            // call.
            CurrHeroPosition = Hot_Project.HeroPosition.One;

            EnemyBattleHeroInfo_Dic = new Dictionary<HeroPosition, BattleHeroInitInfo>();


            // Button i selects position i, so the array index and the HeroPosition value agree,
            // and the label number is one higher.
            _heroButtons = new GameButton[5];
            _heroButtons[0] = GameObjectUtil.FindChildComponent<GameButton>(_gameObject, "GameButton_Group_Top/GameButton_Hero_1");
            _heroButtons[1] = GameObjectUtil.FindChildComponent<GameButton>(_gameObject, "GameButton_Group_Top/GameButton_Hero_2");
            _heroButtons[2] = GameObjectUtil.FindChildComponent<GameButton>(_gameObject, "GameButton_Group_Top/GameButton_Hero_3");
            _heroButtons[3] = GameObjectUtil.FindChildComponent<GameButton>(_gameObject, "GameButton_Group_Top/GameButton_Hero_4");
            _heroButtons[4] = GameObjectUtil.FindChildComponent<GameButton>(_gameObject, "GameButton_Group_Top/GameButton_Hero_5");

            GameButton_Ok = GameObjectUtil.FindChildComponent<GameButton>(_gameObject, "GameButton_Ok");
            CurrentSelectHeroText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(_gameObject, "CurrentSelectHeroText");
            heroId_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "heroId/InputField");
            confId_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "confId/InputField");
            rank_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "rank/InputField");
            level_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "level/InputField");
            positionId_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "positionId/InputField");
            troopSn_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "troopSn/InputField");
            troopLevel_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "troopLevel/InputField");
            skillLevel_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "skillLevel/InputField");
            equipmentSn_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "equipmentSn/InputField");
            equipmentLevel_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "equipmentLevel/InputField");
            equipmentRank_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "equipmentRank/InputField");
            troopId_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "troopId/InputField");
            equipmentId_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "equipmentId/InputField");
            grade_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "grade/InputField");

            _heroAvatar = GameObjectUtil.FindChildComponent<Image>(_gameObject, "HeroAvatarImage");
            _heroName = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(_gameObject, "HeroName");

            // Label numbers are one-based: position One, value 0, shows as Hero_1.
            CurrentSelectHeroText.text = string.Format("CurrentSelectHero: Hero_{0}", (int)CurrHeroPosition + 1);

            GameButton_Ok.onEnableClick.AddListener(UpdateHeroData);
            for (int i = 0; i < 5; i++)
            {
                // The value is copied per iteration so each lambda captures its own index rather
                // than the shared for-loop variable.
                int index = i;
                _heroButtons[i].onEnableClick.AddListener(() => { OnHeroClick(index); });
            }
        }

        void OnHeroClick(int index)
        {
            RefreshView((HeroPosition)index);
        }

        /// <summary>
        /// Enables every button, then disables only the chosen one, so the current hero's button
        /// cannot be clicked again until another is picked.
        /// </summary>
        void RefreshView(HeroPosition position)
        {
            for (int i = 0; i < 5; i++)
            {
                _heroButtons[i].SetButtonEnable(true);
            }
            _heroButtons[(int)position].SetButtonEnable(false);

            // Stores the chosen position, which UpdateHeroAvatarImage and UpdateHeroData read
            // afterwards.
            switch (position)
            {
                case HeroPosition.One:
                    CurrHeroPosition = HeroPosition.One;
                    break;
                case HeroPosition.Two:
                    CurrHeroPosition = HeroPosition.Two;
                    break;
                case HeroPosition.Three:
                    CurrHeroPosition = HeroPosition.Three;
                    break;
                case HeroPosition.Four:
                    CurrHeroPosition = HeroPosition.Four;
                    break;
                case HeroPosition.Five:
                    CurrHeroPosition = HeroPosition.Five;
                    break;
            }

            CurrentSelectHeroText.text = string.Format("CurrentSelectHero: Hero_{0}", (int)CurrHeroPosition + 1);

            // A filled position shows all fourteen values. An empty one blanks every input, and
            // UpdateHeroData later reads the blanks as 0 for all fields except heroId.
            if (EnemyBattleHeroInfo_Dic.TryGetValue(CurrHeroPosition, out BattleHeroInitInfo battleHeroInfo))
            {
                heroId_Input.text = battleHeroInfo.heroId.ToString();
                confId_Input.text = battleHeroInfo.confId.ToString();
                rank_Input.text = battleHeroInfo.rank.ToString();
                level_Input.text = battleHeroInfo.level.ToString();
                positionId_Input.text = battleHeroInfo.positionId.ToString();
                troopSn_Input.text = battleHeroInfo.troopSn.ToString();
                troopLevel_Input.text = battleHeroInfo.troopLevel.ToString();
                skillLevel_Input.text = battleHeroInfo.skillLevel.ToString();
                equipmentSn_Input.text = battleHeroInfo.equipmentSn.ToString();
                equipmentLevel_Input.text = battleHeroInfo.equipmentLevel.ToString();
                equipmentRank_Input.text = battleHeroInfo.equipmentRank.ToString();
                troopId_Input.text = battleHeroInfo.troopId.ToString();
                equipmentId_Input.text = battleHeroInfo.equipmentId.ToString();
                grade_Input.text = battleHeroInfo.grade.ToString();
            }
            else
            {
                heroId_Input.text = "";
                confId_Input.text = "";
                rank_Input.text = "";
                level_Input.text = "";
                positionId_Input.text = "";
                troopSn_Input.text = "";
                troopLevel_Input.text = "";
                skillLevel_Input.text = "";
                equipmentSn_Input.text = "";
                equipmentLevel_Input.text = "";
                equipmentRank_Input.text = "";
                troopId_Input.text = "";
                equipmentId_Input.text = "";
                grade_Input.text = "";
            }

            UpdateHeroAvatarImage();
        }

        void UpdateHeroAvatarImage()
        {
            // The name and avatar come from the hero config looked up by the stored confId, not by
            // heroId.
            if (EnemyBattleHeroInfo_Dic.TryGetValue(CurrHeroPosition, out BattleHeroInitInfo battleHeroInfo))
            {
                ConfHero confHero = ConfHero.Get(battleHeroInfo.confId);
                string icon = confHero.icon;
                _heroName.text = LanguageManager.Instance.GetLanguageText(confHero.name);
                _heroAvatar.sprite = ReplaceAssetManager.LoadSprite(IconType.HeroIcon, icon);
                m_unloadTable.AddUnloadSprite(IconType.HeroIcon);
            }
            else
            {
                _heroAvatar.sprite = null;
                _heroName.text = "";
            }
        }

        void UpdateHeroData()
        {
            // heroId is the only required input. It is tested before trimming, so a value of only
            // spaces passes here and then fails in int.Parse.
            if (string.IsNullOrEmpty(heroId_Input.text))
            {
                TipManager.Instance.ShowErrorTip("heroId Cannot be empty", 0, false);
                return;
            }

            // A new object replaces any earlier entry, so troopGrade is not carried over from the
            // previous entry, and talents is set to null.
            BattleHeroInitInfo battleHeroInfo = new BattleHeroInitInfo();
            // Each input is trimmed and parsed, and an empty input gives 0. Non-numeric text makes
            // int.Parse throw before the dictionary is touched. Example: " 12 " becomes 12.
            battleHeroInfo.heroId = int.Parse(heroId_Input.text.Trim());
            battleHeroInfo.confId = string.IsNullOrEmpty(confId_Input.text) ? 0 : int.Parse(confId_Input.text.Trim());
            battleHeroInfo.rank = string.IsNullOrEmpty(rank_Input.text) ? 0 : int.Parse(rank_Input.text.Trim());
            battleHeroInfo.level = string.IsNullOrEmpty(level_Input.text) ? 0 : int.Parse(level_Input.text.Trim());
            battleHeroInfo.positionId = string.IsNullOrEmpty(positionId_Input.text) ? 0 : int.Parse(positionId_Input.text.Trim());
            battleHeroInfo.troopSn = string.IsNullOrEmpty(troopSn_Input.text) ? 0 : int.Parse(troopSn_Input.text.Trim());
            battleHeroInfo.troopLevel = string.IsNullOrEmpty(troopLevel_Input.text) ? 0 : int.Parse(troopLevel_Input.text.Trim());
            battleHeroInfo.skillLevel = string.IsNullOrEmpty(skillLevel_Input.text) ? 0 : int.Parse(skillLevel_Input.text.Trim());
            battleHeroInfo.equipmentSn = string.IsNullOrEmpty(equipmentSn_Input.text) ? 0 : int.Parse(equipmentSn_Input.text.Trim());
            battleHeroInfo.equipmentLevel = string.IsNullOrEmpty(equipmentLevel_Input.text) ? 0 : int.Parse(equipmentLevel_Input.text.Trim());
            battleHeroInfo.equipmentRank = string.IsNullOrEmpty(equipmentRank_Input.text) ? 0 : int.Parse(equipmentRank_Input.text.Trim());
            battleHeroInfo.troopId = string.IsNullOrEmpty(troopId_Input.text) ? 0 : int.Parse(troopId_Input.text.Trim());
            battleHeroInfo.equipmentId = string.IsNullOrEmpty(equipmentId_Input.text) ? 0 : int.Parse(equipmentId_Input.text.Trim());
            battleHeroInfo.grade = string.IsNullOrEmpty(grade_Input.text) ? 0 : int.Parse(grade_Input.text.Trim());

            battleHeroInfo.talents = null;


            // Insert or overwrite: any entry already stored for the current position is replaced.
            if (EnemyBattleHeroInfo_Dic.ContainsKey(CurrHeroPosition))
            {
                EnemyBattleHeroInfo_Dic[CurrHeroPosition] = battleHeroInfo;
            }
            else
            {
                EnemyBattleHeroInfo_Dic.Add(CurrHeroPosition, battleHeroInfo);
            }

            TipManager.Instance.ShowErrorTip(heroId_Input.text.Trim() + " EnemyHeroData Update Success", 0, false);

            // Shows the stored values again, so the inputs now hold the normalized numbers; for
            // example, an empty rank now reads 0.
            RefreshView(CurrHeroPosition);

        }

        /// <summary>
        /// Builds a fresh BattleEnemyInitInfo on every call. Its pvpMonsterHeros has one slot per
        /// position, in order, with null where no hero is set. Position, troop and equipment values
        /// go on the DMatchHero, and id, config, level, rank, skill level and grade go on the
        /// nested DHero. equipmentId is not copied, and troopSn is taken from troopId.
        /// </summary>
        public BattleEnemyInitInfo GetBattleEnemyInitInfo()
        {
            BattleEnemyInitInfo battleEnemyInitInfo = new BattleEnemyInitInfo();
            battleEnemyInitInfo.pvpMonsterHeros = new List<BattleInitMonster>();

            for (int i = 0; i <= (int)HeroPosition.Five; i++)
            {
                HeroPosition heroPosition = (HeroPosition)i;
                if (EnemyBattleHeroInfo_Dic.ContainsKey(heroPosition))
                {
                    BattleInitMonster battleInitMonster = new BattleInitMonster();
                    BattleHeroInitInfo battleHeroInitInfo = EnemyBattleHeroInfo_Dic[heroPosition];

                    DMatchHero matchHero = new DMatchHero();
                    matchHero.position = battleHeroInitInfo.positionId;
                    matchHero.troopSn = battleHeroInitInfo.troopId;
                    matchHero.troopLevel = battleHeroInitInfo.troopLevel;
                    matchHero.troopGrade = battleHeroInitInfo.troopGrade;
                    matchHero.equipmentSn = battleHeroInitInfo.equipmentSn;
                    matchHero.equipmentLevel = battleHeroInitInfo.equipmentLevel;
                    matchHero.equipmentRank = battleHeroInitInfo.equipmentRank;

                    DHero hero = new DHero();
                    hero.id = battleHeroInitInfo.heroId;
                    hero.confId = battleHeroInitInfo.confId;
                    hero.level = battleHeroInitInfo.level;
                    hero.rank = battleHeroInitInfo.rank;
                    hero.skillLevel = battleHeroInitInfo.skillLevel;
                    hero.grade = battleHeroInitInfo.grade;

                    matchHero.hero = hero;
                    battleInitMonster.matchHero = matchHero;
                    battleEnemyInitInfo.pvpMonsterHeros.Add(battleInitMonster);
                }
                else
                {
                    battleEnemyInitInfo.pvpMonsterHeros.Add(null);
                }
            }

            return battleEnemyInitInfo;
        }

        /// <summary>
        /// Returns the dictionary's own entries in position order, with null for empty positions.
        /// Changing a returned object therefore also changes what this panel holds.
        /// </summary>
        public List<BattleHeroInitInfo> GetBattleHeroInitInfo()
        {
            List<BattleHeroInitInfo> battleHeroInitInfos = new List<BattleHeroInitInfo>();

            for (int i = 0; i <= (int)HeroPosition.Five; i++)
            {
                HeroPosition heroPosition = (HeroPosition)i;
                if (EnemyBattleHeroInfo_Dic.ContainsKey(heroPosition))
                {
                    battleHeroInitInfos.Add(EnemyBattleHeroInfo_Dic[heroPosition]);
                }
                else
                {
                    battleHeroInitInfos.Add(null);
                }
            }
            return battleHeroInitInfos;
        }

        /// <summary>
        /// Reads pvpMonsterHeros[0] through [(int)Five], so the list needs an entry for every
        /// position; a null entry leaves that position empty. Clear discards any earlier edits
        /// first.
        /// </summary>
        public void SetBattleEnemyInitInfo(BattleEnemyInitInfo battleEnemyInitInfo)
        {
            EnemyBattleHeroInfo_Dic.Clear();
            for (int i = 0; i <= (int)HeroPosition.Five; i++)
            {
                BattleInitMonster battleInitMonster = battleEnemyInitInfo.pvpMonsterHeros[i];
                HeroPosition heroPosition = (HeroPosition)i;

                if (battleInitMonster != null)
                {
                    DMatchHero matchHero = battleInitMonster.matchHero;
                    // Reverses GetBattleEnemyInitInfo's mapping. The match hero's troopSn fills
                    // both troopSn and troopId, and talents starts as an empty list.
                    BattleHeroInitInfo battleHeroInitInfo = new BattleHeroInitInfo()
                    {
                        heroId = matchHero.hero.id,
                        confId = matchHero.hero.confId,
                        rank = matchHero.hero.rank,
                        level = matchHero.hero.level,
                        positionId = matchHero.position,
                        troopSn = matchHero.troopSn,
                        troopLevel = matchHero.troopLevel,
                        troopGrade = matchHero.troopGrade,
                        talents = new List<int>(),
                        equipmentSn = matchHero.equipmentSn,
                        equipmentLevel = matchHero.equipmentLevel,
                        equipmentRank = matchHero.equipmentRank,
                        troopId = matchHero.troopSn,
                        grade = matchHero.hero.grade,
                    };
                    EnemyBattleHeroInfo_Dic[heroPosition] = battleHeroInitInfo;
                }
            }
            // Selection returns to the first position after loading, so the inputs show that
            // hero's data.
            CurrHeroPosition = HeroPosition.One;
            RefreshView(CurrHeroPosition);
        }

        /// <summary>
        /// list[i] fills position i and null leaves it empty. The caller's objects are stored as
        /// they are, so later edits through GetBattleHeroInitInfo reach them.
        /// </summary>
        public void SetBattleHeroInitInfo(List<BattleHeroInitInfo> list)
        {
            EnemyBattleHeroInfo_Dic.Clear();
            for (int i = 0; i <= (int)HeroPosition.Five; i++)
            {
                HeroPosition heroPosition = (HeroPosition)i;
                BattleHeroInitInfo battleHeroInitInfo = list[i];

                if (battleHeroInitInfo != null)
                {
                    EnemyBattleHeroInfo_Dic[heroPosition] = battleHeroInitInfo;
                }
            }
            CurrHeroPosition = HeroPosition.One;
            RefreshView(CurrHeroPosition);
        }

        /// <summary>
        /// Releases the sprites that UpdateHeroAvatarImage recorded in m_unloadTable.
        /// </summary>
        public void OnClose()
        {
            ReplaceAssetManager.UnloadAll(m_unloadTable);
        }
    }
}
