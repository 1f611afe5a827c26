/*
 * Drives a quest button on the main UI by showing exactly one of three child objects, Rect_None,
 * Rect_MonthRace or Rect_Special, based on which quest events are open and on the player's level.
 * It also queues popup messages for newly opened events. SetMonoSkin binds the class to a MonoSkin
 * and looks up the three children, then AfterSetMonoSkin runs Awake and Start by hand and hooks
 * Update and OnDestroy to the skin's events. Each refresh runs SetMonthRaceState and then
 * SetWorldBossState, which share m_QuestInfo, so an open world boss can override the first
 * method's display. Popups are gated by PlayerPrefs keys per player ID.
 */
using System.Collections.Generic;

namespace Hot_Project
{
	public class GameButtonQuestScript
	{
		public UnityEngine.GameObject Rect_None;
		public UnityEngine.GameObject Rect_MonthRace;
		public UnityEngine.GameObject Rect_Special;
		/// <summary>
		/// Holds whichever quest was last examined; SetMonthRaceState picks it, then
		/// SetWorldBossState overwrites it with the world boss quest.
		/// </summary>
		private QuestInfo m_QuestInfo;
		/// <summary>
		/// Reset to None at the start of each SetMonthRaceState call and set only when the month
		/// race quest is fetched.
		/// </summary>
		private MonthRaceState m_MonthRaceState;
		private int m_NeedPlayerLv;
		public MonoSkin monoSkin;
		public UnityEngine.GameObject gameObject;
		public UnityEngine.Transform transform;

		
		/// <summary>
		/// The class is not a component, so lifecycle methods run here in Unity's order. The Rect
		/// fields must already be assigned, because Awake toggles them.
		/// </summary>
		public void AfterSetMonoSkin()
		{
			Awake();
			Start();
			monoSkin.OnUpdateEvent += Update;
			monoSkin.OnDestoryEvent += OnDestroy;
		}
		
		private void Awake()
		{
			// Level threshold for quest selection and popups in SetMonthRaceState, read once.
			// SetWorldBossState reads the same entry again and falls back to 10 if it is null.
			m_NeedPlayerLv = ConfGameFunction.Get("quests").needLevel;
			// Month race runs first so that an open world boss can still switch the display
			// afterwards.
			SetMonthRaceState();
			SetWorldBossState();
		}
		
		private void Start()
		{
			// The same method group is passed to Remove in OnDestroy so that the handler can be
			// matched and unregistered.
			NotificationManager.Instance.Add("ApplicationCMD_CheckMainUIFunctionBtnOpen", CheckFunctionBtnOpen);
		}
		
		private void OnDestroy()
		{
			NotificationManager.Instance.Remove("ApplicationCMD_CheckMainUIFunctionBtnOpen", CheckFunctionBtnOpen);
		}
		
		private void Update()
		{
			// Throttles polling to frames whose count is a multiple of 30 (30, 60, 90…), and also
			// refreshes on the notification handled by CheckFunctionBtnOpen.
			if ((UnityEngine.Time.frameCount % 30) != 0)
			{
				return;
			}
			SetMonthRaceState();
			SetWorldBossState();
		}

		/// <summary>
		/// Picks one quest by priority: the new Babylon tower if open, then the old one if open,
		/// then the month race. When the month race is missing or not open, the choice depends on
		/// whether a NewPve quest exists. Below the level threshold nothing is picked and Rect_None
		/// shows.
		/// </summary>
		private void SetMonthRaceState()
		{
			// Clearing both first means a level-locked player or a missing quest falls through to
			// the Rect_None branch with no stale values.
			m_MonthRaceState = MonthRaceState.None;
			m_QuestInfo = null;
			if (PlayerModel.Instance.Level >= m_NeedPlayerLv)
			{
				m_QuestInfo = (HotSingleton<QuestMapModel>.Instance.CurBabylonTowerNewInfo);
				if (m_QuestInfo == null || m_QuestInfo.CurBTState != BabylonTowerState.Open)
				{
					m_QuestInfo = (m_QuestInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerInfo);
					if (m_QuestInfo == null || m_QuestInfo.CurBTState != BabylonTowerState.Open)
					{
						m_QuestInfo = (HotSingleton<QuestMapModel>.Instance.CurMonthRaceQuestInfo);
						if (m_QuestInfo != null)
						{
							m_MonthRaceState = m_QuestInfo.CurMonthRaceState;
							if (m_MonthRaceState != MonthRaceState.Open)
							{
								// The NewPve quest only decides the fallback and is not kept. If
								// it exists, the family quest is used, which may be null. If it
								// doesn't, the special quest is used.
								m_QuestInfo = (HotSingleton<QuestMapModel>.Instance.CurNewPveInfo);
								if (m_QuestInfo == null)
								{
									m_QuestInfo = (HotSingleton<QuestMapModel>.Instance.CurSpecialQuestInfo);
								}
								else
								{
									m_QuestInfo = (HotSingleton<QuestMapModel>.Instance.CurFamilyQuestInfo);
								}
							}
						}
						else
						{
							m_QuestInfo = (HotSingleton<QuestMapModel>.Instance.CurNewPveInfo);
							if (m_QuestInfo == null)
							{
								m_QuestInfo = (HotSingleton<QuestMapModel>.Instance.CurSpecialQuestInfo);
							}
							else
							{
								m_QuestInfo = (HotSingleton<QuestMapModel>.Instance.CurFamilyQuestInfo);
							}
						}
					}
				}
				// Runs on every throttled refresh. Each method checks its own PlayerPrefs key, so
				// a popup is queued once per quest Id rather than once per refresh.
				AddInfiniteTowerMessage();
				AddBTNewMessage();
				AddBTMessage();
				AddMonthMessage();
				AddFamilyQuestMessage();
				AddAnniversaryQuestMessage();
				AddPopMessage();
			}
			if (m_QuestInfo != null)
			{
				// Open Babylon towers, an open month race and an open NewPVE-type quest all share
				// the Rect_MonthRace display.
				if (m_QuestInfo.MainType == QuestMainType.NewPVE && m_QuestInfo.CurMonthRaceState == MonthRaceState.Open)
				{
					Rect_None.SetActive(false);
					Rect_MonthRace.SetActive(true);
					Rect_Special.SetActive(false);
					return;
				}
				if (m_QuestInfo.MainType == QuestMainType.BabylonTower || m_QuestInfo.MainType == QuestMainType.BabylonTowerNew)
				{
					if (m_QuestInfo.CurBTState == BabylonTowerState.Open)
					{
						Rect_None.SetActive(false);
						Rect_MonthRace.SetActive(true);
						Rect_Special.SetActive(false);
						return;
					}
				}
				// Uses the stored m_MonthRaceState, not the quest's own field, so this branch can
				// match only when the month race quest was the one fetched.
				if (m_QuestInfo.MainType == QuestMainType.MonthRace && m_MonthRaceState == MonthRaceState.Open)
				{
					Rect_None.SetActive(false);
					Rect_MonthRace.SetActive(true);
					Rect_Special.SetActive(false);
					return;
				}
				if (m_QuestInfo.MainType == QuestMainType.ActiveLevel || m_QuestInfo.MainType == QuestMainType.Season)
				{
					// Only these four Level values select Rect_Special. Any other Level, for
					// example 6, falls to Rect_None.
					if (m_QuestInfo.Level == 3 || m_QuestInfo.Level == 4 || m_QuestInfo.Level == 5 || m_QuestInfo.Level == 7)
					{
						Rect_None.SetActive(false);
						Rect_MonthRace.SetActive(false);
						Rect_Special.SetActive(true);
						return;
					}
					Rect_None.SetActive(true);
					Rect_MonthRace.SetActive(false);
					Rect_Special.SetActive(false);
					return;
				}
				else
				{
					// Any other quest type shows the idle Rect_None display.
					Rect_None.SetActive(true);
					Rect_MonthRace.SetActive(false);
					Rect_Special.SetActive(false);
				}
			}
			else
			{
				Rect_None.SetActive(true);
				Rect_MonthRace.SetActive(false);
				Rect_Special.SetActive(false);
			}
		}

		private void AddInfiniteTowerMessage()
		{
			// Uses a 0/1 flag rather than an Id, so this popup is queued at most once per player
			// ID on this device.
			if (HotSingleton<InfiniteTowerModel>.Instance.IsOpen() && UnityEngine.PlayerPrefs.GetInt(string.Format("Window_InfiniteTowerOpen_{0}", PlayerModel.Instance.ID), 0) == 0)
			{
				UnityEngine.PlayerPrefs.SetInt(string.Format("Window_InfiniteTowerOpen_{0}", PlayerModel.Instance.ID), 1);
				Singleton<MessageQueueManager>.Instance.AddMessage(798, false);
			}
		}

		private void AddBTNewMessage()
		{
			QuestInfo curBabylonTowerNewInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerNewInfo;
			// The key stores the Id of the last tower announced. With a stored 0 and Id 12, the
			// popup is queued and 12 is saved. Later refreshes match and skip, and a new Id
			// triggers the popup again. A quest whose Id is 0 matches the default and is never
			// queued.
			if (curBabylonTowerNewInfo != null && curBabylonTowerNewInfo.CurBTState == BabylonTowerState.Open && UnityEngine.PlayerPrefs.GetInt(string.Format("Window_BabylonTowerNewOpen_{0}", PlayerModel.Instance.ID), 0) != curBabylonTowerNewInfo.Id)
			{
				UnityEngine.PlayerPrefs.SetInt(string.Format("Window_BabylonTowerNewOpen_{0}", PlayerModel.Instance.ID), curBabylonTowerNewInfo.Id);
				Singleton<MessageQueueManager>.Instance.AddMessage(797, false, curBabylonTowerNewInfo);
			}
		}

		private void AddBTMessage()
		{
			QuestInfo curBabylonTowerInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerInfo;
			if (curBabylonTowerInfo != null && curBabylonTowerInfo.CurBTState == BabylonTowerState.Open && UnityEngine.PlayerPrefs.GetInt(string.Format("Window_BabylonTowerOpen_{0}", PlayerModel.Instance.ID), 0) != curBabylonTowerInfo.Id)
			{
				UnityEngine.PlayerPrefs.SetInt(string.Format("Window_BabylonTowerOpen_{0}", PlayerModel.Instance.ID), curBabylonTowerInfo.Id);
				Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.BabylonTowerOpen, false, curBabylonTowerInfo);
			}
		}

		private void AddMonthMessage()
		{
			QuestInfo curMonthRaceQuestInfo = HotSingleton<QuestMapModel>.Instance.CurMonthRaceQuestInfo;
			if (curMonthRaceQuestInfo != null && curMonthRaceQuestInfo.CurMonthRaceState == MonthRaceState.Open && UnityEngine.PlayerPrefs.GetInt(string.Format("Window_MonthRaceOpen_{0}", PlayerModel.Instance.ID), 0) != curMonthRaceQuestInfo.Id)
			{
				UnityEngine.PlayerPrefs.SetInt(string.Format("Window_MonthRaceOpen_{0}", PlayerModel.Instance.ID), curMonthRaceQuestInfo.Id);
				Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.MonthRaceOpen, false, curMonthRaceQuestInfo);
			}
		}

		private void AddFamilyQuestMessage()
		{
			QuestInfo curFamilyQuestInfo = HotSingleton<QuestMapModel>.Instance.CurFamilyQuestInfo;
			// Family and anniversary quests report their open state through CurMonthRaceState.
			// This check repeats the Id-keyed pattern above.
			if (curFamilyQuestInfo != null && curFamilyQuestInfo.CurMonthRaceState == MonthRaceState.Open && UnityEngine.PlayerPrefs.GetInt(string.Format("Window_FamilyQuestOpen_{0}", PlayerModel.Instance.ID), 0) != curFamilyQuestInfo.Id)
			{
				UnityEngine.PlayerPrefs.SetInt(string.Format("Window_FamilyQuestOpen_{0}", PlayerModel.Instance.ID), curFamilyQuestInfo.Id);
				Singleton<MessageQueueManager>.Instance.AddMessage(900, false, curFamilyQuestInfo);
			}
		}

		private void AddAnniversaryQuestMessage()
		{
			QuestInfo curAnniversaryQuestInfo = HotSingleton<QuestMapModel>.Instance.CurAnniversaryQuestInfo;
			if (curAnniversaryQuestInfo != null && curAnniversaryQuestInfo.CurMonthRaceState == MonthRaceState.Open && UnityEngine.PlayerPrefs.GetInt(string.Format("Window_AnniversaryQuestOpen_{0}", PlayerModel.Instance.ID), 0) != curAnniversaryQuestInfo.Id)
			{
				UnityEngine.PlayerPrefs.SetInt(string.Format("Window_AnniversaryQuestOpen_{0}", PlayerModel.Instance.ID), curAnniversaryQuestInfo.Id);
				Singleton<MessageQueueManager>.Instance.AddMessage(910, false, curAnniversaryQuestInfo);
			}
		}

		private void AddPopMessage()
		{
			// NewPve popups are queued only when this switch's value is exactly "0".
			if (Singleton<ApplicationModel>.Instance.GetSwitch("new_pve_tip_open") == "0")
			{
				QuestInfo curNewPveInfo = HotSingleton<QuestMapModel>.Instance.CurNewPveInfo;
				if (curNewPveInfo != null && curNewPveInfo.CurMonthRaceState == MonthRaceState.Open && UnityEngine.PlayerPrefs.GetInt(string.Format("Window_NewPveOpen_{0}", PlayerModel.Instance.ID), 0) != curNewPveInfo.Id)
				{
					UnityEngine.PlayerPrefs.SetInt(string.Format("Window_NewPveOpen_{0}", PlayerModel.Instance.ID), curNewPveInfo.Id);
					Singleton<MessageQueueManager>.Instance.AddMessage(1076, false, curNewPveInfo);
				}
			}
		}
		
		/// <summary>
		/// Overwrites m_QuestInfo. It touches the display only when the world boss is open and the
		/// level is reached, so otherwise the display chosen by SetMonthRaceState stays.
		/// </summary>
		private void SetWorldBossState()
		{
			m_QuestInfo = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo;
			int needLevel = 10;
			if (ConfGameFunction.Get("quests") != null)
			{
				needLevel = ConfGameFunction.Get("quests").needLevel;
			}
			bool levelReached = PlayerModel.Instance.Level >= needLevel;
			if (m_QuestInfo != null && levelReached && m_QuestInfo.CurWorldBossState == WorldBossState.Open)
			{
				// The state test repeats the outer check, so the quest's MainType alone decides
				// whether Rect_MonthRace is forced on.
				if (m_QuestInfo.MainType == QuestMainType.WorldBoss && m_QuestInfo.CurWorldBossState == WorldBossState.Open)
				{
					Rect_None.SetActive(false);
					Rect_MonthRace.SetActive(true);
					Rect_Special.SetActive(false);
				}
				// The popup key stores the boss quest Id, so each new boss Id is announced once
				// per player ID.
				if (UnityEngine.PlayerPrefs.GetInt(string.Format("Window_WorldBossOpen_{0}", PlayerModel.Instance.ID), 0) != m_QuestInfo.Id)
				{
					UnityEngine.PlayerPrefs.SetInt(string.Format("Window_WorldBossOpen_{0}", PlayerModel.Instance.ID), m_QuestInfo.Id);
					Singleton<MessageQueueManager>.Instance.AddMessage(1070, false, m_QuestInfo);
				}
			}
		}
		
		private void CheckFunctionBtnOpen()
		{
			SetMonthRaceState();
			SetWorldBossState();
		}

		#region Model
		
		/// <summary>
		/// Leaves every field unset. No lifecycle runs until SetMonoSkin is called.
		/// </summary>
		public GameButtonQuestScript()
		{
		}

		/// <summary>
		/// A GameObject without a MonoSkin leaves the instance unbound, with no refresh or
		/// subscriptions.
		/// </summary>
		public GameButtonQuestScript(UnityEngine.GameObject go)
		{
			MonoSkin component = go.GetComponent<MonoSkin>();
			if (component != null)
			{
				SetMonoSkin(component);
			}
		}

		public GameButtonQuestScript(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}

		public void SetMonoSkin(MonoSkin monoSkin)
		{
			// Storing this instance on the skin lets GetByComponent return it instead of building
			// a second wrapper.
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			gameObject = monoSkin.gameObject;
			transform = monoSkin.transform;
			Rect_None = monoSkin.GetGameObject("Rect_None");
			Rect_MonthRace = monoSkin.GetGameObject("Rect_MonthRace");
			Rect_Special = monoSkin.GetGameObject("Rect_Special");
			// Called last because Awake's first refresh needs the three Rect objects looked up
			// above.
			AfterSetMonoSkin();
		}

		public static implicit operator bool(GameButtonQuestScript value)
		{
			// True only when the wrapper exists and its monoSkin converts to true, so a wrapper
			// that was never bound tests false.
			return value != null && value.monoSkin;
		}

		public static GameButtonQuestScript GetByComponent(UnityEngine.GameObject go)
		{
			MonoSkin monoSkin = go.GetComponent<MonoSkin>();
			// Reuses the instance already bound to the skin. Otherwise it constructs one, which
			// binds and starts a fresh refresh cycle.
			if (monoSkin != null && monoSkin.bindData is GameButtonQuestScript)
			{
				return (monoSkin.bindData as GameButtonQuestScript);
			}
			return new GameButtonQuestScript(monoSkin);
		}
		#endregion
	}
}
