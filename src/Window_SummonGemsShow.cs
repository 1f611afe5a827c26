/*
 * Plays a reveal sequence for the bonus list taken from SummonGemsModel in OnData, showing one
 * bonus at a time. OnOpen resets the state and calls StartLoadCardSpine for index 0. That call
 * either waits for a hero spine download (LoadAssetCallback) or sets a timer. Both lead to
 * ShowPreColor, which plays the colour effects, then to ShowOneResult, which shows the hero or
 * item and advances curShowIndex. The colour-control animation then calls AnimtionEndCall, which
 * starts the next bonus or calls ShowEndFun to open the next window. The jump flags decide whether
 * a tap skips the gather effect or fast-forwards the current result animation.
 */
using System.Collections.Generic;
using Hot_Project;
using HotMsg;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Spine.Unity;

public class Window_SummonGemsShow : UIWindow
{
    private SummonHeroColorControl summonHeroColorControl;
    private SummonItemColorControl summonItemColorControl;

    private Transform PosObj;
    private Transform PosObj2;
    private Transform EffectPos;
    /// <summary>
    /// Index into bonusList. ShowOneResult advances it as soon as a result appears, so while that
    /// result still animates it already points at the next bonus, which AnimtionEndCall then loads.
    /// </summary>
    private int curShowIndex = 0;

    private GameObject heroBodyObj;
    private Image Image_ItemIcon;
    private GameObject StarEffectObj;
    private GameObject StartEffectColorObj;
    private GameObject EndEffectColorObj;
    private GameObject EndEffectColorObj2;
    private Image NormalImage;
    private Image RalutionImage;
    private List<GameObject> StarList = new List<GameObject>();
    private TextMeshProUGUI TitleText;
    private TextMeshProUGUI NameText;
    private TextMeshProUGUI BonusText;
    private Animation UIAnimation;

    private GameButton ClickBtn;
    /// <summary>
    /// While true, a tap skips straight to the end effects; StartLoadCardSpine and AnimtionEndCall
    /// set it, and it is cleared once the end effects spawn.
    /// </summary>
    private bool isCanJump = false;
    /// <summary>
    /// True only between ShowOneResult and AnimtionEndCall; a tap in that window fast-forwards the
    /// hero or item colour animation instead.
    /// </summary>
    private bool isCanJumpEnd = false;
    private bool isJump = false;
    /// <summary>
    /// Delays in seconds: firstTime is the minimum wait before the first reveal, SecondTime is how
    /// long the gather effect runs before the end effects replace it, ThirdTime is the gap from the
    /// end effects to the result, and SecondShowFirstTime is the wait before every later reveal.
    /// </summary>
    private float firstTime = 3.35f;
    private float SecondTime = 1.4f;
    private float ThirdTime = 0.23f;
    private float SecondShowFirstTime = 0.25f;
    DBonus CurBonusdata = null;

    /// <summary>
    /// Indexed by curRelution; a hero's relation 1 to 6 maps to index 0 to 5 and materials use 5.
    /// For example, relation 4 gives "purple", which makes the end effect name
    /// "effect_ui_summon_end_purple".
    /// </summary>
    List<string> ralutionList = new List<string>() { "red", "green", "blue", "purple", "gold", "white" };
    /// <summary>
    /// Language keys indexed by hero star minus one, covering stars 1 through 5; a 3-star hero gets
    /// "hero_quality_rare_txt".
    /// </summary>
    List<string> qualityList = new List<string>() { "hero_quality_common_txt", "hero_quality_uncommon_txt", "hero_quality_rare_txt", "hero_quality_epic_txt", "hero_quality_legendary_txt" };
    /// <summary>
    /// Together with LoadSpineIndex, this records which spine download is pending.
    /// LoadAssetCallback only continues the reveal when both still match, so clearing the name (a
    /// tap, or ShowPreColor) makes a late callback do nothing beyond bookkeeping.
    /// </summary>
    string CurLoadSpineName = "";
    int LoadSpineIndex;
    private int curRelution;

    /// <summary>
    /// Pooled effect names; the {0} in the other three is filled with a colour from ralutionList.
    /// </summary>
    protected string effectUISummonBegin = "effect_ui_summon_begin";
    protected string effectUISummonEnd = "effect_ui_summon_end_{0}";
    protected string effectUISummonEndLight = "effect_ui_summon_end_light_{0}";
    protected string effectUISummonGather1 = "effect_ui_summon_gather1_{0}";
    private GameButton GameButton_Close;

    /// <summary>
    /// Re-applied to EffectPos on every open.
    /// </summary>
    protected float effectPosition_Y = 150f;

    List<DBonus> bonusList = new List<DBonus>();

    protected override bool IsFullScreen { get { return true; } }

    /// <summary>
    /// Resolves every child reference by path once; the remaining methods assume these are set.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        if (m_needUnload == null)
            m_needUnload = new RecordUnloadAssetsTable();
        PosObj = FindChildComponent<Transform>("RectPos/PosObj");
        PosObj2 = FindChildComponent<Transform>("RectPos/PosObj/PosObj2");
        summonHeroColorControl = FindChildComponent<SummonHeroColorControl>("RectPos/PosObj");
        EffectPos = FindChildComponent<Transform>("EffectPos");


        ClickBtn = FindChildComponent<GameButton>("ClickBtn");
        GameButton_Close = FindChildComponent<GameButton>("ClickBtn/GameButton_Close");
        summonItemColorControl = FindChildComponent<SummonItemColorControl>("ItemSummonToken/mContentRootObj");
        Image_ItemIcon = FindChildComponent<Image>("ItemSummonToken/mContentRootObj/Image_ItemIcon");
        NormalImage = FindChildComponent<Image>("NormalImage");
        RalutionImage = FindChildComponent<Image>("PropertyUI/Obj/RalutionImage");
        TitleText = FindChildComponent<TextMeshProUGUI>("PropertyUI/Obj/TitleText");
        NameText = FindChildComponent<TextMeshProUGUI>("PropertyUI/Obj/NameText");
        BonusText = FindChildComponent<TextMeshProUGUI>("PropertyUI/Obj/BonusText");
        UIAnimation = FindChildComponent<Animation>("PropertyUI/Obj");
        Transform temp = FindChildComponent<Transform>("PropertyUI/Obj/StarObj");
        // StarList follows the child order of StarObj, so star i is the i-th child, which
        // ShowOneResult relies on when it lights the first N stars.
        if (StarList != null)
            StarList.Clear();
        for (int i = 0; i < temp.childCount; i++)
        {
            StarList.Add(temp.GetChild(i).gameObject);
        }
        ClickBtn.AddListener(OnClickNext);
        GameButton_Close.AddListener(OnClickNext_All);

        // 刘海屏，顶部适配
        if (SDKManager.Instance.IsDriftScreen && Screen.height >= 1920)
        {
            float screenHeight = Screen.height;
            float h = screenHeight / 1920;
        }
        // Called last so an override sees all resolved references.
        OnOverrideData();
    }

    /// <summary>
    /// Returns any colour effects left from a previous run to the pool before taking a fresh bonus
    /// list for this run.
    /// </summary>
    protected override void OnData()
    {
        base.OnData();

        if (StartEffectColorObj)
            PoolInstantiater.UnSpawn(true, StartEffectColorObj);
        if (EndEffectColorObj)
            PoolInstantiater.UnSpawn(true, EndEffectColorObj); 
        if (EndEffectColorObj2)
            PoolInstantiater.UnSpawn(true, EndEffectColorObj2);

        bonusList = SummonGemsModel.Instance.GetBonusList();
    }
    public virtual void OnOverrideData()
    {

    }
    /// <summary>
    /// Skips to the end. Setting the index to Count puts every later lookup out of range, so the
    /// OnClickNext call (if a skip is allowed) ends in ShowEndFun through ShowPreColor. ShowEndFun
    /// may therefore run twice, and its _isFirstOpen guard opens the next window only once.
    /// </summary>
    private void OnClickNext_All(object obj)
    {
        UIAnimation.Stop();
        GameObject_DonotDestroyOnLoadScript.Instance.StopAllCoroutines();
        curShowIndex = bonusList.Count;
        OnClickNext(null);
        UIAnimation.Stop();
        ShowEndFun();
    }
    /// <summary>
    /// Handles a tap in two stages. Before the end effects, it drops any pending download match and
    /// jumps to them. After a result is shown, it fast-forwards the colour animation; the flags are
    /// set so that only one stage applies at a time.
    /// </summary>
    private void OnClickNext(object obj)
    {
        if (isCanJump)
        {
            // Clearing the name makes LoadAssetCallback ignore the download it was waiting for, so
            // that bonus is not revealed twice.
            CurLoadSpineName = "";
            GameObject_DonotDestroyOnLoadScript.Instance.StopAllCoroutines();
            isJump = true;
            ShowPreColor(true);
        }
        if (isCanJumpEnd && CurBonusdata != null)
        {
            // Heroes return here; materials fall through to the item control, and any other type
            // is ignored.
            if (CurBonusdata.type == (int)ItemType.ItemTypeHero)
            {
                summonHeroColorControl.JumpAnim();
                return;
            }
            if (CurBonusdata.type == (int)ItemType.ItemTypeMaterial)
            {
                summonItemColorControl.JumpAnim();
            }
        }
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // Arms ShowEndFun so the follow-up window opens only once per open.
        _isFirstOpen = true;
        SoundManager.Instance.StopMusic();
        SoundManager.Instance.PlaySound(2020);
        // The second sound starts 0.75 s after the first; PlayBaoSound stops it when the burst
        // plays.
        UnityUtil.SetTimeOut(0.75f, () =>
        {
            SoundManager.Instance.PlaySound(2021);
        });
        isJump = false;
        isCanJump = false;
        isCanJumpEnd = false;
        ClickBtn.gameObject.SetActive(true);
        WindowManager.HideWindow(HotWindowType.Window_SummonGemsInfo);
        curShowIndex = 0;
        if (EffectPos)
            EffectPos.SetAnchorPositionY(effectPosition_Y);
        // The begin effect is created once and kept across opens; OnClose only deactivates it, and
        // it is registered for unloading with the window.
        if (!StarEffectObj)
        {
            StarEffectObj = PoolInstantiater.GetPoolObject(effectUISummonBegin, Vector3.zero, true, true, 1, true, 20);
            StarEffectObj.transform.localPosition = Vector3.zero;

            StarEffectObj.transform.SetParent(EffectPos, false);
            m_needUnload.AddUnloadPoolGameObject(StarEffectObj);
        }
        AssetItemManager_IconObjectDictionary.Instance.GetIconSpriteAsync(NormalImage, "Summon_Gate", "summon_gate_gem 1");
        m_needUnload.AddUnloadSprite(IconType.IconTypeSummon_Gate);
        StarEffectObj.SetActive(true);
        PosObj.gameObject.SetActive(false);
        Image_ItemIcon.gameObject.SetActive(false);
        BonusText.gameObject.SetActive(false);
        UIAnimation.gameObject.SetActive(false);
        CurLoadSpineName = "";
        // -1 matches no index, so no download callback from an earlier run can trigger a reveal.
        LoadSpineIndex = -1;

        StartLoadCardSpine(curShowIndex);

        GameButton_Close.gameObject.SetActive(false);
        // The skip-all button is hidden unless the game config's test pattern is on.
        if (GameConfigManager.Instance.TestPattern)
            GameButton_Close.gameObject.SetActive(true);
    }
    protected override void OnLaterOpen()
    {
        base.OnLaterOpen();

        //刘海屏，顶部适配
        if (SDKManager.Instance.IsDriftScreen)
        {
            DriftScreenRevertHelper driftScreenRevert = ViewRoot.GetComponent<DriftScreenRevertHelper>();
            if (driftScreenRevert == null)
                driftScreenRevert = ViewRoot.AddComponent<DriftScreenRevertHelper>();
            driftScreenRevert.UpdateDrift();
        }
    }
    /// <summary>
    /// Time when a hero spine download started; the first reveal waits until at least firstTime has
    /// passed since then.
    /// </summary>
    private float oldTime = 0;
    /// <summary>
    /// When an item completes, this re-arms the jump flags and reveals at once if firstTime has
    /// already elapsed since oldTime; otherwise it waits a full firstTime, not the remainder.
    /// </summary>
    private void OnStatusChange(ProgressItemBase progressItem)
    {
        if (progressItem.Status == ProgressItemStatus.Completed)
        {
            isJump = false;
            isCanJump = true;
            isCanJumpEnd = false;
            if (Time.unscaledTime - oldTime >= firstTime)
            {
                ShowPreColor(false);
            }
            else
            {
                UnityUtil.SetTimeOut(firstTime, () =>
                {
                    ShowPreColor(false);
                });
            }
        }

    }
    /// <summary>
    /// Does nothing for an index past the end. The delay and LoadSpineIndex read curShowIndex
    /// rather than index, and both callers pass curShowIndex.
    /// </summary>
    private void StartLoadCardSpine(int index)
    {
        if (index < bonusList.Count)
        {
            CurBonusdata = bonusList[index];
            if (CurBonusdata.type == (int)ItemType.ItemTypeHero)
            {
                ConfHero showhero = ConfHero.Get(CurBonusdata.amountType);

                string spinePath = AssetPathManager.GetAssetRelativePath(AssetType.EHero, showhero.card);
                //判断文件是否在下载列表
                if (Singleton<RemoteResourcesManager>.Instance.NeedDownLoad(spinePath))
                {
                    Log.Info("需要下载Spine.。。。。。。。。。1 ：" + showhero.card);
                    LoadSpineIndex = curShowIndex;
                    CurLoadSpineName = showhero.card;
                    isCanJump = true;
                    isJump = false;
                    isCanJumpEnd = false;
                    oldTime = Time.unscaledTime;
                    AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(showhero.card, LoadAssetCallback);
                }
                else
                {
                    Log.Info("不需要下载走正常流程Spine.。。。。。。。。。1_1 : " + showhero.card);
                    isCanJump = true;
                    isJump = false;
                    isCanJumpEnd = false;
                    UnityUtil.SetTimeOut(curShowIndex <= 0 ? firstTime : SecondShowFirstTime, () =>
                    {
                        ShowPreColor(false);
                    });
                }
            }
            else
            {
                isCanJump = true;
                isJump = false;
                isCanJumpEnd = false;
                UnityUtil.SetTimeOut(curShowIndex <= 0 ? firstTime : SecondShowFirstTime, () =>
                {
                    ShowPreColor(false);
                });
            }    
        }
    }
    /// <summary>
    /// The reference count and unload registration run for every non-empty result, even a stale
    /// one, so a loaded asset is still released with the window.
    /// </summary>
    private void LoadAssetCallback(LoadAssetItem assetItem)
    {
        if (assetItem != null && assetItem.Obj != null)
        {
            if (assetItem.Item != null) {
                assetItem.Item.increaseReferenceCount();
            }
            if (m_needUnload == null)
                m_needUnload = new RecordUnloadAssetsTable();
            m_needUnload.AddUnloadAssetItem(assetItem.Obj);
            Log.Info("对应的本次加载已经返回Spine。。。。。。。2");
            // Continues only if this is the download still awaited for the bonus currently on
            // screen.
            if (CurLoadSpineName == assetItem.FileName && LoadSpineIndex == curShowIndex)
            {
                Log.Info("开始走正规流程 。。。。。。。3");
                // The first bonus still honours the full firstTime. For example, a download
                // returning 1.2 s after oldTime waits another 3.35 - 1.2 = 2.15 s. Later bonuses
                // reveal immediately.
                if (LoadSpineIndex <= 0)
                {
                    float timeNow = Time.unscaledTime - oldTime;
                    if (timeNow >= firstTime)
                    {
                        ShowPreColor(false);
                    }
                    else {
                        UnityUtil.SetTimeOut(firstTime - timeNow, () =>
                        {
                            ShowPreColor(false);
                        });
                    }
                }
                else
                {
                    ShowPreColor(false);
                }
            }
        }
    }
    /// <summary>
    /// The parameter hides the isJump field. With false, it plays the gather effect, then after
    /// SecondTime the end and light effects, then after ThirdTime the result. With true, it spawns
    /// the end effects at once with different depths and sort values. Past the end of the list, it
    /// finishes the sequence instead.
    /// </summary>
    private void ShowPreColor(bool isJump = false)
    {

        CurLoadSpineName = "";
        UIAnimation.gameObject.SetActive(false);
        BonusText.gameObject.SetActive(false);
        if (curShowIndex < bonusList.Count)
        {
            CurBonusdata = bonusList[curShowIndex];
            if (CurBonusdata.type == (int)ItemType.ItemTypeHero)
            {
                ConfHero showhero = ConfHero.Get(CurBonusdata.amountType);
                // Relation 5 gives curRelution 4, so the gather effect becomes
                // "effect_ui_summon_gather1_gold". Types other than hero or material keep the
                // previous colour.
                curRelution = showhero.relation - 1;
            }
            else if (CurBonusdata.type == (int)ItemType.ItemTypeMaterial)
            {
                curRelution = 5;
            }
            // The previous hero body goes back under the pool root, re-activated, before this
            // bonus's effects spawn.
            if (heroBodyObj) {
                heroBodyObj.transform.SetParent(PoolManager.SingleTon().transform, false);
                heroBodyObj.SetActive(true);
                heroBodyObj = null;
            }
            if (StartEffectColorObj)
                PoolInstantiater.UnSpawn(true, StartEffectColorObj);
            if (EndEffectColorObj)
                PoolInstantiater.UnSpawn(true, EndEffectColorObj);
            if (EndEffectColorObj2)
                PoolInstantiater.UnSpawn(true, EndEffectColorObj2);
           


            if (!isJump)
            {
                string name = string.Format(effectUISummonGather1, ralutionList[curRelution]);
                StartEffectColorObj = PoolInstantiater.GetPoolObject(name, Vector3.zero, true, true, 1, true, 30);
                StartEffectColorObj.transform.SetParent(EffectPos, true);
                StartEffectColorObj.transform.localPosition = new Vector3(0, 0, -1000);
                m_needUnload.AddUnloadPoolGameObject(StartEffectColorObj);
                UnityUtil.SetTimeOut(SecondTime, () =>
                {
                    PoolInstantiater.UnSpawn(true, StartEffectColorObj);

                    string name1 = string.Format(effectUISummonEnd, ralutionList[curRelution]);
                    EndEffectColorObj = PoolInstantiater.GetPoolObject(name1, Vector3.zero, true, true, 1, true, 40);
                    EndEffectColorObj.transform.SetParent(EffectPos, true);
                    EndEffectColorObj.transform.localPosition = new Vector3(0, 0, -2000);
                    m_needUnload.AddUnloadPoolGameObject(EndEffectColorObj);

                    string name2 = string.Format(effectUISummonEndLight, ralutionList[curRelution]);
                    EndEffectColorObj2 = PoolInstantiater.GetPoolObject(name2, Vector3.zero, true, true, 1, true, 50);
                    EndEffectColorObj2.transform.SetParent(EffectPos, true);
                    EndEffectColorObj2.transform.localPosition = new Vector3(0, 0, -3000);
                    m_needUnload.AddUnloadPoolGameObject(EndEffectColorObj2);

                    // Clearing isCanJump once the end effects exist stops a tap from restarting
                    // them; the timer then hands over to ShowOneResult.
                    isCanJump = false;
                    UnityUtil.SetTimeOut(ThirdTime, ShowOneResult);

                    PlayBaoSound();
                });
            }
            else {
                string name1 = string.Format(effectUISummonEnd, ralutionList[curRelution]);
                EndEffectColorObj = PoolInstantiater.GetPoolObject(name1, Vector3.zero, true, true, 1, true, 30);
                EndEffectColorObj.transform.SetParent(EffectPos, true);
                EndEffectColorObj.transform.localPosition = new Vector3(0, 0, -100);
                m_needUnload.AddUnloadPoolGameObject(EndEffectColorObj);

                string name2 = string.Format(effectUISummonEndLight, ralutionList[curRelution]);
                EndEffectColorObj2 = PoolInstantiater.GetPoolObject(name2, Vector3.zero, true, true, 1, true, 40);
                EndEffectColorObj2.transform.SetParent(EffectPos, true);
                EndEffectColorObj2.transform.localPosition = new Vector3(0, 0, -200);
                m_needUnload.AddUnloadPoolGameObject(EndEffectColorObj2);

                isCanJump = false;
                UnityUtil.SetTimeOut(ThirdTime, ShowOneResult);

                PlayBaoSound();
            }
        }
        else
        {
            ShowEndFun();
        }
    }
    /// <summary>
    /// Hides the result area and returns every effect, including the begin effect, to the pool.
    /// Only the first call after an open shows the SummonHero window.
    /// </summary>
    private void ShowEndFun() {
        ClickBtn.gameObject.SetActive(false);
        PosObj.gameObject.SetActive(false);
        if (StartEffectColorObj)
            PoolInstantiater.UnSpawn(true, StartEffectColorObj);
        if (EndEffectColorObj)
            PoolInstantiater.UnSpawn(true, EndEffectColorObj);
        if (EndEffectColorObj2)
            PoolInstantiater.UnSpawn(true, EndEffectColorObj2);
        if (StarEffectObj)
            PoolInstantiater.UnSpawn(true, StarEffectObj);
        if (!_isFirstOpen)
            return;
        _isFirstOpen = false;
        WindowManager.ShowWindow(WindowID.WindowID_SummonHero);
        UIAnimation.gameObject.SetActive(false);
    }
    /// <summary>
    /// Stops the delayed open sound, then picks the burst sound. Heroes below 5 stars and all
    /// non-hero bonuses share one sound, and heroes with 5 or more stars get the other.
    /// </summary>
    private void PlayBaoSound()
    {
        SoundManager.Instance.StopSound(2021);
        if (curShowIndex < bonusList.Count)
        {
            CurBonusdata = bonusList[curShowIndex];
            if (CurBonusdata.type == (int)ItemType.ItemTypeHero)
            {
                ConfHero showhero = ConfHero.Get(CurBonusdata.amountType);
                if (showhero.star < 5)
                {
                    SoundManager.Instance.PlaySound(2022);
                }
                else
                {
                    SoundManager.Instance.PlaySound(2023);
                }
            }
            else
            {
                SoundManager.Instance.PlaySound(2022);
            }
        }

    }
    /// <summary>
    /// Fills the result panel for the current bonus and starts its colour animation, whose end
    /// callback is AnimtionEndCall.
    /// </summary>
    private void ShowOneResult()
    {
        BonusText.gameObject.SetActive(false);
        UIAnimation.gameObject.SetActive(true);
        if (curShowIndex < bonusList.Count)
        {
            CurBonusdata = bonusList[curShowIndex];
            if (CurBonusdata.type == (int)ItemType.ItemTypeHero)
            {
                Image_ItemIcon.gameObject.SetActive(false);
                ConfHero showhero = ConfHero.Get(CurBonusdata.amountType);
                PosObj.gameObject.SetActive(true);

                RalutionImage.gameObject.SetActive(true);
                // The quality sprite name comes from the relation, so relation 3 looks up "3_1".
                RalutionImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconTypeCarHeroQuality, string.Format("{0}_1", showhero.relation));
                m_needUnload.AddUnloadSprite(IconType.IconTypeCarHeroQuality);
                NameText.text = LanguageManager.Instance.GetLanguageText(showhero.name);
                TitleText.text = LanguageManager.Instance.GetLanguageText(qualityList[showhero.star - 1]);
                for (int i = 0; i < StarList.Count; i++)
                {
                    if (i < showhero.star)
                    {
                        StarList[i].SetActive(true);
                    }
                    else
                    {
                        StarList[i].SetActive(false);
                    }
                }
                // The hero body is a pooled spine object placed under PosObj2. PosObj2's anchored
                // position and scale come from the hero config, so each hero can be framed on its
                // own.
                heroBodyObj = PoolInstantiater.GetPoolSpineObject(showhero.model);
                m_needUnload.AddUnloadPoolGameObject(heroBodyObj);
                RectTransform rectTransform = PosObj2.GetComponent<RectTransform>();
                rectTransform.anchoredPosition = new Vector2(showhero.summonPosX, showhero.summonPosY);
                rectTransform.localScale = new Vector3(showhero.summonCardSize, showhero.summonCardSize, showhero.summonCardSize);
                SkeletonGraphic skeleton = null;
                if (heroBodyObj)
                {
                    skeleton = heroBodyObj.GetComponentInChildren<SkeletonGraphic>();
                    if (skeleton)
                    {
                        heroBodyObj.transform.localPosition = Vector3.zero;
                        heroBodyObj.transform.SetParent(PosObj2, false);
                        // The skeleton is frozen and given the grayscale shader so that
                        // summonHeroColorControl can drive its material through the reveal
                        // animation.
                        skeleton.freeze = true;
                        ShaderManager.SetEffect(heroBodyObj.transform, ShaderType.UIGrayScaleAlpha);
                        summonHeroColorControl.InitMaterial(skeleton.material, skeleton);
                        summonHeroColorControl.PlayAnimation(AnimtionEndCall);
                    }
                    else {
                        // Without a SkeletonGraphic, the pool for that model is cleared and the
                        // sequence advances at once. The index is incremented here and the method
                        // returns, so the increment at the end does not run a second time.
                        PoolManager.instance.ClearOnePool(showhero.model);
                        GameObject.Destroy(heroBodyObj);
                        heroBodyObj = null;
                        isCanJumpEnd = false;
                        curShowIndex++;
                        AnimtionEndCall();
                        return;
                    }
                }
                else
                {
                    PoolManager.instance.ClearOnePool(showhero.model);
                    GameObject.Destroy(heroBodyObj);
                    heroBodyObj = null;
                    // With no body at all, a fixed 2.4 s timer stands in for the animation's end
                    // callback; here the index advances through the common tail below.
                    UnityUtil.SetTimeOut(2.4f, () =>
                    {
                        AnimtionEndCall();
                    });
                }

                UIAnimation.Rewind();
                UIAnimation.Play(PlayMode.StopAll);
            }
            else if (CurBonusdata.type == (int)ItemType.ItemTypeMaterial)
            {
                PosObj.gameObject.SetActive(false);

                ConfItem showitem = ConfItem.Get(CurBonusdata.amountType);
                int amount = CurBonusdata.amount;
                RalutionImage.gameObject.SetActive(false);
                NameText.text = LanguageManager.Instance.GetLanguageText(showitem.name);
                // Materials show their amount as the title; an amount of 30 reads "x30", and all
                // stars are hidden.
                TitleText.text = string.Format("x{0}", amount);
                for (int i = 0; i < StarList.Count; i++)
                {
                    StarList[i].SetActive(false);
                }
                Image_ItemIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconTypeIcon, showitem.icon);
                Image_ItemIcon.gameObject.SetActive(true);
                m_needUnload.AddUnloadSprite(IconType.IconTypeIcon);
                summonItemColorControl.PlayAnimation(AnimtionEndCall);

                UIAnimation.Rewind();
                UIAnimation.Play(PlayMode.StopAll);
            }
        }
        // Opens the fast-forward window for taps and points the index at the next bonus for
        // AnimtionEndCall.
        isCanJumpEnd = true;
        curShowIndex++;
    }

    /// <summary>
    /// Adds Order to the sortingOrder of every Renderer under game, including inactive ones.
    /// </summary>
    private void SetParticleSystemSortingLayerByActor(int Order, GameObject game)
    {
        Renderer[] render = game.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer _render in render)
        {
            _render.sortingOrder += Order;
        }
    }
    /// <summary>
    /// Ends one result: it re-arms the pre-reveal skip, hides the result and its effects, then
    /// either restarts the begin effect and loads the next bonus or finishes.
    /// </summary>
    private void AnimtionEndCall()
    {
        isJump = false;
        isCanJumpEnd = false;
        isCanJump = true;
        Image_ItemIcon.gameObject.SetActive(false);
        PosObj.gameObject.SetActive(false);
        UIAnimation.gameObject.SetActive(false);
        if (StartEffectColorObj)
            PoolInstantiater.UnSpawn(true, StartEffectColorObj);
        if (EndEffectColorObj)
            PoolInstantiater.UnSpawn(true, EndEffectColorObj);
        if (EndEffectColorObj2)
            PoolInstantiater.UnSpawn(true, EndEffectColorObj2);
        GameObject_DonotDestroyOnLoadScript.Instance.StopAllCoroutines();

        if (curShowIndex < bonusList.Count)
        {
            if (StarEffectObj)
                StarEffectObj.SetActive(true);
            StartLoadCardSpine(curShowIndex);
        }
        else
        {
            ShowEndFun();
        }
    }
    
    /// <summary>
    /// The back action behaves like a tap on the screen.
    /// </summary>
    public override void OnBack()
    {
        base.OnBack();
        OnClickNext(null);
    }

    /// <summary>
    /// False keeps the window open until ShowEndFun or an explicit close.
    /// </summary>
    public override bool IsAutoClose { get { return false; } }
    private bool _isFirstOpen;
    /// <summary>
    /// Deactivates the begin effect but keeps the object, returns the colour effects to the pool
    /// and restores the music before dropping the UI references.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        if(StarEffectObj != null)
            StarEffectObj.SetActive(false);
        SoundManager.Instance.StopMusic();
        SoundManager.Instance.PlayMusic(2001);
        if (StartEffectColorObj)
            PoolInstantiater.UnSpawn(true, StartEffectColorObj);
        if (EndEffectColorObj)
            PoolInstantiater.UnSpawn(true, EndEffectColorObj);
        if (EndEffectColorObj2)
            PoolInstantiater.UnSpawn(true, EndEffectColorObj2);

        PosObj = null;
        PosObj2 = null;
        Image_ItemIcon = null;
        summonHeroColorControl = null;
        EffectPos = null;
        ClickBtn = null;
        NormalImage = null;
        RalutionImage = null;
        TitleText = null;
        NameText = null;
        BonusText = null;
        UIAnimation = null;
        summonItemColorControl = null;
        Dispose();

    }
}
