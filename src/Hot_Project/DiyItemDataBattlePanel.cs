/*
 * Reads and writes up to four battle items, each a pair of sn and amount inputs under Item0 to
 * Item3. The panel owns one DiyItemInput per slot and copies between those slots and
 * BattleInitInfo.battleItems.
 */
using Hot_Project.BattleLogic;
using UnityEngine;
using TMPro;

namespace Hot_Project
{
    public class DiyItemDataBattlePanel
    {
        GameObject _gameObject;
        DiyItemInput[] _diyItemInputs;
        public DiyItemDataBattlePanel(GameObject gameObject)
        {
            _gameObject = gameObject;

            _diyItemInputs = new DiyItemInput[4];
            _diyItemInputs[0] = new DiyItemInput(GameObjectUtil.FindChild(_gameObject, "Item0"));
            _diyItemInputs[1] = new DiyItemInput(GameObjectUtil.FindChild(_gameObject, "Item1"));
            _diyItemInputs[2] = new DiyItemInput(GameObjectUtil.FindChild(_gameObject, "Item2"));
            _diyItemInputs[3] = new DiyItemInput(GameObjectUtil.FindChild(_gameObject, "Item3"));
        }

        /// <summary>
        /// Replaces battleItems with a new list of only the complete slots, in slot order. For
        /// example, filling slots 0 and 2 gives a two-item list that SetBattleBaseInfo later puts
        /// into slots 0 and 1.
        /// </summary>
        public void GetBattleBaseInfo(BattleInitInfo battleInitInfo)
        {
            battleInitInfo.battleItems = new System.Collections.Generic.List<Hot_Project.BattleLogic.BattleItemInitInfo>();

            for (int i = 0; i < 4; i++)
            {
                var battleItem = _diyItemInputs[i].GetBattleItemInitInfo();
                if (battleItem != null)
                {
                    battleInitInfo.battleItems.Add(battleItem);
                }
            }
        }

        /// <summary>
        /// A null list leaves the inputs unchanged. Otherwise item i goes to slot i, and slots past
        /// the list's count keep their current text.
        /// </summary>
        public void SetBattleBaseInfo(BattleInitInfo battleInitInfo)
        {
            if (battleInitInfo.battleItems == null)
            {
                return;
            }

            for (int i = 0; i < battleInitInfo.battleItems.Count; i++)
            {
                _diyItemInputs[i].SetBattleItemInitInfo(battleInitInfo.battleItems[i]);
            }
        }
    }

    public class DiyItemInput
    {
        GameObject _gameObject;
        TMP_InputField itemSn_Input;
        TMP_InputField itemNum_Input;

        public DiyItemInput(GameObject gameObject)
        {
            _gameObject = gameObject;

            itemSn_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "ItemSn/InputField");
            itemNum_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "ItemNum/InputField");

        }

        public BattleItemInitInfo GetBattleItemInitInfo()
        {
            // A slot with either input empty counts as no item.
            if (string.IsNullOrEmpty(itemSn_Input.text) || string.IsNullOrEmpty(itemNum_Input.text))
            {
                return null;
            }
            // Text is parsed without trimming, and non-numeric text makes int.Parse throw.
            return new BattleItemInitInfo { sn = int.Parse(itemSn_Input.text), amount = int.Parse(itemNum_Input.text) };
        }

        public void SetBattleItemInitInfo(BattleItemInitInfo battleItemInitInfo)
        {
            // A null item leaves both inputs as they were rather than clearing them.
            if (battleItemInitInfo != null)
            {
                itemSn_Input.text = battleItemInitInfo.sn.ToString();
                itemNum_Input.text = battleItemInitInfo.amount.ToString();
            }
        }
    }
}
