/*
 * Lays out the tavern variant's challenge-gift reward row: a diamond node and up to two award
 * slots whose scale, spacing and offset depend on how many nodes are visible.
 */
namespace Hot_Project
{
	using msg;
	using UnityEngine;
	using UnityEngine.UI;

	public class Window_TavernChallengeGift : Window_ChallengeGift
	{
		protected override void SetAwardItems()
		{
			var dForm = GiftModel.Instance.GetGiftDrop(m_ConfSell.sn);
			if (dForm != null)
			{
				DiamondObj.SetActive(dForm.diamond > 0);
				Text_Diamond.text = string.Format(
					LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0])
					, dForm.diamond);

				var nCount = dForm.bonus.Count;
				AwardItem1.gameObject.SetActive(nCount >= 1);
				AwardItem2.gameObject.SetActive(nCount >= 2);

				var propScale = 1.4f;
				var diamondScale = 1.25f;
				var spacing = 220f;
				var localPosX = 70f;
				// Visible nodes count 1 for a positive diamond amount plus every bonus. Example:
				// diamond 50 and two bonuses give 3, so props scale 1.2, diamond 1.1, spacing 130
				// and x 0. Four or more keep 1.4, 1.25, 220 and 70.
				var validNodeCount = dForm.diamond > 0 ? 1 : 0;
				validNodeCount += nCount;

				if (validNodeCount == 1)
				{
					propScale = 1.65f;
					diamondScale = 1.5f;
					localPosX = 0f;
				}
				else if (validNodeCount == 2)
				{
					propScale = 1.2f;
					diamondScale = 1.1f;
					localPosX = 0f;
				}
				else if (validNodeCount == 3)
				{
					propScale = 1.2f;
					diamondScale = 1.1f;
					spacing = 130f;
					localPosX = 0f;
				}

				DiamondObj.transform.localScale = Vector3.one * diamondScale;
				AwardItem1.transform.localScale = Vector3.one * propScale;
				AwardItem2.transform.localScale = Vector3.one * propScale;

				var localPos = m_LayoutGroup.transform.localPosition;
				localPos.x = localPosX;
				m_LayoutGroup.transform.localPosition = localPos;
				m_LayoutGroup.spacing = spacing;
				m_LayoutGroup.SetLayoutHorizontal();

				// Only the first two bonuses fill the fixed slots; later ones only raise the node
				// count used for layout.
				for (var i = 0; i < nCount; i ++)
				{
					var bonus = dForm.bonus[i];
					if (i == 0)
					{
						AwardItem1.SetItemData(bonus.type, bonus.amountType, bonus.amount, 1.0f);
					}
					else if (i == 1)
					{
						AwardItem2.SetItemData(bonus.type, bonus.amountType, bonus.amount, 1.0f);
					}
				}
			}
		}
	}
}
