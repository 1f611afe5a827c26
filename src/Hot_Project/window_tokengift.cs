/*
 * Extends the diamond gift window with a reward list rebuilt on each open: old clones under
 * RewardParent are cleared, and then the hidden CommonItem is cloned, initialized and shown once
 * per bonus.
 */
using msg;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
	public class Window_TokenGift : Window_Diamond2Gift
	{
		private Transform tranRewardParent;
		private TrainGiftPropItem commonItem;

		protected override void OnInit()
		{
			base.OnInit();
			tranRewardParent = FindChildComponent<Transform>("reward/RewardParent");
			commonItem = FindChildComponent<TrainGiftPropItem>("reward/CommonItem");
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			UnityUtil.ClearChildren(tranRewardParent);
			var bonusList = giftInfo.dropInfo.bonus;
			for (var i = 0; i < bonusList.Count; i ++)
			{
				var bonus = bonusList[i];
				// Instantiate on a component clones its whole GameObject; false keeps the
				// template's local transform under the new parent.
				var itemOj = GameObject.Instantiate(commonItem, tranRewardParent, false);
				itemOj.Init();
				itemOj.SetData(bonus.amountType, bonus.amount);
				itemOj.gameObject.SetActive(true);
			}
		}
	}
}
