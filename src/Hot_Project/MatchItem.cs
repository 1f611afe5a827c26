/*
 * Drives one tile of a match-three battle board. It binds to a MonoSkin's child images and places
 * the tile on the grid from OrderX and OrderY. It picks the tile sprite from type, level and
 * whichever special role is attached: dragon-slayer gem, resonance gem, pumpkin, dream cell or
 * special gem. Setting _Type runs fillBit, which positions the tile and calls FillBit2 to redraw
 * it, while the ChangeTo* methods swap the special role and hand back a deferred redraw.
 * Enhancement setters reveal arrow and icon markers after a delay through timers that OnHide and
 * later calls cancel, and the neighbour scans read other tiles from SysModel to find runs of three
 * for matching and for the PlaySuperBoom line effects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Hot_Project;
using Hot_Project.BattleLogic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
namespace Hot_Project
{
	/// <summary>
	/// gameObject and transform are plain fields filled by SetMonoSkin from the bound MonoSkin; the
	/// implicit bool operator near the end is true only while that skin is alive.
	/// </summary>
	public class MatchItem : SkillPoint
	{
		/// <summary>
		/// A tile counts as a dream cell whenever dreamCell is set, whatever that data holds.
		/// </summary>
		public bool IsDreamCell => dreamCell != null;

		public Image ImageAddAtk;

		public Image ImageLowAtk;

		public Image ImageAddAtk1;

		/// <summary>
		/// When false, FillBit2 draws the level-1 sprite of the type and neither releases nor
		/// creates the background effect; refreshBit, refreshBitNoPos and four of the ChangeTo*
		/// methods set it back to true.
		/// </summary>
		public bool IsRealChange = true;

		public Image jewel;

		public Image JewelImage_Add;

		public Image SelectImg;

		public int _type;

		public int unitId;

		public MatchItemData dreamCell;

		public RectTransform ImgParent;

		public GameObject SupoterEffect;

		/// <summary>
		/// Grid column and row of this tile; fillBit turns them into an anchored position and the
		/// neighbour scans use them to stop at the tile's own cell.
		/// </summary>
		public int OrderX;

		public int OrderY;

		public bool Checked;

		public int isOldSpicelChange;

		/// <summary>
		/// Assigned only in fillBit, so the neighbour scans and the GetLeftOne-style lookups need
		/// _Type to have been set at least once before they run.
		/// </summary>
		private SysModel sysModel;

		/// <summary>
		/// Tiles collected by AddSuperBoomItem for the next PlaySuperBoom; duplicates are refused
		/// and the list is emptied after each play.
		/// </summary>
		private List<MatchItem> superBoomArr = new List<MatchItem>();

		/// <summary>
		/// Index 0 colours a friendly pumpkin's round counter and index 1 an enemy one; special
		/// gems always use index 1.
		/// </summary>
		private string[] _pumpkinRoundColor = new string[2] { "#51DD5B", "#EC2C2E" };

		public RectTransform _rectTransform;

		public GameObject shandianBallObj;

		/// <summary>
		/// Mirror object kept in step with _type, Level and baoshiObj through their setters.
		/// </summary>
		public MatchItemHotProxy hotProxy;

		/// <summary>
		/// Setting the type also updates hotProxy and runs fillBit, which re-snaps the tile to its
		/// grid cell and redraws it; assigning _type directly, as several methods below do, skips
		/// both.
		/// </summary>
		public int _Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
				hotProxy._type = value;
				fillBit();
			}
		}

		public int SpecilSoundId = 0;

		public Image imgMyGem;

		public Image imgEnemyGem;

		public Image imgMySpecialGem;

		public Image imgEnemySpecialGem;

		private MatchItemData _miData = null;

		public Image Img_AddPower;

		public Image Img_LowPower;

		public Image Img_BuffAddLayer;

		public Image imgMyResonanceGem;

		public Image imgEnemyResonanceGem;

		private MatchItemData _resonanceData = null;

		public Image Img_EnhanceGem;

		public Image Img_EnhanceSpecialGem;

		public GameObject goRound;

		public TextMeshProUGUI txtRound;

		/// <summary>
		/// Off-screen parking spot used by OnHide; a tile sitting exactly here is treated as
		/// already hidden.
		/// </summary>
		private Vector3 _poolPos = new Vector3(2000f, 2000f, 0f);

		// 技能牌增幅相关属性
		private int enhanceAtk = 0;
		private int enhanceAtkType = 0;
		private bool isSpecialGemEnhanced = false;
		private string enhanceSpecialGemBuffIcon = null;
		private int enhancePowerAdd4Hero = 0;
		public List<int> buffAddLayer4Hero = null;
		public List<int> buffAddLayer4Monster = null;

		public Animator animator = null;

		/// <summary>
		/// Collects the icon types loaded by FillBit2 so OnDestroy can release them in one call.
		/// </summary>
		private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

		/// <summary>
		/// Anchored x recorded by the first FillBit2 that finds it still at 0; GetOldPosX returns
		/// it.
		/// </summary>
		private float OldPosX;

		private Tweener tt;
		private Sequence s;
		private Sequence sColor;

		/// <summary>
		/// Pending timers for the delayed marker reveals; each is stopped before a new one replaces
		/// it, and OnHide stops all five.
		/// </summary>
		private Coroutine _showArrowC = null;
		private Coroutine _showArrowP = null;
		private Coroutine _showArrowBuffLayer = null;
		private Coroutine _showArrowEhanceDragon = null;
		private Vector3 _preLocalPos = Vector3.zero;
		private Vector3 _preWorldPos = Vector3.zero;
		private MatchItemData _pumpkinData = null;
		private int _level = 0;
		/// <summary>
		/// Scratch lists reused by GetCurList; the list it returns is overwritten by the next call,
		/// so callers that keep results must copy them.
		/// </summary>
		private List<MatchItem> _curList = new List<MatchItem>();
		private List<MatchItem> _curListCol = new List<MatchItem>();
		private MatchItemData _specialGemData = null;
		private Coroutine _showArrowEnhanceSpecialGem = null;
		private List<MatchItem> _curListRow = new List<MatchItem>();
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		/// <summary>
		/// Setting Level also updates hotProxy but does not redraw; FillBit2 must follow for the
		/// sprite to change.
		/// </summary>
		public int Level
		{
			get { return _level; }
			set
			{
				_level = value;
				hotProxy.Level = _level;
			}
		}

		/// <summary>
		/// The getter never returns null: when nothing is stored it creates and keeps an empty
		/// MatchItemData, so reading MIData after clearing _miData leaves a fresh object behind.
		/// The setter ignores a repeat of the stored object, shows the friend or enemy gem marker
		/// and redraws for those two owners, and always hides the special-gem markers.
		/// </summary>
		public MatchItemData MIData
		{
			get
			{
				if (_miData == null)
				{
					_miData = new MatchItemData();
				}
				return _miData;
			}
			set
			{
				if (value == _miData)
				{
					return;
				}
				_miData = value;
				if (value != null)
				{
					switch (value.GemType)
					{
						case DragonSlayerGemType.Friend:
							imgMyGem.gameObject.SetActive(true);
							imgEnemyGem.gameObject.SetActive(false);
							FillBit2();
							break;
						case DragonSlayerGemType.Enemy:
							imgEnemyGem.gameObject.SetActive(true);
							imgMyGem.gameObject.SetActive(false);
							FillBit2();
							break;
						default:
							imgMyGem.gameObject.SetActive(false);
							imgEnemyGem.gameObject.SetActive(false);
							break;
					}
				}
				else
				{
					imgMyGem.gameObject.SetActive(false);
					imgEnemyGem.gameObject.SetActive(false);
				}
				imgMySpecialGem.gameObject.SetActive(false);
				imgEnemySpecialGem.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Same lazy getter and marker logic as MIData, using the resonance marker images; unlike
		/// MIData the setter leaves the special-gem markers alone.
		/// </summary>
		public MatchItemData ResonanceData
		{
			get
			{
				if (_resonanceData == null)
				{
					_resonanceData = new MatchItemData();
				}
				return _resonanceData;
			}
			set
			{
				if (value == _resonanceData)
				{
					return;
				}
				_resonanceData = value;
				if (value != null)
				{
					switch (value.GemType)
					{
						case DragonSlayerGemType.Friend:
							imgMyResonanceGem.gameObject.SetActive(true);
							imgEnemyResonanceGem.gameObject.SetActive(false);
							FillBit2();
							break;
						case DragonSlayerGemType.Enemy:
							imgEnemyResonanceGem.gameObject.SetActive(true);
							imgMyResonanceGem.gameObject.SetActive(false);
							FillBit2();
							break;
						default:
							imgMyResonanceGem.gameObject.SetActive(false);
							imgEnemyResonanceGem.gameObject.SetActive(false);
							break;
					}
				}
				else
				{
					imgMyResonanceGem.gameObject.SetActive(false);
					imgEnemyResonanceGem.gameObject.SetActive(false);
				}
			}
		}

		public GameObject baoshiObj
		{
			get { return hotProxy.baoshiObj; }
			set
			{
				hotProxy.baoshiObj = value;
			}
		}

		/// <summary>
		/// Round-change callback for pumpkins; the implicit bool check returns early once the
		/// MonoSkin is destroyed, so a late event from the data does not reach destroyed UI. It
		/// prints the round as given, without the enemy offset that ChangeToPumpkin applies.
		/// </summary>
		private void OnRundChange(int i)
		{
			if (!this)
			{
				return;
			}
			Color color;
			ColorUtility.TryParseHtmlString(PumpkinData.Father.IsEnemy ? _pumpkinRoundColor[1] : _pumpkinRoundColor[0], out color);
			txtRound.color = color;
			txtRound.SetText(i.ToString());
		}

		/// <summary>
		/// Special-gem counterpart of OnRundChange; the counter always takes the colour at index 1.
		/// </summary>
		private void OnSpecialGemRundChange(int i)
		{
			if (!this)
			{
				return;
			}
			Color color;
			ColorUtility.TryParseHtmlString(_pumpkinRoundColor[1], out color);
			txtRound.color = color;
			txtRound.SetText(i.ToString());
		}

		/// <summary>
		/// 当前技能牌的增幅值
		/// </summary>
		public int EnhanceAtk
		{
			get { return enhanceAtk; }
		}

		public int EnhanceAtkType
		{
			get { return enhanceAtkType; }
		}

		public bool IsSpecialGemEnhanced
		{
			get { return isSpecialGemEnhanced; }
		}

		public string EnhanceSpecialGemBuffIcon
		{
			get { return enhanceSpecialGemBuffIcon; }
		}

		/// <summary>
		/// 英雄相关的释放法力值增幅
		/// </summary>
		public int EnhancePowerAdd4Hero
		{
			get { return enhancePowerAdd4Hero; }
		}

		/// <summary>
		/// Resets the per-tile visuals after binding: scales back to 1, hides every enhancement
		/// arrow, applies the BrokenMask effect with a half-alpha tint to the hint image, and
		/// points hotProxy back at this instance.
		/// </summary>
		private void BeforeInit()
		{
			SpecilSoundId = 0;

			IsRealChange = true;
			isOldSpicelChange = 0;

			_rectTransform = gameObject.GetComponent<RectTransform>();
			_rectTransform.localScale = new Vector3(1f, 1f, 1f);

			ImgParent.localScale = new Vector3(1f, 1f, 1f);

			ImageAddAtk.gameObject.SetActive(false);

			ImageAddAtk1.gameObject.SetActive(false);

			ImageLowAtk.gameObject.SetActive(false);

			Img_AddPower.gameObject.SetActive(false);

			Img_LowPower.gameObject.SetActive(false);

			Img_BuffAddLayer.gameObject.SetActive(false);

			ShaderManager.SetEffect(JewelImage_Add.transform, ShaderType.BrokenMask);
			JewelImage_Add.material.SetColor("_TintColor", new Color(1, 1, 1, 0.5f));

			hotProxy.bindData = this;
		}

		/// <summary>
		/// 设置技能牌的增幅效果
		/// </summary>
		/// <param name="value"></param>
		public void SetEnhanceAtk(int value, float effectDelay, int enhanceType = 0)
		{
			// A zero or negative delay becomes 0.1 s, so reveals always go through a timer.
			if (effectDelay <= 0)
			{
				effectDelay = 0.1f;
			}
			// Only a change of sign alters the markers: 0 to 5 schedules the up arrow, 5 to 8
			// changes nothing visible, 8 to -3 schedules the down arrow, and -3 to 0 hides all
			// three at once. enhanceType 3 picks ImageAddAtk1 instead of ImageAddAtk.
			int old = enhanceAtk;
			enhanceAtk = value;
			enhanceAtkType = enhanceType;

			// Cancels a pending show from an earlier call when the sign changes, so a late timer
			// cannot override the new value.
			if (_showArrowC != null && Math.Sign(enhanceAtk) != Math.Sign(old))
			{
				monoSkin.StopCoroutine(_showArrowC);
			}

			if (enhanceAtk == 0 && old != 0)
			{
				ImageAddAtk.gameObject.SetActive(false);
				ImageLowAtk.gameObject.SetActive(false);
				ImageAddAtk1.gameObject.SetActive(false);
			}
			else if (enhanceAtk > 0 && old <= 0)
			{
				// The callback reads enhanceAtkType when it fires, so a later call that changes
				// only the type before the delay ends still decides which up arrow appears.
				_showArrowC = UnityUtil.SetTimeOut(effectDelay, delegate
				{
					if (enhanceAtkType == 3)
					{
						ImageAddAtk1.gameObject.SetActive(true);
						ImageAddAtk.gameObject.SetActive(false);
						ImageLowAtk.gameObject.SetActive(false);
					}
					else
					{
						ImageAddAtk.gameObject.SetActive(true);
						ImageLowAtk.gameObject.SetActive(false);
						ImageAddAtk1.gameObject.SetActive(false);
					}
				});
			}
			else if (enhanceAtk < 0 && old >= 0)
			{
				_showArrowC = UnityUtil.SetTimeOut(effectDelay, delegate
				{
					ImageAddAtk.gameObject.SetActive(false);
					ImageAddAtk1.gameObject.SetActive(false);
					ImageLowAtk.gameObject.SetActive(true);
				});
			}
		}

		/// <summary>
		/// 设置技能相关英雄附加的Mana增幅效果
		/// </summary>
		/// <param name="manaAdd4Hero"></param>
		/// <param name="effectDelay"></param>
		public void SetEnhancePowerAdd(int manaAdd4Hero, float effectDelay)
		{
			if (effectDelay <= 0)
			{
				effectDelay = 0.1f;
			}
			// Same sign-change rule as SetEnhanceAtk for the mana markers: 0 to 2 schedules
			// Img_AddPower, 2 to 4 leaves it, 4 to 0 hides both at once.
			int old = enhancePowerAdd4Hero;
			enhancePowerAdd4Hero = manaAdd4Hero;

			if (_showArrowP != null && Math.Sign(enhancePowerAdd4Hero) != Math.Sign(old))
			{
				monoSkin.StopCoroutine(_showArrowP);
			}

			if (enhancePowerAdd4Hero == 0 && old != 0)
			{
				Img_AddPower.gameObject.SetActive(false);
				Img_LowPower.gameObject.SetActive(false);
			}
			else if (enhancePowerAdd4Hero > 0 && old <= 0)
			{
				_showArrowP = UnityUtil.SetTimeOut(effectDelay, delegate
				{
					Img_AddPower.gameObject.SetActive(true);
					Img_LowPower.gameObject.SetActive(false);
				});
			}
			else if (enhancePowerAdd4Hero < 0 && old >= 0)
			{
				_showArrowP = UnityUtil.SetTimeOut(effectDelay, delegate
				{
					Img_AddPower.gameObject.SetActive(false);
					Img_LowPower.gameObject.SetActive(true);
				});
			}
		}

		/// <summary>
		/// 设置技能相关英雄和怪物的BUFF层数增幅效果
		/// </summary>
		/// <param name="add4Hero"></param>
		/// <param name="add4Monster"></param>
		/// <param name="effectDelay"></param>
		public void SetEnhanceBuffAddLayer(List<int> add4Hero, List<int> add4Monster, float effectDelay)
		{
			if (effectDelay <= 0)
			{
				effectDelay = 0.1f;
			}
			// Stores both lists as given and always cancels a pending reveal; the marker shows
			// after the delay when either list has an entry, and hides at once when both are null
			// or empty.
			buffAddLayer4Hero = add4Hero;
			buffAddLayer4Monster = add4Monster;

			if (_showArrowBuffLayer != null)
			{
				monoSkin.StopCoroutine(_showArrowBuffLayer);
			}

			if ((add4Hero == null || add4Hero.Count == 0) && (add4Monster == null || add4Monster.Count == 0))
			{
				Img_BuffAddLayer.gameObject.SetActive(false);
			}
			else
			{
				_showArrowBuffLayer = UnityUtil.SetTimeOut(effectDelay, delegate
				{
					Img_BuffAddLayer.gameObject.SetActive(true);
				});
			}
		}

		/// <summary>
		/// Resolves the position to a battle human through BattleManager and stores it on the gem
		/// data. The icon is scheduled only when this tile is a dragon-slayer gem; otherwise the
		/// stored human is cleared again. A null position hides the icon immediately.
		/// </summary>
		public void SetEnhanceDragonSlayer(BattleUnitPos enhanceDragonHuman, float effectDelay)
		{
			if (effectDelay <= 0)
			{
				effectDelay = 0.1f;
			}
			if (_miData != null)
			{
				_miData.EnhanceDragonHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(enhanceDragonHuman);
			}

			if (_showArrowEhanceDragon != null)
			{
				monoSkin.StopCoroutine(_showArrowEhanceDragon);
			}

			if (enhanceDragonHuman == null)
			{
				Img_EnhanceGem.gameObject.SetActive(false);
			}
			else
			{
				if (MIData != null && MIData.GemType != DragonSlayerGemType.None)
				{
					_showArrowEhanceDragon = UnityUtil.SetTimeOut(effectDelay, delegate
					{
						// Re-checked when the timer fires because ClearGemData or a ChangeTo* call
						// may have removed the gem data or its human during the delay.
						if (_miData == null || _miData.EnhanceDragonHuman == null)
						{
							return;
						}
						string gemIconName = MIData.EnhanceDragonHuman.GetEnhanceDragonSlayerIconName();
                        // An empty icon name keeps the previous sprite but still shows the image.
                        if (!string.IsNullOrEmpty(gemIconName))
                        {
							Img_EnhanceGem.sprite = ReplaceAssetManager.LoadSprite(IconType.Buff, gemIconName);
						}
						Img_EnhanceGem.gameObject.SetActive(true);
					});
				}
				else
				{
					if (_miData != null)
                    {
						_miData.EnhanceDragonHuman = null;
					}
				}
			}
		}

		/// <summary>
		/// Re-shows the icon from the human already stored on the gem data without resolving a new
		/// one, for example after OnHide hid the marker; with no gem data or no stored human the
		/// icon is hidden.
		/// </summary>
		public void RefreshEnhanceDragonSlayer(float effectDelay)
		{
			if (effectDelay <= 0)
			{
				effectDelay = 0.1f;
			}
			if (_showArrowEhanceDragon != null)
			{
				monoSkin.StopCoroutine(_showArrowEhanceDragon);
			}
			if (_miData != null)
			{
				if (_miData.EnhanceDragonHuman == null)
				{
					Img_EnhanceGem.gameObject.SetActive(false);
				}
				else
                {
					if (MIData != null && MIData.GemType != DragonSlayerGemType.None)
					{
						_showArrowEhanceDragon = UnityUtil.SetTimeOut(effectDelay, delegate
						{
							if (_miData == null || _miData.EnhanceDragonHuman == null)
							{
								return;
							}
							string gemIconName = MIData.EnhanceDragonHuman.GetEnhanceDragonSlayerIconName();
							if(!string.IsNullOrEmpty(gemIconName))
                            {
								Img_EnhanceGem.sprite = ReplaceAssetManager.LoadSprite(IconType.Buff, gemIconName);
							}
							Img_EnhanceGem.gameObject.SetActive(true);
						});
					}
				}
			}
			else
			{
				Img_EnhanceGem.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 设置技能是否需要增强特殊宝石
		/// </summary>
		/// <param name="isEnhance"></param>
		/// <param name="effectDelay"></param>
		public void SetEnhanceSpecialGem(bool isEnhance, float effectDelay, string enhanceIcon)
		{
			// Cancels any pending reveal first. With no valid special gem (null data, or a None
			// type or owner) the icon is hidden and the stored flag and icon stay unchanged.
			// Otherwise they are recorded, and the icon loads from enhanceIcon after the delay, or
			// hides at once when isEnhance is false or the name is empty.
			if (effectDelay <= 0)
			{
				effectDelay = 0.1f;
			}

			if (_showArrowEnhanceSpecialGem != null)
			{
				monoSkin.StopCoroutine(_showArrowEnhanceSpecialGem);
			}

			if (_specialGemData == null || _specialGemData.specialGemType == SpecialGemType.None || _specialGemData.specialGemOwnerType == SpecialGemOwnerType.None)
			{
				Img_EnhanceSpecialGem.gameObject.SetActive(false);
			}
			else
			{
				isSpecialGemEnhanced = isEnhance;
				enhanceSpecialGemBuffIcon = enhanceIcon;
				if (!isEnhance || string.IsNullOrEmpty(enhanceIcon))
				{
					Img_EnhanceSpecialGem.gameObject.SetActive(false);
				}
				else
				{
					_showArrowEnhanceSpecialGem = UnityUtil.SetTimeOut(effectDelay, delegate
					{
						Img_EnhanceSpecialGem.sprite = ReplaceAssetManager.LoadSprite(IconType.Buff, enhanceIcon);
						Img_EnhanceSpecialGem.gameObject.SetActive(true);
					});
				}
			}
		}

		/// <summary>
		/// Repeats the resets of BeforeInit, also hiding the two gem-enhance icons and caching the
		/// Animator that PlayCastSkillAnim needs; it does not touch hotProxy.
		/// </summary>
		void Start()
		{
			SpecilSoundId = 0;

			IsRealChange = true;
			isOldSpicelChange = 0;

			_rectTransform = gameObject.GetComponent<RectTransform>();
			_rectTransform.localScale = new Vector3(1, 1, 1);

			ImgParent.localScale = new Vector3(1, 1, 1);

			ImageAddAtk.gameObject.SetActive(false);

			ImageAddAtk1.gameObject.SetActive(false);

			ImageLowAtk.gameObject.SetActive(false);

			Img_AddPower.gameObject.SetActive(false);

			Img_LowPower.gameObject.SetActive(false);

			Img_BuffAddLayer.gameObject.SetActive(false);

			Img_EnhanceGem.gameObject.SetActive(false);

			Img_EnhanceSpecialGem.gameObject.SetActive(false);

			ShaderManager.SetEffect(JewelImage_Add.transform, ShaderType.BrokenMask);
			JewelImage_Add.material.SetColor("_TintColor", new Color(1, 1, 1, 0.5f));

			animator = gameObject.GetComponent<Animator>();
		}

		/// <summary>
		/// Releases every tile sprite recorded in _needUnload and drops the table.
		/// </summary>
		void OnDestroy()
		{
			if (superBoomArr != null)
			{
				superBoomArr.Clear();
			}
			ReplaceAssetManager.UnloadAll(_needUnload);
			_needUnload = null;
		}

		/// <summary>
		/// Parks the tile at _poolPos after saving where it was, cancels all delayed marker reveals
		/// and hides every marker. The stored enhancement values remain, so
		/// RefreshEnhanceDragonSlayer or the setters can bring the markers back.
		/// </summary>
		public void OnHide()
		{
			// Already parked: returning here keeps LocalPos and WorldPos from being overwritten
			// with the pool position.
			if (_rectTransform.localPosition.Equals(_poolPos))
			{
				return;
			}
			// LocalPos stores the anchored position with z forced to 0, not localPosition.
			_preLocalPos.Set(_rectTransform.anchoredPosition.x, _rectTransform.anchoredPosition.y, 0f);
			_preWorldPos.Set(transform.position.x, transform.position.y, transform.position.z);
			_rectTransform.localPosition = _poolPos;
			if (_showArrowC != null)
			{
				monoSkin.StopCoroutine(_showArrowC);
			}
			if (_showArrowP != null)
			{
				monoSkin.StopCoroutine(_showArrowP);
			}
			if (_showArrowEhanceDragon != null)
			{
				monoSkin.StopCoroutine(_showArrowEhanceDragon);
			}
			if (_showArrowBuffLayer != null)
			{
				monoSkin.StopCoroutine(_showArrowBuffLayer);
			}
			if (_showArrowEnhanceSpecialGem != null)
			{
				monoSkin.StopCoroutine(_showArrowEnhanceSpecialGem);
			}

			ImageAddAtk.gameObject.SetActive(false);
			ImageLowAtk.gameObject.SetActive(false);
			ImageAddAtk1.gameObject.SetActive(false);
			Img_AddPower.gameObject.SetActive(false);
			Img_LowPower.gameObject.SetActive(false);
			Img_BuffAddLayer.gameObject.SetActive(false);
			Img_EnhanceGem.gameObject.SetActive(false);
			Img_EnhanceSpecialGem.gameObject.SetActive(false);
		}

		/// <summary>
		/// 取消技能增强效果，供外部取消技能牌增强
		/// </summary>
		public void CancelEnhance()
		{
			// Each setter runs only when something is set. The zero and null values take the
			// setters' immediate-hide branches, so no timer is started.
			if (enhanceAtk != 0)
			{
				SetEnhanceAtk(0, 0f);
			}
			if (enhancePowerAdd4Hero != 0)
			{
				SetEnhancePowerAdd(0, 0f);
			}
			if (buffAddLayer4Hero != null || buffAddLayer4Monster != null)
			{
				SetEnhanceBuffAddLayer(null, null, 0f);
			}

			if (_miData != null && _miData.EnhanceDragonHuman != null)
			{
				SetEnhanceDragonSlayer(null, 0f);
			}

			if (_specialGemData != null)
			{
				SetEnhanceSpecialGem(false, 0f, string.Empty);
			}
		}

		/// <summary>
		/// Drops every special role after hiding the markers, without redrawing; FillBit2 or a
		/// refresh must follow for the sprite to change.
		/// </summary>
		public void ClearGemData()
		{
			SetCellSignInvisible();
			_miData = null;
			_resonanceData = null;
			_specialGemData = null;
			dreamCell = null;
			_pumpkinData = null;
		}

		/// <summary>
		/// Clears the positions saved by OnHide.
		/// </summary>
		public void OnShow()
		{
			_preLocalPos = Vector3.zero;
			_preWorldPos = Vector3.zero;
		}

		public Vector3 LocalPos
		{
			get { return _preLocalPos; }
		}

		public Vector3 WorldPos
		{
			get { return _preWorldPos; }
		}

		public float GetOldPosX()
		{
			return OldPosX;
		}

		/// <summary>
		/// Passes the background effect and the lightning ball to the pool only when a background
		/// effect exists, then moves the background effect to (200, 200, 200) and forgets it.
		/// </summary>
		public void ClearSuperBoomArr()
		{
			superBoomArr.Clear();
			if (baoshiObj)
			{
				PoolInstantiater.UnSpawn(true, baoshiObj, null, false);

				PoolInstantiater.UnSpawn(true, shandianBallObj, null, false);

				baoshiObj.transform.position = new Vector3(200, 200, 200);

				baoshiObj = null;
			}
		}

		/// <summary>
		/// Keeps the target list a set: an item already present is not added again.
		/// </summary>
		public void AddSuperBoomItem(MatchItem matchItem)
		{
			if (!superBoomArr.Contains(matchItem))
				superBoomArr.Add(matchItem);
		}

		/// <summary>
		/// 闪电特效：只显示与当前类型匹配的子节点
		/// </summary>
		/// <param name="effObj"></param>
		private void Shandian(GameObject effObj)
		{
			// Looks up the child path "<name>(Clone)/s<type>" under the effect. Among that node's
			// siblings it activates those whose name matches the target's name read as a regular
			// expression and deactivates the rest, calling SetActive only when the state differs.
			// A missing path changes nothing.
			Transform target = effObj.transform.Find(string.Format("{0}(Clone)/s{1}", effObj.name, _type));

			if (target != null && target)
			{
				Transform parent = target.parent;
				int len = parent.childCount;
				Transform child;
				for (int i = 0; i < len; i++)
				{
					child = parent.GetChild(i);
					if (Regex.IsMatch(child.name, target.name))
					{
						if (!child.gameObject.activeSelf)
						{
							child.gameObject.SetActive(true);
						}
					}
					else
					{
						if (child.gameObject.activeSelf)
						{
							child.gameObject.SetActive(false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Spawns the lightning ball at this tile with z 10 under the battle screen's effect group
		/// and filters it to this tile's type through Shandian. It then spawns one line effect for
		/// each collected tile that is not this one and has a different Level, and finally calls
		/// ClearSuperBoomArr, which empties the list.
		/// </summary>
		public void PlaySuperBoom()
		{
			ScreenBattle screenBattle = (ScreenBattle)ScreenManager.GetScreen(ScreenID.Battle);

			int len = superBoomArr.Count;
			Vector3 bornPos = new Vector3(_rectTransform.position.x, _rectTransform.position.y, 10);
			GameObject ballObj = PoolInstantiater.GetPoolObject("effect_battle_lightboom", bornPos, false, true, 1, true, 2, null);
			ballObj.transform.SetParent(screenBattle.EffectGroup);
			ballObj.transform.localScale = Vector3.one;
			ballObj.transform.position = bornPos;
			shandianBallObj = ballObj;

			EventHelper.Instance.Do(Shandian, ballObj);

			for (int i = 0; i < len; i++)
			{
				MatchItem item = superBoomArr[i];

				if (!item.Equals(this) && item.Level != this.Level)
				{
					GameObject obj = PoolInstantiater.GetPoolObject(string.Format("effect_battle_lightline_{0}", _type), bornPos, false, true, 1);
					obj.transform.SetParent(screenBattle.EffectGroup);
					obj.transform.position = bornPos;
					obj.transform.localScale = new Vector3(113.6f, 113.6f, 113.6f);
					//计算距离
					Vector2 start = new Vector2(OrderX, OrderY);
					Vector2 end = new Vector2(item.OrderX, item.OrderY);
					// Distance is measured in grid cells from OrderX and OrderY, not in world
					// units.
					float dis = Vector2.Distance(start, end);
					// 1 - (standard - now) / standard equals now / standard, capped at 1. With a
					// standard ratio of 1.78 and a current one of 1.6 this is about 0.90; from
					// cell (0,0) to (3,4) the distance is 5, so lengthScale is about 5 × 0.90 +
					// 0.3 = 4.8.
					float aspectRatio = 1 - (LayerManager.Instance.UIAspectRatioInfo.StandardAspectRatioValue - LayerManager.Instance.UIAspectRatioInfo.NowAspectRatioValue)
						/ LayerManager.Instance.UIAspectRatioInfo.StandardAspectRatioValue;
					if (aspectRatio > 1)
					{
						aspectRatio = 1;
					}
					foreach (var v in obj.GetComponentsInChildren<ParticleSystemRenderer>())
					{
						v.lengthScale = dis * aspectRatio + 0.3f;
					}

					Vector3 pos = new Vector3(item._rectTransform.position.x, item._rectTransform.position.y, 0);

					//计算旋转弧度
					float offset_Y = pos.y - bornPos.y;
					float offset_X = pos.x - bornPos.x;

					// Atan2 gives the direction from this tile to the target in radians; in
					// degrees, a target straight to the right gives 0 and one straight above gives
					// 90.
					float arcTan = Mathf.Atan2(offset_Y, offset_X);

					//弧度转换角度
					float angle = 180 / Mathf.PI * arcTan;

					// The z rotation works out to angle + 90: 90 for a target to the right, 180
					// for one above.
					obj.transform.rotation = Quaternion.Euler(0, 0, 180 + (angle - 90));
					obj.transform.position = bornPos;
				}
			}

			ClearSuperBoomArr();
		}




		/// <summary>
		/// Computes the anchored position from the grid as x = RectWH × OrderX − 315 and y = 216 −
		/// RectWH × OrderY, so columns grow to the right and rows grow downward. With a RectWH of
		/// 90, cell (2, 1) lands at (−135, 126). It then redraws through FillBit2.
		/// </summary>
		private void fillBit()
		{
			if (sysModel == null)
				sysModel = HotSingleton<SysModel>.Instance;
			if (_rectTransform == null)
			{
				_rectTransform = gameObject.GetComponent<RectTransform>();
			}
			int tx = sysModel.RectWH * OrderX - 315;
			int ty = 216 - (sysModel.RectWH * OrderY);
			_rectTransform.anchoredPosition = new Vector2(tx, ty);
			FillBit2();
		}

		/// <summary>
		/// Hides the round counter and selection frame, then builds a sprite name from type and
		/// level. Each later check overrides the earlier one, so precedence from lowest to highest
		/// is: plain, colour-blind "_sm" suffix, dragon-slayer gem, resonance gem, pumpkin, dream
		/// cell, special gem. A type 2, level 3 tile gives "2_3"; a type 2 pumpkin gives
		/// "2_4_pumpkin".
		/// </summary>
		public void FillBit2()
		{
			goRound.SetActive(false);
			SelectImg.gameObject.SetActive(false);
			string jewelName = string.Format("{0}_{1}", _Type, Level);

			if (!IsRealChange)
			{
				jewelName = string.Format("{0}_{1}", _Type, 1);
			}
			else
			{
				if (baoshiObj)
				{
					PoolInstantiater.UnSpawn(true, baoshiObj, null, false);
					baoshiObj = null;
				}
				string smallobjStr = string.Empty;

				// Any older background effect has been released above. Level 2 gets a cross
				// background and level 3 a light background; level 3 also warms a pool of 8 line
				// effects for PlaySuperBoom when none exists yet.
				if (Level == 2)
				{
					smallobjStr = string.Format("effect_battle_crossbg_{0}", _type);
				}
				else if (Level == 3)
				{
					smallobjStr = string.Format("effect_battle_lightbg_{0}", _type);

					string resName = string.Format("effect_battle_lightline_{0}", _type);
					if (!PoolManager.SingleTon().IsHasPool(resName))
					{
						PoolInstantiater.GetPoolObject(resName, Vector3.zero, false, false, 8);
					}
				}

				if (!string.IsNullOrEmpty(smallobjStr))
				{
					// The new effect is created hidden, parented to the battle effect group at
					// this tile's position with z 10.
					if (baoshiObj == null || (baoshiObj && !baoshiObj.activeSelf))
					{
						baoshiObj = PoolInstantiater.GetPoolObject(smallobjStr, Vector3.zero, false, true, 1, false);
						baoshiObj.transform.SetParent(MatchEffectManager.screenBattle.EffectGroup);
						Vector3 pos = transform.position;
						baoshiObj.transform.position = new Vector3(pos.x, pos.y, 10f);
						baoshiObj.SetActive(false);
						baoshiObj.transform.localScale = new Vector3(113.6f, 113.6f);
					}
				}
			}

			if (PlayerModel.Instance.ColorBlindnessSetting == true && Singleton<ApplicationModel>.Instance.ColorBlindnessClose == true)
			{
				jewelName += "_sm";
			}

			// MIData and ResonanceData are read through their getters, which create empty data
			// when none is stored.
			if (MIData != null && MIData.GemType != DragonSlayerGemType.None)
			{
				jewelName = string.Format("{0}_1_gem", _type);
			}

			if (ResonanceData != null && ResonanceData.GemType != DragonSlayerGemType.None)
			{
				jewelName = string.Format("{0}_1_super", _type);
			}

			// A pumpkin shows the round counter while its round is not negative, whereas a special
			// gem below needs a round above 0.
			if (IsPumpkin)
			{
				if (_pumpkinData.Round >= 0)
				{
					goRound.SetActive(true);
				}
				jewelName = string.Format("{0}_4_pumpkin", _type);
			}

			if (IsDreamCell)
			{
				// Dream cells choose by confImpact. data3 0 gives the dream sprite; data3 1 with
				// data4 of 3, 7, 8 or 12 gives "<type>_<data4>_s5", and any other data4 falls back
				// to the dream sprite. Other data3 values keep the name chosen above.
				if (dreamCell.confImpact != null)
				{
					if (dreamCell.confImpact.data3 == 0)
					{
						jewelName = string.Format("{0}_4_dream", _type);
					}
					else if (dreamCell.confImpact.data3 == 1)
					{
						switch (dreamCell.confImpact.data4)
						{
							case 3:
								jewelName = string.Format("{0}_{1}_s5", _type, 3);
								break;
							case 7:
								jewelName = string.Format("{0}_{1}_s5", _type, 7);
								break;
							case 8:
								jewelName = string.Format("{0}_{1}_s5", _type, 8);
								break;
							case 12:
								jewelName = string.Format("{0}_{1}_s5", _type, 12);
								break;
							default:
								jewelName = string.Format("{0}_4_dream", _type);
								break;
						}
					}
				}
				else
				{
					jewelName = string.Format("{0}_4_dream", _type);
				}
			}

			if (_specialGemData != null && _specialGemData.specialGemType != SpecialGemType.None && _specialGemData.specialGemOwnerType != SpecialGemOwnerType.None)
			{
				// Owner and type must both be set; HURTGEM, RECOVERGEM and POWERGEM map to skill
				// sprites 1, 2 and 3, and anything else maps to 1.
				if (_specialGemData.Round > 0)
				{
					goRound.SetActive(true);
				}
				switch (_specialGemData.specialGemType)
				{
					case SpecialGemType.HURTGEM:
						jewelName = string.Format("{0}_{1}_skill", _type, 1);
						break;
					case SpecialGemType.RECOVERGEM:
						jewelName = string.Format("{0}_{1}_skill", _type, 2);
						break;
					case SpecialGemType.POWERGEM:
						jewelName = string.Format("{0}_{1}_skill", _type, 3);
						break;
					default:
						jewelName = string.Format("{0}_{1}_skill", _type, 1);
						break;
				}
			}

			// Load failures are logged, not thrown, so the rest of the redraw still runs.
			try
			{
				jewel.sprite = ReplaceAssetManager.LoadSprite(IconType.Tile, jewelName);
				jewel.SetNativeSize();
			}
			catch (Exception e)
			{
				LogUtil.LogError(e.Message);
			}
			_needUnload.AddUnloadSprite(IconType.Tile);

			try
			{
				JewelImage_Add.gameObject.SetActive(false);
				JewelImage_Add.sprite = ReplaceAssetManager.LoadSprite(IconType.Tile, jewelName);
				JewelImage_Add.SetNativeSize();
			}
			catch (Exception e)
			{
				LogUtil.LogError(e.Message);
			}
			_needUnload.AddUnloadSprite(IconType.Tile);
			// Every redraw also stops the hint animation and hides the hint image.
			JewelStopSuggesttion();

			// Records the first non-zero anchored x; a tile whose real x is 0 keeps re-recording
			// until it moves.
			if (OldPosX == 0f)
				OldPosX = _rectTransform.anchoredPosition.x;
		}

		/// <summary>
		/// Tweens the tile linearly to (_x, _y) over time milliseconds (200 gives 0.2 s), killing
		/// any earlier move first. On completion the new type is stored and fillBit snaps the tile
		/// to the cell given by OrderX and OrderY, so the final position comes from the grid, not
		/// from _x and _y.
		/// </summary>
		public void change(int value, float _x, float _y, int time = 200)
		{
			if (tt != null)
			{
				tt.Kill();
			}
			_rectTransform.DOKill();

			tt = _rectTransform.DOAnchorPos(new Vector2(_x, _y), time / 1000f);
			tt.SetEase(Ease.Linear);
			tt.OnComplete(delegate
			{
				_type = value;
				fillBit();
			});
			tt.Play();
			_rectTransform.localScale = Vector3.one;
			ImgParent.localScale = Vector3.one;
			if (SupoterEffect.gameObject.activeInHierarchy)
			{
				SupoterEffect.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Stores type and level without redrawing or repositioning.
		/// </summary>
		public void ChangeTypeNoRefresh(int value, int level)
		{
			_type = value;
			Level = level;
		}

		/// <summary>
		/// Turns the tile back into a plain level-1 tile of type tt, dropping every special role,
		/// and redraws in place without moving it.
		/// </summary>
		public void refreshBitNoPos(int tt)
		{
			Level = 1;
			IsRealChange = true;

			isOldSpicelChange = 0;
			_miData = null;
			_resonanceData = null;
			_specialGemData = null;
			dreamCell = null;
			_pumpkinData = null;
			_type = tt;
			FillBit2();
		}

		/// <summary>
		/// Matches the display to the given type and level and redraws without moving.
		/// </summary>
		public void syncWithLogicModel(int type, int level)
		{
			Level = level;
			_type = type;
			FillBit2();
		}

		/// <summary>
		/// Picks a random type from LevelModel and resets to level 1; the _Type setter then
		/// repositions and redraws. dreamCell and the pumpkin data are not cleared here, so if set
		/// they still decide the sprite.
		/// </summary>
		public void refreshBit(BattleRandomClass randomType, params object[] msgParam)
		{
			Level = 1;
			IsRealChange = true;

			isOldSpicelChange = 0;
			_miData = null;
			_resonanceData = null;
			_specialGemData = null;
			_Type = LevelModel.getRandomNum(randomType, msgParam);
		}

		/// <summary>
		/// The parameter _type hides the field; it is assigned through the _Type setter, which
		/// positions and draws the tile.
		/// </summary>
		public void initBit(int _type, int tpUnitId)
		{
			_Type = _type;
			unitId = tpUnitId;
		}

		/// <summary>
		/// Collects same-type tiles left and right of (posX, posY), excluding that cell. Fewer than
		/// two means no run of three with the centre, so the list is emptied; otherwise bonus, if
		/// given, is appended. Matching tiles at posX−1 and posX−2 give two entries and a match.
		/// </summary>
		public void GetRow(int posX, int posY, int type, MatchItem bonus, List<MatchItem> list)
		{
			list.Clear();
			GetLeft(posX, posY, type, list);
			GetRight(posX, posY, type, list);
			if (list.Count > 1)
			{
				if (bonus != null)
					list.Add(bonus);
			}
			else
				list.Clear();
		}

		/// <summary>
		/// Vertical counterpart of GetRow, scanning up and then down.
		/// </summary>
		public void GetColl(int posX, int posY, int type, MatchItem bonus, List<MatchItem> list)
		{
			list.Clear();
			GetTop(posX, posY, type, list);
			GetBot(posX, posY, type, list);
			if (list.Count > 1)
			{
				if (bonus != null)
					list.Add(bonus);
			}
			else
				list.Clear();
		}

		/// <summary>
		/// Returns the run through this tile for _typep, or for the current type when _typep is
		/// negative: row neighbours, then this tile, then column neighbours. Each half is already
		/// empty unless it forms a run of three, so a lone tile returns a list holding only itself.
		/// </summary>
		public List<MatchItem> GetCurList(int _typep = -1)
		{
			if (_typep < 0)
			{
				_typep = _type;
			}
			_curList.Clear();
			GetRow(OrderX, OrderY, _typep, null, _curListRow);
			GetColl(OrderX, OrderY, _typep, null, _curListCol);

			_curListRow.Add(this);
			_curListRow.AddRange(_curListCol);
			_curList.AddRange(_curListRow);

			return _curListRow;
		}

		/// <summary>
		/// Walks left from posX−1 to column 0 and stops at the first empty cell, the first
		/// different type, or this tile's own column; the last rule matters when probing a cell
		/// other than OrderX, since the scan then never counts this tile.
		/// </summary>
		public void GetLeft(int posX, int posY, int type, List<MatchItem> list)
		{
			for (int i = posX - 1; i >= 0; i--)
			{
				MatchItem item = sysModel.getItem(i, posY);
				if (i == OrderX || item == null || item._Type != type)
					break;
				list.Add(item);
			}
		}

		/// <summary>
		/// Same as GetLeft towards the right edge, bounded by sysModel.XLEN.
		/// </summary>
		public void GetRight(int posX, int posY, int type, List<MatchItem> list)
		{
			for (int i = posX + 1; i < sysModel.XLEN; i++)
			{
				MatchItem item = sysModel.getItem(i, posY);
				if (i == OrderX || item == null || item._Type != type)
					break;
				list.Add(item);
			}
		}

		/// <summary>
		/// Downward from posY+1 to YLEN, stopping on an empty cell, another type or this tile's own
		/// row.
		/// </summary>
		public void GetBot(int posX, int posY, int type, List<MatchItem> list)
		{
			for (int i = posY + 1; i < sysModel.YLEN; i++)
			{
				MatchItem item = sysModel.getItem(posX, i);
				if (i == OrderY || item == null || item._Type != type)
					break;
				list.Add(item);
			}
		}

		/// <summary>
		/// Upward to row 0 with the same stopping rules.
		/// </summary>
		public void GetTop(int posX, int posY, int type, List<MatchItem> list)
		{
			for (int i = posY - 1; i >= 0; i--)
			{
				MatchItem item = sysModel.getItem(posX, i);
				if (i == OrderY || item == null || item._Type != type)
					break;
				list.Add(item);
			}
		}

		/// <summary>
		/// Allocating variant of GetTop taking a Vector2; the coordinates are truncated to int and
		/// each call returns a new list.
		/// </summary>
		public List<MatchItem> GetTop(Vector2 pos, int type)
		{
			List<MatchItem> list = new List<MatchItem>();

			for (float i = pos.y - 1; i >= 0; i--)
			{
				MatchItem item = sysModel.getItem((int)pos.x, (int)i);
				if (!i.Equals(OrderY) && item != null && item._Type == type)
				{
					list.Add(item);
				}
				else
				{
					break;
				}
			}

			return list;
		}

		/// <summary>
		/// Returns the direct neighbour; what comes back at the board edge is decided by
		/// sysModel.getItem.
		/// </summary>
		public MatchItem GetLeftOne()
		{
			return sysModel.getItem(OrderX - 1, OrderY);
		}

		public MatchItem GetRightOne()
		{
			return sysModel.getItem(OrderX + 1, OrderY);
		}

		public MatchItem GetTopOne()
		{
			return sysModel.getItem(OrderX, OrderY - 1);
		}

		public MatchItem GetBotOne()
		{
			return sysModel.getItem(OrderX, OrderY + 1);
		}

		public void ShowSuppoterEffect(bool boo)
		{
			if (SupoterEffect)
			{
				SupoterEffect.SetActive(boo);
			}
		}

		//提示领取特效

		public void JewelSuggesttion()
		{
			// Starts the hint by killing and rebuilding both sequences, which then loop forever.
			// Each cycle lasts 1.86 s: two pulses of 0.28 s up and 0.2 s down, then a 0.9 s hold.
			// The hint image fades between alpha 0 and 0.2 while ImgParent scales between 1 and
			// 1.2.
			if (s != null)
			{
				s.Kill();
			}
			if (sColor != null)
			{
				sColor.Kill();
			}

			JewelImage_Add.color = new Color(1f, 1f, 1f, 0f);
			JewelImage_Add.gameObject.SetActive(true);

			sColor = DOTween.Sequence();

			Tweener ct1 = JewelImage_Add.DOColor(new Color(1f, 1f, 1f, 0.2f), 0.28f);

			ct1.SetEase(Ease.OutQuad);

			sColor.Append(ct1);

			Tweener ct2 = JewelImage_Add.DOColor(new Color(1f, 1f, 1f, 0.0f), 0.2f);

			ct2.SetEase(Ease.InQuad);

			sColor.Append(ct2);

			Tweener ct3 = JewelImage_Add.DOColor(new Color(1f, 1f, 1f, 0.2f), 0.28f);
			ct3.SetEase(Ease.OutQuad);
			sColor.Append(ct3);

			Tweener ct4 = JewelImage_Add.DOColor(new Color(1f, 1f, 1f, 0.0f), 0.2f);

			ct4.SetEase(Ease.InQuad);

			sColor.Append(ct4);

			Tweener ct5 = JewelImage_Add.DOColor(new Color(1f, 1f, 1f, 0.0f), 0.9f);

			ct5.SetEase(Ease.InQuad);

			sColor.Append(ct5);

			sColor.SetLoops(-1);

			sColor.Play();

			_rectTransform.localScale = new Vector3(1f, 1f, 1f);
			ImgParent.localScale = new Vector3(1f, 1f, 1f);

			s = DOTween.Sequence();

			Tweener ct11 = ImgParent.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.28f);

			ct11.SetEase(Ease.OutQuad);

			s.Append(ct11);

			Tweener ct12 = ImgParent.DOScale(new Vector3(1f, 1f, 1f), 0.2f);

			ct12.SetEase(Ease.InQuad);

			s.Append(ct12);

			Tweener ct13 = ImgParent.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.28f);
			ct13.SetEase(Ease.OutQuad);
			s.Append(ct13);

			Tweener ct14 = ImgParent.DOScale(new Vector3(1f, 1f, 1f), 0.2f);

			ct14.SetEase(Ease.InQuad);

			s.Append(ct14);

			Tweener ct15 = ImgParent.DOScale(new Vector3(1f, 1f, 1f), 0.9f);

			ct15.SetEase(Ease.InQuad);

			s.Append(ct15);

			s.SetLoops(-1);

			s.Play();
		}

		/// <summary>
		/// 停止领取特效
		/// </summary>
		public void JewelStopSuggesttion()
		{
			// Also hides the supporter effect; FillBit2 calls this on each redraw, so any redraw
			// ends a running hint.
			if (SupoterEffect)
			{
				SupoterEffect.SetActive(false);
			}
			JewelImage_Add.gameObject.SetActive(false);

			if (s != null)
			{
				s.Kill();
			}
			if (sColor != null)
			{
				sColor.Kill();
			}

			_rectTransform.localScale = new Vector3(1f, 1f, 1f);
			ImgParent.localScale = new Vector3(1f, 1f, 1f);
		}

		/// <summary>
		/// All three skill points return the tile's current world position.
		/// </summary>
		public Vector3 getSkillStartPoint()
		{
			return transform.position;
		}

		public Vector3 getSkillEndPoint()
		{
			return transform.position;
		}

		public Vector3 getSkillBottomPoint()
		{
			return transform.position;
		}

		public void ChangeLayer(bool isChange)
		{
		}

		public void PlayCastSkillAnim()
		{
			// animator is set only in Start, so the animation cannot play before Start has run.
			if (animator)
			{
				animator.Play("move");
			}
		}

		/// <summary>
		/// Types 1 to 5 each map to their own colour; any other type gets "#ffffff".
		/// </summary>
		public UnityEngine.Color GetColor()
		{
			string color = "#ffffff";
			switch (_type)
			{
				case 1:
					color = "#ed0000";
					break;
				case 2:
					color = "#73ae46";
					break;
				case 3:
					color = "#53bbe3";
					break;
				case 4:
					color = "#d48dff";
					break;
				case 5:
					color = "#e5b54c";
					break;
			}
			Color co;
			ColorUtility.TryParseHtmlString(color, out co);
			return co;
		}

		public bool IsPumpkin
		{
			get { return _pumpkinData != null; }
		}

		/// <summary>
		/// 设置火龙果数据
		/// </summary>
		public MatchItemData PumpkinData
		{
			get { return _pumpkinData; }
			set
			{
				// Setting the old data's onRoundChange to null detaches this tile from it. The
				// counter text stays visible while either a pumpkin or a special gem is stored.
				// New data gets its round printed at once, and its onRoundChange is replaced by
				// OnRundChange, which also removes any other handlers.
				if (_pumpkinData != null)
				{
					_pumpkinData.onRoundChange = null;
				}
				_pumpkinData = value;
				txtRound.gameObject.SetActive(_pumpkinData != null || _specialGemData != null);
				if (_pumpkinData != null)
				{
					OnRundChange(_pumpkinData.Round);
					_pumpkinData.onRoundChange = null;
					_pumpkinData.onRoundChange += OnRundChange;
				}
			}
		}

		public bool IsSpecialGem
		{
			get { return _specialGemData != null; }
		}

		/// <summary>
		/// 获取特殊宝石数据
		/// </summary>
		public MatchItemData GetSpecialGemData()
		{
			// Like MIData, creates and keeps empty data when none is stored, so IsSpecialGem is
			// true after this call.
			if (_specialGemData == null)
			{
				_specialGemData = new MatchItemData();
			}
			return _specialGemData;
		}

		/// <summary>
		/// A repeat of the stored object is ignored, and the new data's onRoundChange is always
		/// reset. Only when owner and type are both set does the data get OnSpecialGemRundChange
		/// and have its counter value shown; in that case the friend or enemy marker appears and
		/// the tile is redrawn.
		/// </summary>
		public void SetSpecialGemData(MatchItemData value)
		{
			if (value == _specialGemData)
			{
				return;
			}
			_specialGemData = value;
			if (_specialGemData != null)
			{
				_specialGemData.onRoundChange = null;
			}
			txtRound.gameObject.SetActive(_pumpkinData != null || _specialGemData != null);
			if (_specialGemData != null && _specialGemData.specialGemOwnerType != SpecialGemOwnerType.None && _specialGemData.specialGemType != SpecialGemType.None)
			{
				OnSpecialGemRundChange(_specialGemData.Round);
				_specialGemData.onRoundChange = null;
				_specialGemData.onRoundChange += OnSpecialGemRundChange;
				switch (_specialGemData.specialGemOwnerType)
				{
					case SpecialGemOwnerType.Friend:
						imgMySpecialGem.gameObject.SetActive(true);
						imgEnemySpecialGem.gameObject.SetActive(false);
						FillBit2();
						break;
					case SpecialGemOwnerType.Enemy:
						imgMySpecialGem.gameObject.SetActive(false);
						imgEnemySpecialGem.gameObject.SetActive(true);
						FillBit2();
						break;
					default:
						imgMySpecialGem.gameObject.SetActive(false);
						imgEnemySpecialGem.gameObject.SetActive(false);
						break;
				}
			}
			else
			{
				imgMySpecialGem.gameObject.SetActive(false);
				imgEnemySpecialGem.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Because the getters create empty data, reading these properties leaves non-null data
		/// behind even on a plain tile.
		/// </summary>
		public bool IsDragonGem => MIData != null && MIData.GemType != DragonSlayerGemType.None;

		public bool IsResonanceGem => ResonanceData != null && ResonanceData.GemType != DragonSlayerGemType.None;

		/// <summary>
		/// The ChangeTo* methods clear the other roles so that one kind of special data is stored
		/// at a time, hide the markers and store the new data. They return the redraw so the caller
		/// decides when the sprite changes.
		/// </summary>
		public Action ChangeToMIGem(MatchItemData matchItemData)
		{
			IsRealChange = true;
			isOldSpicelChange = 0;

			_specialGemData = null;
			_pumpkinData = null;
			ResonanceData = null;
			dreamCell = null;
			SetCellSignInvisible();
			MIData = matchItemData;
			txtRound.SetText("");
			return delegate
			{
				FillBit2();
			};
		}
		public Action ChangeToResonanceGem(MatchItemData matchItemData)
		{
			IsRealChange = true;
			isOldSpicelChange = 0;

			_miData = null;
			_specialGemData = null;
			_pumpkinData = null;
			dreamCell = null;
			SetCellSignInvisible();
			ResonanceData = matchItemData;
			txtRound.SetText("");
			return delegate
			{
				FillBit2();
			};
		}

		public Action ChangeToPumpkin(MatchItemData matchItemData)
		{
			IsRealChange = true;
			isOldSpicelChange = 0;

			_miData = null;
			_resonanceData = null;
			_specialGemData = null;
			dreamCell = null;
			SetCellSignInvisible();
			PumpkinData = matchItemData;
			txtRound.SetText("");
			// Deferred part: shows the counter when the round is not negative and prints it in the
			// owner's colour; an enemy pumpkin shows one less, so a round of 3 displays 2.
			return delegate
			{
				FillBit2();
				goRound.gameObject.SetActive(_pumpkinData.Round >= 0);
				Color color;
				ColorUtility.TryParseHtmlString(matchItemData.Father.IsEnemy ? _pumpkinRoundColor[1] : _pumpkinRoundColor[0], out color);
				txtRound.color = color;
				int subAdd = matchItemData.Father.IsEnemy ? -1 : 0;
				txtRound.SetText(string.Format("{0}", _pumpkinData.Round + subAdd));
			};
		}

		public Action ChangeToSpecialGem(MatchItemData matchItemData)
		{
			IsRealChange = true;
			isOldSpicelChange = 0;

			_miData = null;
			_resonanceData = null;
			dreamCell = null;
			_pumpkinData = null;
			txtRound.SetText("");
			SetCellSignInvisible();
			SetSpecialGemData(matchItemData);
			// Same deferred pattern, always in the enemy colour; an enemy-owned gem shows Round −
			// 1 and a friendly one shows Round.
			return delegate
			{
				FillBit2();
				if (_specialGemData != null)
				{
					goRound.gameObject.SetActive(_specialGemData.Round >= 0);
					Color color;
					ColorUtility.TryParseHtmlString(_pumpkinRoundColor[1], out color);
					txtRound.color = color;
					int subAdd = _specialGemData.specialGemOwnerType == SpecialGemOwnerType.Enemy ? -1 : 0;
					txtRound.SetText(string.Format("{0}", _specialGemData.Round + subAdd));
				}
			};
		}

		/// <summary>
		/// Unlike the other ChangeTo* methods, this one keeps IsRealChange and the counter text as
		/// they are.
		/// </summary>
		public Action ChangeToDreamCell(MatchItemData matchItemData)
		{
			_pumpkinData = null;
			_miData = null;
			_resonanceData = null;
			_specialGemData = null;
			SetCellSignInvisible();
			dreamCell = matchItemData;
			return delegate
			{
				FillBit2();
			};
		}

		/// <summary>
		/// A level above 0 replaces Level, while the default −1 keeps it; all roles are dropped and
		/// the tile is redrawn in place.
		/// </summary>
		public void ChangeBackNormal(int level = -1)
		{
			if (level > 0)
			{
				Level = level;
			}
			_specialGemData = null;
			_pumpkinData = null;
			_miData = null;
			dreamCell = null;
			_resonanceData = null;
			SetCellSignInvisible();

			FillBit2();
		}

		public void SetCellSignInvisible()
		{
			imgMySpecialGem.gameObject.SetActive(false);
			imgEnemySpecialGem.gameObject.SetActive(false);
			imgMyGem.gameObject.SetActive(false);
			imgEnemyGem.gameObject.SetActive(false);
			imgMyResonanceGem.gameObject.SetActive(false);
			imgEnemyResonanceGem.gameObject.SetActive(false);
			goRound.gameObject.SetActive(false);
		}

		/// <summary>
		/// Runs the cast animation coroutine on the battle scene if one is given, then hides the
		/// counter and reverts the tile. triggerType 1 keeps the level, 2 resets it to 1, and other
		/// values leave the special role in place.
		/// </summary>
		public void PumpkinBombExplode(PumpkinBombExplodeAnimParam animParam)
		{
			if (animParam.castSkillAnim != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(animParam.castSkillAnim.ExecuteAnim());
			}
			goRound.gameObject.SetActive(false);
			switch (animParam.triggerType)
			{
				case 1:
					ChangeBackNormal();
					break;
				case 2:
					ChangeBackNormal(1);
					break;
			}
		}

		/// <summary>
		/// Same flow as PumpkinBombExplode, applied to special gems.
		/// </summary>
		public void SpecialGemPlay(SpecialGemPlayAnimParam animParam)
		{
			if (animParam.castSkillAnim != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(animParam.castSkillAnim.ExecuteAnim());
			}
			goRound.gameObject.SetActive(false);
			switch (animParam.triggerType)
			{
				case 1:
					ChangeBackNormal();
					break;
				case 2:
					ChangeBackNormal(1);
					break;
			}
		}

		/// <summary>
		/// Leaves the item unbound; SetMonoSkin must run before any visual method.
		/// </summary>
		public MatchItem()
		{
		}

		/// <summary>
		/// Binds only when the object carries a MonoSkin.
		/// </summary>
		public MatchItem(GameObject go)
		{
			MonoSkin skin = go.GetComponent<MonoSkin>();
			if (skin != null)
			{
				SetMonoSkin(skin);
			}
		}

		public MatchItem(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}

		/// <summary>
		/// Binds both ways, with monoSkin.bindData pointing back here, and looks up each child by
		/// name through the skin, then resets the visuals through BeforeInit.
		/// </summary>
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			this.gameObject = monoSkin.gameObject;
			this.transform = monoSkin.transform;
			ImageAddAtk = monoSkin.GetComponentInMonoSkin<Image>("ImageAddAtk");
			ImageLowAtk = monoSkin.GetComponentInMonoSkin<Image>("ImageLowAtk");
			Img_AddPower = monoSkin.GetComponentInMonoSkin<Image>("Img_AddPower");
			Img_LowPower = monoSkin.GetComponentInMonoSkin<Image>("Img_LowPower");
			Img_BuffAddLayer = monoSkin.GetComponentInMonoSkin<Image>("Img_BuffAddLayer");
			jewel = monoSkin.GetComponentInMonoSkin<Image>("jewel");
			JewelImage_Add = monoSkin.GetComponentInMonoSkin<Image>("JewelImage_Add");
			SelectImg = monoSkin.GetComponentInMonoSkin<Image>("SelectImg");
			ImgParent = monoSkin.GetComponentInMonoSkin<RectTransform>("ImgParent");
			SupoterEffect = monoSkin.GetGameObject("SupoterEffect");
			imgMyGem = monoSkin.GetComponentInMonoSkin<Image>("imgMyGem");
			imgEnemyGem = monoSkin.GetComponentInMonoSkin<Image>("imgEnemyGem");
			goRound = monoSkin.GetGameObject("goRound");
			txtRound = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("txtRound");
			hotProxy = monoSkin.GetComponentInMonoSkin<MatchItemHotProxy>("hotProxy");
			ImageAddAtk1 = monoSkin.GetComponentInMonoSkin<Image>("ImageAddAtk1");
			Img_EnhanceGem = monoSkin.GetComponentInMonoSkin<Image>("Img_EnhanceGem");
			imgMyResonanceGem = monoSkin.GetComponentInMonoSkin<Image>("imgMyResonanceGem");
			imgEnemyResonanceGem = monoSkin.GetComponentInMonoSkin<Image>("imgEnemyResonanceGem");
			imgMySpecialGem = monoSkin.GetComponentInMonoSkin<Image>("imgMySpecialGem");
			imgEnemySpecialGem = monoSkin.GetComponentInMonoSkin<Image>("imgEnemySpecialGem");
			Img_EnhanceSpecialGem = monoSkin.GetComponentInMonoSkin<Image>("Img_EnhanceSpecialGem");
			AfterSetMonoSkin();
		}

		public void AfterSetMonoSkin()
		{
			BeforeInit();
		}

		/// <summary>
		/// True only for a non-null item whose MonoSkin still passes Unity's destroyed-object
		/// check; the if (!this) tests above rely on this.
		/// </summary>
		public static implicit operator bool(MatchItem value)
		{
			return value != null && value.monoSkin;
		}

		/// <summary>
		/// Returns the item already bound to the object's MonoSkin, or binds a new one.
		/// </summary>
		public static MatchItem GetByComponent(GameObject go)
		{
			MonoSkin mono = go.GetComponent<MonoSkin>();
			if (mono != null && mono.bindData is MatchItem)
			{
				return mono.bindData as MatchItem;
			}
			return new MatchItem(mono);
		}
	}
}
