/*
 * Wraps a MonoSkin UI node as a battle unit that stands for one observer. It shows that observer's
 * Spine body, HP bar, hit flash, knock-back bounce, floating damage numbers and texts, and a death
 * sequence. SetMonoSkin must run before Init, because Init reads bodyParent and HpImage and caches
 * the body's material. A hit sets the material's _FillPhase to 1 and schedules BackPos, which
 * lifts the body. Each call to tick then lowers the body and fades the flash. The popup methods
 * share the areaSep/areaSepY cursors, which spread successive popups over a grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	public class ObserverObj : IBattleUnit
	{
		public MonoSkin monoSkin;
		/// <summary>
		/// True from playDead until normalDeadF's 1.7 s wait ends; while set, tick leaves
		/// _FillPhase alone so the death animation owns the material.
		/// </summary>
		private bool isStartDead;
		/// <summary>
		/// Resting anchored Y of bodyParent, captured at the end of Init; tick clamps back to it
		/// and BackPos lifts relative to it.
		/// </summary>
		private float npcOriginalY;
		public RectTransform damageContent;
		public RectTransform damageTextContent;
		public RectTransform bodyParent;
		private SkeletonGraphic SkenAnim;
		/// <summary>
		/// Texts now on screen; SameShowHurtText refuses a duplicate while its text is here, and
		/// each popup's completion callback removes one matching entry.
		/// </summary>
		private List<string> hurtTextContent = new List<string>();
		private GameObject bodyObj;
		public Image hpBg;
		public Image HpImage;
		/// <summary>
		/// Defaults only; Init replaces both with HpImage's laid-out size, so SetHp scales to the
		/// real bar art.
		/// </summary>
		private float TotleHpLen = 59f;
		private float TotleHpheightLen = 9f;
		private ScreenBattle battleScene;
		private BattleObserverData Data;
		/// <summary>
		/// Column cursor for the popup grid, shared by every popup method; areaSepY is the matching
		/// row cursor.
		/// </summary>
		private int areaSep;
		private int areaSepY;
		private Material material;
		/// <summary>
		/// Set to 1 while a hit flash is held at full white; tick fades the flash only when this is
		/// 0 or less.
		/// </summary>
		private int DelayColorNum;
		/// <summary>
		/// targetFrameRate / 60, used by EnemyDeadAnim to scale frame counts and per-frame steps.
		/// </summary>
		private float timeFrame;
		private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
		
		public GameObject gameObject;
		public Transform transform;

		public ObserverObj()
		{
		}

		/// <summary>
		/// With no MonoSkin on the object, every field stays null and the implicit bool conversion
		/// returns false.
		/// </summary>
		public ObserverObj(GameObject go)
		{
			MonoSkin monoSkin = go.GetComponent<MonoSkin>();
			if (monoSkin != null)
			{
				SetMonoSkin(monoSkin);
			}
		}

		public ObserverObj(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}

		/// <summary>
		/// Writing bindData first lets GetByComponent hand back this same wrapper later; the child
		/// lookups depend on the prefab's node names matching these strings.
		/// </summary>
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			this.gameObject = monoSkin.gameObject;
			this.transform = monoSkin.transform;
			damageContent = monoSkin.GetComponentInMonoSkin<RectTransform>("damageContent");
			damageTextContent = monoSkin.GetComponentInMonoSkin<RectTransform>("damageTextContent");
			bodyParent = monoSkin.GetComponentInMonoSkin<RectTransform>("bodyParent");
			hpBg = monoSkin.GetComponentInMonoSkin<Image>("hpBg");
			HpImage = monoSkin.GetComponentInMonoSkin<Image>("HpImage");
			AfterSetMonoSkin();
		}

		public void AfterSetMonoSkin()
		{

		}

		/// <summary>
		/// The monoSkin test uses UnityEngine.Object's own bool conversion, so a destroyed node
		/// also counts as false.
		/// </summary>
		public static implicit operator bool(ObserverObj value)
		{
			return value != null && value.monoSkin;
		}

		/// <summary>
		/// Reuses the wrapper already bound to the MonoSkin, so repeated lookups share its state;
		/// otherwise it binds a new one.
		/// </summary>
		public static ObserverObj GetByComponent(GameObject go)
		{
			MonoSkin monoSkin = go.GetComponent<MonoSkin>();
			if (monoSkin != null && monoSkin.bindData is ObserverObj)
			{
				return monoSkin.bindData as ObserverObj;
			}
			return new ObserverObj(monoSkin);
		}


		/// <summary>
		/// Spawns the Spine body from the pool under bodyParent, registers it for unloading, and
		/// sizes the HP bar. It applies the ShaderType effect and clears the fill so the body
		/// starts without a flash, then records the rest position.
		/// </summary>
		public void Init(BattleObserverData _data)
		{
			Data = _data;
			battleScene = (ScreenManager.GetScreen(ScreenID.Battle) as ScreenBattle);
			bodyObj = PoolInstantiater.GetPoolSpineObject(Data.Config.watcherModel, Vector3.zero, true, 4, 1);
			bodyObj.transform.localScale = new Vector3(Data.Config.watcherScale, Data.Config.watcherScale, Data.Config.watcherScale);
			bodyObj.transform.SetParent(bodyParent.transform, false);
			bodyObj.transform.localPosition = Vector3.zero;
			ReplaceAssetManager.AddUnloadPoolGameObject(_needUnload, bodyObj);
			TotleHpLen = HpImage.rectTransform.sizeDelta.x;
			TotleHpheightLen = HpImage.rectTransform.sizeDelta.y;
			SetHp();
			SkenAnim = bodyObj.GetComponentInChildren<SkeletonGraphic>();
			SkenAnim.color = Color.white;
			ShaderManager.SetEffect(SkenAnim.transform, ShaderType.改变颜色);
			material = SkenAnim.material;
			material.SetColor("_FillColor", Color.white);
			material.SetFloat("_FillPhase", 0f);
			// Read after the body is placed, so tick and BackPos measure from the layout's own
			// resting height.
			npcOriginalY = bodyParent.anchoredPosition.y;
		}

		private void playStarAnim()
		{
		}

		/// <summary>
		/// Example: 30 HP of 120 with a 59-wide bar gives 30 / 120 × 59 = 14.75. The width only
		/// changes for enemy data; otherwise the bar keeps its size.
		/// </summary>
		public void SetHp()
		{
			if (Data != null)
			{
				float x = (float)Data.getHp() * 1f / (float)Data.getMaxHp() * TotleHpLen;
				if (Data.IsEnemy)
				{
					HpImage.rectTransform.sizeDelta = new Vector2(x, TotleHpheightLen);
				}
			}
		}

		/// <summary>
		/// Per call, the body drops 3 units until it reaches npcOriginalY; for example, 10 above
		/// goes 7, 4, 1 and then clamps to 0. The flash fades 0.3 per call, 1 → 0.7 → 0.4 → 0.1 →
		/// clamped to 0, so it ends on the fourth call.
		/// </summary>
		public void tick()
		{
			if (npcOriginalY < bodyParent.anchoredPosition.y)
			{
				float y = bodyParent.anchoredPosition.y - 3f;
				bodyParent.anchoredPosition = new Vector2(bodyParent.anchoredPosition.x, y);
				if (bodyParent.anchoredPosition.y <= npcOriginalY)
				{
					bodyParent.anchoredPosition = new Vector2(bodyParent.anchoredPosition.x, npcOriginalY);
				}
			}
			if (!isStartDead && DelayColorNum <= 0)
			{
				float @float = material.GetFloat("_FillPhase");
				if (@float > 0f)
				{
					@float -= 0.3f;
					material.SetFloat("_FillPhase", @float);
					if (@float <= 0f)
					{
						material.SetFloat("_FillPhase", 0f);
					}
				}
			}
		}

		/// <summary>
		/// Shows the number popup and flash first; the text popup follows only for a non-empty
		/// damageText.
		/// </summary>
		public void commonHurt(int realDamage, int damage, CommonAttackContext callback, string damageText = null, string damageSkin = null)
		{
			CommonHurtSame(realDamage, damage, callback, damageText, damageSkin);
			if (!string.IsNullOrEmpty(damageText))
			{
				showHurtText(damageText, damageSkin);
			}
		}

		/// <summary>
		/// Divides damageContent into 3 columns × 4 rows. With a 300×200 area, cells are 100×50, so
		/// areaSep 1 and areaSepY 2 place the popup at x in [50, 150) and y in [100, 150).
		/// </summary>
		private void CommonHurtSame(int realDamage, int damage, CommonAttackContext callback, string damageText = null, string damageSkin = null)
		{
			if (bodyParent == null)
			{
				return;
			}
			// Runs one frame later, so the lift starts after this frame's tick.
			UnityUtil.SetFrameOut(1, BackPos);
			material.SetFloat("_FillPhase", 1f);
			if (damage > 0)
			{
				int columnCount = 3;
				int rowCount = 4;
				float cellWidth = damageContent.sizeDelta.x / (float)columnCount;
				float cellHeight = damageContent.sizeDelta.y / (float)rowCount;
				DamageUI freeDamageUIItem = BattlePreLoadRes.getFreeDamageUIItem(DamageUI.commonSkin);
				float posX = (float)areaSep * cellWidth + UnityEngine.Random.Range(0f, cellWidth) - 50f;
				float posY = (float)areaSepY * cellHeight + UnityEngine.Random.Range(0f, cellHeight);
				freeDamageUIItem.transform.SetParent(damageContent);
				freeDamageUIItem.rectTransform.localScale = new Vector3(1f, 1f, 1f);
				freeDamageUIItem.rectTransform.anchoredPosition = new Vector2(posX, posY);
				// The popup is first placed under damageContent to get its world position. It is
				// then moved under the shared hurtTextGroup and given that position back, so it
				// stays at the same spot on screen.
				Vector2 position = new Vector2(freeDamageUIItem.rectTransform.position.x, freeDamageUIItem.rectTransform.position.y);
				freeDamageUIItem.transform.SetParent(battleScene.hurtTextGroup);
				freeDamageUIItem.rectTransform.position = position;
				freeDamageUIItem.show(damage.ToString(), damageSkin, null, "");
				RefreshHp(0);
				// The column cycles 0, 1, 2; the row steps by 1 or 2 modulo 4, so consecutive
				// popups avoid the same cell.
				areaSep = (areaSep + 1) % columnCount;
				areaSepY = (areaSepY + 1 + UnityEngine.Random.Range(0, 2)) % rowCount;
			}
		}

		/// <summary>
		/// When the text is already showing, no popup is made but callbackComplete still runs.
		/// Otherwise the popup keeps damageTextContent's x, and only its row (3 rows here) comes
		/// from the shared row cursor.
		/// </summary>
		public void showHurtText(string damageText, string damageSkin, bool repeat = false, Action callbackComplete = null)
		{
			DamageUI damageUI = SameShowHurtText(damageText, damageSkin, repeat);
			if (damageUI == null)
			{
				EventHelper.Instance.Do(callbackComplete);
				return;
			}
			int columnCount = 3;
			int rowCount = 3;
			float cellWidth = damageTextContent.sizeDelta.x / (float)columnCount;
			float cellHeight = damageTextContent.sizeDelta.y / (float)rowCount;
			_ = areaSep;
			UnityEngine.Random.Range(0f, cellWidth);
			float posY = (float)areaSepY * cellHeight + UnityEngine.Random.Range(0f, cellHeight);
			damageUI.transform.SetParent(damageTextContent);
			damageUI.rectTransform.localScale = new Vector3(1f, 1f, 1f);
			damageUI.rectTransform.anchoredPosition = new Vector2(damageTextContent.anchoredPosition.x, posY);
			Vector2 position = new Vector2(damageUI.rectTransform.position.x, damageUI.rectTransform.position.y);
			damageUI.transform.SetParent(battleScene.hurtTextGroup);
			damageUI.rectTransform.position = position;
			areaSep = (areaSep + 1) % columnCount;
			areaSepY = (areaSepY + 1 + UnityEngine.Random.Range(0, 2)) % rowCount;
			EventHelper.Instance.Do(callbackComplete);
		}

		/// <summary>
		/// Unless repeat is true, a text already in hurtTextContent returns null. Each popup's
		/// completion callback removes the first equal entry, so with repeat, two identical texts
		/// clear one entry per finished popup.
		/// </summary>
		private DamageUI SameShowHurtText(string damageText, string damageSkin, bool repeat = false)
		{
			if (!repeat)
			{
				for (int i = 0; i < hurtTextContent.Count; i++)
				{
					if (hurtTextContent[i] == damageText)
					{
						return null;
					}
				}
			}
			hurtTextContent.Add(damageText);
			DamageUI freeDamageUIItem = BattlePreLoadRes.getFreeDamageUIItem(DamageUI.commonSkin);
			freeDamageUIItem.show(damageText, damageSkin, delegate
			{
				int shownIndex = -1;
				for (int j = 0; j < hurtTextContent.Count; j++)
				{
					if (hurtTextContent[j] == damageText)
					{
						shownIndex = j;
						break;
					}
				}
				if (shownIndex != -1)
				{
					hurtTextContent.RemoveAt(shownIndex);
				}
			}, "");
			return freeDamageUIItem;
		}

		/// <summary>
		/// Needs hurtInterval to have at least hurtAmount entries, and so does a non-empty cutTime.
		/// Example: hurtAmount 2, intervals {0, 200}, damageTime 300 gives a flash now, another at
		/// 0.2 s and the number at 0.3 s.
		/// </summary>
		public void skillHurt(ConfImpact confImpact, int hurtAmount, int[] hurtInterval, int damageTime, int damage, int realDamage, Action callBack = null, Action effctCallBack = null, string damageIcon = "", string textFont = "")
		{
			float hurtTime = 0f;
			for (int i = 0; i < hurtAmount; i++)
			{
				if (confImpact.cutTime.Length != 0)
				{
					hurtTime = confImpact.cutTime[i];
				}
				int interval = hurtInterval[i];
				if (interval == 0)
				{
					hurtEffect(hurtTime);
				}
				else
				{
					TimeUtil.SetTimeOut((float)interval / 1000f, delegate
					{
						hurtEffect(hurtTime);
					});
				}
			}
			TimeUtil.SetTimeOut((float)damageTime / 1000f, delegate
			{
				// damage of -1 or less, or dispersed data, skips the popup but still runs
				// callBack.
				if (!Data.IsBeDispersed && damage > -1)
				{
					showDamageUI(realDamage, damage, callBack, damageIcon, false, textFont);
				}
				else
				{
					EventHelper.Instance.Do(callBack);
				}
				// With no hit count, a single flash plays when the number is due, held for
				// cutTime[0] when that array has entries.
				if (hurtAmount == 0)
				{
					if (confImpact.cutTime.Length != 0)
					{
						hurtTime = confImpact.cutTime[0];
					}
					hurtEffect(hurtTime);
				}
			});
		}

		/// <summary>
		/// Tweens the body to npcOriginalY + BACK_LENGTH over 0.03 s; tick then lowers it 3 units
		/// per call back to rest.
		/// </summary>
		private void BackPos()
		{
			if (bodyParent == null)
			{
				return;
			}
			float backY = npcOriginalY + EnemyItem.BACK_LENGTH;
			bodyParent.DOAnchorPos(new Vector2(bodyParent.anchoredPosition.x, backY), 0.03f);
		}

		/// <summary>
		/// hitTime is in milliseconds: the flash stays at full for that long before tick may fade
		/// it, and 0 lets the fade begin on the next tick.
		/// </summary>
		private void hurtEffect(float hitTime)
		{
			if (bodyParent == null)
			{
				return;
			}
			UnityUtil.SetFrameOut(1, BackPos);
			material.SetFloat("_FillPhase", 1f);
			if (hitTime > 0f)
			{
				DelayColorNum = 1;
				UnityUtil.DelayTimeCall(hitTime / 1000f, monoSkin, delegate
				{
					DelayColorNum = 0;
				});
			}
			else
			{
				DelayColorNum = 0;
			}
		}

		/// <summary>
		/// Refreshes HP and runs callBack before any popup, so callers go on even for zero damage.
		/// The popup uses textFont when given and the common skin otherwise, and passes buffImage
		/// through.
		/// </summary>
		public void showDamageUI(int realDamage, int damage, Action callBack = null, string buffImage = "", bool isBuff = false, string textFont = "")
		{
			if (damageContent == null)
			{
				return;
			}
			RefreshHp();
			EventHelper.Instance.Do(callBack);
			if (damage > 0)
			{
				int columnCount = 3;
				int rowCount = 4;
				float cellWidth = damageContent.sizeDelta.x / (float)columnCount;
				float cellHeight = damageContent.sizeDelta.y / (float)rowCount;
				DamageUI freeDamageUIItem = BattlePreLoadRes.getFreeDamageUIItem(DamageUI.commonSkin);
				float posX = (float)areaSep * cellWidth + UnityEngine.Random.Range(0f, cellWidth) - 50f;
				float posY = (float)areaSepY * cellHeight + UnityEngine.Random.Range(0f, cellHeight);
				freeDamageUIItem.transform.SetParent(damageContent);
				freeDamageUIItem.rectTransform.localScale = new Vector3(1f, 1f, 1f);
				freeDamageUIItem.rectTransform.anchoredPosition = new Vector2(posX, posY);
				Vector2 position = new Vector2(freeDamageUIItem.rectTransform.position.x, freeDamageUIItem.rectTransform.position.y);
				// SetParent below keeps world position by default, so the popup stays where
				// damageContent's grid placed it.
				freeDamageUIItem.rectTransform.position = position;
				areaSep = (areaSep + 1) % columnCount;
				areaSepY = (areaSepY + 1 + UnityEngine.Random.Range(0, 2)) % rowCount;
				freeDamageUIItem.transform.SetParent(battleScene.hurtTextGroup);
				freeDamageUIItem.show(damage.ToString(), string.IsNullOrEmpty(textFont) ? DamageUI.commonSkin : textFont, null, buffImage);
			}
		}

		/// <summary>
		/// Waits delayTime milliseconds with the delay tied to monoSkin; textFont isn't forwarded,
		/// so the delayed popup uses the common skin.
		/// </summary>
		public void showDamageUIWithDelayTime(int realDamage, int damage, Action callBack = null, string buffImage = "", bool isBuff = false, int delayTime = 0)
		{
			if (damageContent == null)
			{
				return;
			}
			UnityUtil.DelayTimeCall((float)delayTime / 1000f, monoSkin, delegate
			{
				showDamageUI(realDamage, damage, callBack, buffImage, isBuff);
			});
		}

		public void skillRecover(int damage, float delay, Action callBack = null, string buffImage = "", float hitTime = 0f, string lableType = "huixue_fnt", bool isBuff = true)
		{
		}

		/// <summary>
		/// Flashes only, with no lift, and only for a positive hitTime; the hold works as in
		/// hurtEffect.
		/// </summary>
		public void ShowWhiteColor(float hitTime)
		{
			if (!(hitTime <= 0f))
			{
				material.SetFloat("_FillPhase", 1f);
				if (hitTime > 0f)
				{
					DelayColorNum = 1;
					UnityUtil.DelayTimeCall(hitTime / 1000f, monoSkin, delegate
					{
						DelayColorNum = 0;
					});
				}
				else
				{
					DelayColorNum = 0;
				}
			}
		}

		public int getHp()
		{
			// The cast truncates any fractional HP toward zero.
			return (int)Data.getHp();
		}

		public void RefreshHp(int cutCurHp = 0,bool isForceRefreshHpUI = false)
		{
			SetHp();
		}

		/// <summary>
		/// After the popup and flash, HP at or below 0 starts the death movie through the data
		/// object.
		/// </summary>
		public void buffHurt(int realDamage, int damage, Action callBack = null, string buffImage = "", float hurtTime = 0f, bool isbuff = true)
		{
			showDamageUI(realDamage, damage, callBack, buffImage, true);
			hurtEffect(hurtTime);
			if (Data.getHp() <= 0)
			{
				Data.PlayDeadMovie();
			}
		}

        public RectTransform GetMinionGroup()
        {
			return null;
        }

        public void SaveOtherOldPos()
        {
        }

        public void RefreshOtherPos(IBattleUnit item)
        {
        }

        public void RefreshMana()
        {
        }

		public void RefreshManaMax(int maxPower)
        {

        }

        public void RefreshMaxPowerState()
        {

        }

        public void EnterHiding()
        {
        }

        public void ReturnNormal()
        {
        }

        public void RefreshMaxHp()
        {
        }

        /// <summary>
        /// Unity's null check skips an already destroyed node.
        /// </summary>
        public void SetDead()
		{
			if (gameObject)
			{
				hpBg.gameObject.SetActive(false);
				playDead();
			}
		}

		public void DeadAnimEnd()
		{
			if(this==null || gameObject ==null)
			{
				return;
			}
			UnityEngine.Object.Destroy(gameObject);
		}

        public void AttackEndAction(Action callBack)
        {
			EventHelper.Instance.Do(callBack);
		}

        #region 观察者死亡动画

        /// <summary>
        /// isStartDead is set before the death sequence starts, so tick stops fading the flash
        /// while EnemyDeadAnim drives it.
        /// </summary>
        public void playDead(CallBackContext callBack = null)
		{
			Log.Info("开始播放观察者死亡动画");
			isStartDead = true;
			normolDead(callBack);
			MatchEffectManager.PlayDeadEffect(Data.getSkillEndPoint(), delegate
			{
			});
		}

		/// <summary>
		/// The coroutine and delayed call run on monoSkin. After 0.6 s the second effect plays at
		/// the body's position and the HP fill hides.
		/// </summary>
		private void normolDead(CallBackContext callBack = null)
		{
			monoSkin.StartCoroutine(normalDeadF(callBack));
			SoundManager.Instance.PlaySound(26);
			UnityUtil.DelayTimeCall(0.6f, monoSkin, delegate
			{
				MatchEffectManager.PlayDeadWuEffect(bodyObj.transform.position, delegate
				{
				});
				HpImage.gameObject.SetActive(false);
			});
		}

		/// <summary>
		/// EnemyDeadAnim runs alongside this wait. After 1.7 s the callback runs and tick may fade
		/// again; the node is destroyed and the data leaves its parent's list only if HP is still 0
		/// or less.
		/// </summary>
		private IEnumerator normalDeadF(CallBackContext callBack)
		{
			monoSkin.StartCoroutine(EnemyDeadAnim());
			yield return new WaitForSeconds(1.7f);
			if (callBack != null)
			{
				callBack.doCallBack();
			}
			isStartDead = false;
			if (Data.getHp() <= 0)
			{
				UnityEngine.Object.Destroy(gameObject);
				Data.GetGodFather().DeadObserverDataList.Remove(Data);
				// Destroy takes effect at the end of the frame, so this transform is still usable
				// here.
				transform.localScale = Vector3.zero;
			}
		}

		/// <summary>
		/// At targetFrameRate 60, timeFrame is 1: one frame of full white, 6 frames of fill from 0
		/// to about 0.83, and 12 frames fading green and blue toward red. Then 22 frames fade red
		/// and alpha toward 0. At 30, the counts become 3, 6 and 11 with doubled steps, so the
		/// timing stays the same. At the default -1, every count rounds to 0 and the animation ends
		/// on solid red.
		/// </summary>
		private IEnumerator EnemyDeadAnim()
		{
			WaitForEndOfFrame w = new WaitForEndOfFrame();
			timeFrame = Application.targetFrameRate / 60f;
			material.SetFloat("_FillPhase", 1f);
			material.SetColor("_FillColor", Color.white);
			int count = 2;
			yield return w;
			material.SetFloat("_FillPhase", 0f);
			material.SetColor("_FillColor", Color.white);
			float vv = 0f;
			count = Mathf.CeilToInt(6f * timeFrame);
			while (count-- > 0)
			{
				material.SetFloat("_FillPhase", vv);
				vv += 0.166f / timeFrame;
				yield return w;
			}
			material.SetFloat("_FillPhase", 1f);
			count = Mathf.CeilToInt(12f * timeFrame);
			vv = 1f;
			while (count-- > 0)
			{
				material.SetColor("_FillColor", new Color(1f, vv, vv, 1f));
				vv -= 0.0833f / timeFrame;
				yield return w;
			}
			material.SetColor("_FillColor", new Color(1f, 0f, 0f, 1f));
			count = Mathf.CeilToInt(22f * timeFrame);
			vv = 1f;
			while (count-- > 0)
			{
				material.SetColor("_FillColor", new Color(vv, 0f, 0f, vv));
				vv -= 0.046f / timeFrame;
				yield return w;
			}
		}

        #endregion

        public void PlayTargetEffect(TargetEffectType type)
        {
		}

        public void SetHpUIColor(Color color, bool isReset)
        {

        }
	}
}
