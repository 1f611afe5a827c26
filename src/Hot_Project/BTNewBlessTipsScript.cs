/*
 * Fills, positions and sizes a bless tooltip panel that is bound to a MonoSkin. SetMonoSkin caches
 * the named child widgets and stores this wrapper in the skin, so GetByComponent can return the
 * same wrapper later. InitBTBlessTipUI runs each time the tip is shown. It starts a pop-in scale
 * tween, sets the title, builds one row per bless id from the tower model, clamps the panel
 * horizontally, then restarts a coroutine that resizes the panel once layout has settled. Rows
 * stay pooled in _cacheBlessItems until ClearItem drops them.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
#pragma warning disable
namespace Hot_Project
{
	public class BTNewBlessTipsScript
	{
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		public TextMeshProUGUI Text_Name;
		public GameObject BlessItem;
		public GameObject Rect_BlessContent;
		public RectTransform rectTransform;
		public RectTransform subRect;
		/// <summary>
		/// Pool of row wrappers reused across showings; only the first blessList.Count rows are
		/// active after SetBlessItems, and the rest stay hidden.
		/// </summary>
		private List<BabylonNewTipBlessItemScript> _cacheBlessItems = new List<BabylonNewTipBlessItemScript>();
		public BTNewBlessTipsScript() { }

		public BTNewBlessTipsScript(GameObject go)
		{
			MonoSkin component = go.GetComponent<MonoSkin>();
			if (component != null)
			{
				this.SetMonoSkin(component);
			}
		}

		public BTNewBlessTipsScript(MonoSkin monoSkin)
		{
			this.SetMonoSkin(monoSkin);
		}

		public void SetMonoSkin(MonoSkin monoSkin)
		{
			// Storing this in bindData is what lets GetByComponent return this same wrapper
			// instead of building a second one over the same skin.
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			this.gameObject = monoSkin.gameObject;
			this.transform = monoSkin.transform;
			this.Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
			this.BlessItem = monoSkin.GetGameObject("BlessItem");
			this.Rect_BlessContent = monoSkin.GetGameObject("Rect_BlessContent");
			this.rectTransform = monoSkin.GetComponentInMonoSkin<RectTransform>("rectTransform");
			this.subRect = monoSkin.GetComponentInMonoSkin<RectTransform>("subRect");
			this.AfterSetMonoSkin();
		}

		public void AfterSetMonoSkin()
		{
		}

		public static implicit operator bool(BTNewBlessTipsScript value)
		{
			// True only when the wrapper exists and its MonoSkin still passes Unity's object
			// check, so a wrapper whose skin was destroyed tests false.
			return value != null && value.monoSkin;
		}

		public static BTNewBlessTipsScript GetByComponent(GameObject go)
		{
			MonoSkin component = go.GetComponent<MonoSkin>();
			// Reuses the wrapper already bound to the skin, so its row pool survives repeated
			// lookups.
			if (component != null && component.bindData is BTNewBlessTipsScript)
			{
				return component.bindData as BTNewBlessTipsScript;
			}
			return new BTNewBlessTipsScript(component);
		}

		private void setEffect()
		{
			// Starts at 85% size and tweens to full size over 0.2 seconds; InOutBack overshoots
			// slightly past 1 before settling.
			this.rectTransform.localScale = new Vector2(0.85f, 0.85f);
			this.rectTransform.DOScale(1, 0.2f).SetEase(Ease.InOutBack);
		}

		public void InitBTBlessTipUI(string titleID, Vector2 position, bool istask = false)
		{
			this.setEffect();
			this.Text_Name.text = titleID;
			this.SetBlessItems();
			this.setPos(position, istask);
			// Stopping first keeps a ResetY from an earlier showing from resizing the panel with
			// stale content; it stops every coroutine on this MonoSkin, not only ResetY.
			this.monoSkin.StopAllCoroutines();
			this.monoSkin.StartCoroutine(this.ResetY());
		}

		private void SetBlessItems()
		{
			// Every pooled row is hidden first so that rows beyond the new list length stay hidden
			// when the list shrinks.
			foreach (BabylonNewTipBlessItemScript item in this._cacheBlessItems)
			{
				item.gameObject.SetActive(false);
			}
			List<int> blessList = HotSingleton<BabylonTowerNewModel>.Instance.GetBlessList();
			for (int i = 0; i < blessList.Count; i++)
			{
				BabylonNewTipBlessItemScript bindData = null;
				// Example: with 3 pooled rows and 5 bless ids, indices 0 to 2 reuse rows, while 3
				// and 4 clone BlessItem under Rect_BlessContent and join the pool.
				if (i >= this._cacheBlessItems.Count)
				{
					bindData = BabylonNewTipBlessItemScript.GetByComponent(UGUIHelper.AddChild(this.Rect_BlessContent, this.BlessItem, true));
					bindData.gameObject.SetActive(true);
					this._cacheBlessItems.Add(bindData);
				}
				else
				{
					bindData = this._cacheBlessItems[i];
					bindData.gameObject.SetActive(true);
				}
				bindData.SetItemData(i, blessList[i]);
			}
		}

		private void setPos(Vector2 position, bool istask)
		{
			// The world position is applied first and then read back as anchoredPosition, so the
			// clamp below works in the parent's anchored space.
			this.rectTransform.position = new Vector3(position.x, position.y, 0f);
			float posX = this.rectTransform.anchoredPosition.x;
			float posY = this.rectTransform.anchoredPosition.y;
			// Clamps x to plus or minus half the panel's own width and keeps y; with a width of
			// 600, an anchored x of -420 becomes -300.
			if (posX < -this.rectTransform.sizeDelta.x / 2f)
			{
				posX = -this.rectTransform.sizeDelta.x / 2f;
			}
			if (posX > this.rectTransform.sizeDelta.x / 2f)
			{
				posX = this.rectTransform.sizeDelta.x / 2f;
			}
			this.rectTransform.anchoredPosition = new Vector3(posX, posY, 0f);
		}

		private void ResetHeight()
		{
			RectTransform contentRect = this.Rect_BlessContent.GetComponent<RectTransform>();
			this.subRect.sizeDelta = new Vector2(this.subRect.sizeDelta.x, contentRect.sizeDelta.y + 50f);
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.subRect);
			this.rectTransform.sizeDelta = new Vector2(this.rectTransform.sizeDelta.x, contentRect.sizeDelta.y + 50f + 200f);
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.rectTransform);
		}

		private IEnumerator ResetY()
		{
			// Waiting for end of frame lets the layout of newly activated rows update
			// Rect_BlessContent's size before it is read.
			yield return new WaitForEndOfFrame();
			RectTransform contentRect = this.Rect_BlessContent.GetComponent<RectTransform>();
			yield return new WaitForEndOfFrame();
			// The inner frame gets the content height plus 50 and the outer panel plus 250 in
			// total; content that is 300 tall gives 350 and 550.
			this.subRect.sizeDelta = new Vector2(this.subRect.sizeDelta.x, contentRect.sizeDelta.y + 50f);
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.subRect);
			yield return new WaitForEndOfFrame();
			this.rectTransform.sizeDelta = new Vector2(this.rectTransform.sizeDelta.x, contentRect.sizeDelta.y + 50f + 200f);
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.rectTransform);
		}

		public void ClearItem()
		{
			// The pool is cleared along with the children so that SetBlessItems never reuses
			// destroyed rows.
			this._cacheBlessItems.Clear();
			UnityUtil.DestoryAllChild(this.Rect_BlessContent.transform);
		}
	}
}
