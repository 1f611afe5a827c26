/*
 * Plays the step-by-step reveal of summon results in a full-screen window, then hands off to the
 * gain window. Opening runs StartLoadCardSpine on the first entry of SummonModel.SummonShowList.
 * Each entry may wait for an async asset load, then shows a gathering colour effect, a burst
 * effect and a result card: a hero Spine, troop shards or an artifact icon. The colour control's
 * finish callback moves on to the next entry. Between normal entries a short extra-summon counter
 * animation can run, and the entries of AdditionalSummonShowList then go through a parallel Final
 * chain. The steps share curShowIndex, curAdditionShowIndex, summonType and the isCanJump and
 * isCanJumpEnd flags, which the click handlers read to skip the current stage.
 */
using DG.Tweening;
using msg;
using Spine.Unity;
using System.Collections.Generic;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 抽英雄界面展示--收获
/// </summary>
public class Window_SummonShowHarvest : UIWindow
{
    //抽取颜色的对象
    private SummonHeroColorControl summonHeroColorControl = null;
    /// <summary>
    /// Drives the reveal animation of troop-shard results; ShowOneResult hands it AnimtionEndCall
    /// or FinalAnimtionEndCall as the finish callback, and a click while a troop result is showing
    /// calls its JumpAnim.
    /// </summary>
    private SummonTroopColorControl summonTroopColorControl;
    /// <summary>
    /// Same role for artifact results; its parent object is the artifact display panel, which every
    /// stage shows or hides through transform.parent.
    /// </summary>
    private SummonAirtfactColorControl summonArtiColorControl;
    //英雄展示对象
    private Transform PosObj = null;
    //英雄身体展示对象
    private Transform PosObj2 = null;
    //碎片物品对象
    private Transform ItemTroop = null;
    /// <summary>
    /// The five shard images all receive the same head-icon sprite; only the fifth depends on the
    /// star count and is shown at star 5 alone.
    /// </summary>
    private Image troopImage1 = null;
    private Image troopImage2 = null;
    private Image troopImage3 = null;
    private Image troopImage4 = null;
    private Image troopImage5 = null;
    //神器展示对象
    private Image artifactImage = null;
    //特效的位置变换
    private Transform EffectPos = null;
    //英雄展示
    private GameObject heroBodyObj = null;
    //光球的粒子
    private GameObject StarEffectObj = null;
    //聚集颜色的的特效
    private GameObject StartEffectColorObj = null;
    //爆发的颜色特效
    private GameObject EndEffectColorObj = null;
    //爆发霞光
    private GameObject EndEffectColorObj2 = null;
    //额外召唤特效
    private GameObject ExtraEffectObj = null;
    //查看召唤的按钮
    private GameButton ClickBtn = null;
    /// <summary>
    /// Reported to the window base so the reveal is treated as a full-screen window.
    /// </summary>
    protected override bool IsFullScreen => true;

    /// <summary>
    /// Background image; OnInit scales it to the screen aspect, and ExtraSummonAnimation sits on
    /// its child "Image".
    /// </summary>
    private Image NormalImage = null;
    /// <summary>
    /// Shows the relation icon looked up by the key "{relation}_1", so relation 3 gives "3_1".
    /// </summary>
    private Image RalutionImage = null;
    //光球数组
    private List<GameObject> StarList = new List<GameObject>();
    /// <summary>
    /// Quality title from qualityList, localized name, and a bonus line that is shown only for the
    /// featured month hero or a hero in HideHeroList.
    /// </summary>
    private TextMeshProUGUI TitleText = null;
    private TextMeshProUGUI NameText = null;
    private TextMeshProUGUI BonusText = null;
    /// <summary>
    /// Animation on the property panel; each result rewinds and replays it, and the skip-all path
    /// stops it.
    /// </summary>
    private Animation UIAnimation = null;

    //额外召唤层
    //开始额外召唤
    private TextMeshProUGUI StartExtraSummonText = null;
    //额外召唤次数背景
    private Image TotalExtraBg = null;
    //额外召唤次数背景2
    private Image TotalExtraBg2 = null;
    //额外召唤文字
    private TextMeshProUGUI TotalExtraText = null;
    //额外召唤特殊标题背景
    private Image ExtraTitleBg = null;
    /// <summary>
    /// Second title background layer; it fades in and out together with ExtraTitleBg.
    /// </summary>
    private Image ExtraTitleBg2 = null;
    //额外召唤特殊标题
    private TextMeshProUGUI ExtraTitleText = null;
    //额外召唤次数
    private TextMeshProUGUI ExtraCountText = null;
    //额外召唤动画
    private Animation ExtraSummonAnimation = null;

    //Dotween动画
    private Sequence StartExtraSummonTextSequence;
    /// <summary>
    /// One sequence per extra-summon UI element, created once in OnInit; the fade helpers append to
    /// these and StopAllDoTweenSequence kills them.
    /// </summary>
    private Sequence TotalExtraBgSequence;
    private Sequence TotalExtraBg2Sequence;
    private Sequence TotalExtraTextSequence;
    private Sequence ExtraTitleBgSequence;
    private Sequence ExtraTitleBg2Sequence;
    private Sequence ExtraTitleTextSequence;
    private Sequence ExtraCountTextSequence;

    //开始时间
    private float firstTime = 3.35f;
    //爆发时间
    private float SecondTime = 1.4f;
    //结束出现时间
    private float ThirdTime = 0.23f;
    //额外召唤开始时间
    private float firstExtraTime = 0.25f;
    /// <summary>
    /// SecondExtraTime is the wait from starting ExtraSummonAnimation to showing the gained count,
    /// ThirdExtraTime the wait before leaving that phase, and SecondShowFirstTime the short
    /// pre-delay that every entry after the first uses instead of firstTime.
    /// </summary>
    private float SecondExtraTime = 1.0f;
    private float ThirdExtraTime = 1.2f;
    private float SecondShowFirstTime = 0.25f;

    /// <summary>
    /// Reassigned from the normal or additional list by the load, pre-colour, result and sound
    /// steps; OnClickNext reads its type to pick which colour control to jump.
    /// </summary>
    private msg.DBonus CurBonusdata = null; //当前抽取出来的结果

    /// <summary>
    /// Colour suffix per relation, indexed by relation - 1: relation 1 gives "red", relation 5
    /// gives "gold", so relation must lie in 1..5.
    /// </summary>
    private List<string> ralutionList = new List<string>() { "red", "green", "blue", "purple", "gold" };
    /// <summary>
    /// Localization keys indexed by star - 1, so star must lie in 1..5; star 4 selects
    /// "hero_quality_epic_txt".
    /// </summary>
    private List<string> qualityList = new List<string>() { "hero_quality_common_txt", "hero_quality_uncommon_txt", "hero_quality_rare_txt", "hero_quality_epic_txt", "hero_quality_legendary_txt" };
    //当前要跳过的spine的名字
    private string CurLoadSpineName = "";
    /// <summary>
    /// Together with CurLoadSpineName, records which entry an async load was started for; the load
    /// callbacks go on only when both still match, so a load returning after a skip has cleared the
    /// name is ignored. OnOpen sets it to -1.
    /// </summary>
    private int LoadSpineIndex = 0;
    /// <summary>
    /// True while an entry waits for its burst: set when its load or timer starts, cleared when the
    /// burst effects spawn. A click in that window skips straight to the burst.
    /// </summary>
    private bool isCanJump = false;
    /// <summary>
    /// True while a result card is animating; a click then calls JumpAnim on the colour control
    /// matching the entry's type.
    /// </summary>
    private bool isCanJumpEnd = false;

    /// <summary>
    /// Set when a click skips the wait; cleared on open, on each new load and in both end
    /// callbacks.
    /// </summary>
    private bool isJump = false;

    /// <summary>
    /// Particle overlay instantiated under the artifact image for five-star artifacts that
    /// configure one; destroyed before each artifact result, so at most one exists.
    /// </summary>
    private GameObject ItemEffect1;
    //开始特效--颜色光点
    protected string effectUISummonBegin = "effect_ui_summon_begin";

    //结束特效--颜色点击
    protected string effectUISummonEnd = "effect_ui_summon_end_{0}";
    //结束特效--颜色光点
    protected string effectUISummonEndLight = "effect_ui_summon_end_light_{0}";

    //聚集特效 -
    protected string effectUISummonGather1 = "effect_ui_summon_gather1_{0}";

    //额外召唤特效
    protected string effectUIExtraSummonBegin = "effect_ui_summon_1";


    /// <summary>
    /// Anchored Y position given to EffectPos on every open.
    /// </summary>
    protected float effectPosition_Y = 82;

    /// <summary>
    /// Index into ralutionList, set to relation - 1 by the pre-colour steps and read again by their
    /// delayed burst lambdas.
    /// </summary>
    private int curRelution = 0;
    //区分普通召唤和额外召唤
    private int summonType = 0;
    //当前显示的下标
    private int curShowIndex = 0;
    //额外召唤的显示下标
    private int curAdditionShowIndex = 0;
    //额外召唤的次数
    private int curExtraCount = 0;
    //是否需要跳过额外召唤
    private bool isJumpExtraCountSummon = false;

    /// <summary>
    /// Skip-all button under ClickBtn; hidden on open unless GameConfigManager.TestPattern is set.
    /// </summary>
    private GameButton GameButton_Close;

    /// <summary>
    /// Set in OnOpen and cleared by the first ShowEndFun, so the gain window opens at most once per
    /// open even when ShowEndFun runs several times, as it does on skip-all.
    /// </summary>
    bool _isFirstOpen = false;

    /// <summary>
    /// Unscaled time at which an async load began; the callbacks subtract it from the current time
    /// to pad the first entry's intro up to firstTime.
    /// </summary>
    private float oldTime=0f;
    
    
    /// <summary>
    /// Looks up every child component by path, creates the eight tween sequences, hides the
    /// extra-summon UI and collects the star icons; OnOpen and every later step rely on these
    /// references being set here.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        // The unload table records pooled objects, sprites and asset items taken during the reveal
        // so they are released with the window.
        if (m_needUnload == null)
        {
            m_needUnload = new RecordUnloadAssetsTable();
        }
        PosObj = FindChildComponent<Transform>("RectPos/PosObj");
        PosObj2 = FindChildComponent<Transform>("RectPos/PosObj/PosObj2");
        summonHeroColorControl = FindChildComponent<SummonHeroColorControl>("RectPos/PosObj");
        ItemTroop = FindChildComponent<Transform>("ItemTroop");

        EffectPos = FindChildComponent<Transform>("EffectPos");

        ClickBtn = FindChildComponent<GameButton>("ClickBtn");
        GameButton_Close = FindChildComponent<GameButton>("ClickBtn/GameButton_Close");

        summonTroopColorControl = FindChildComponent<SummonTroopColorControl>("ItemTroop/mContentRootObj");
        summonArtiColorControl= FindChildComponent<SummonAirtfactColorControl>("ItemAirtfact/mContentRootObj");
        artifactImage = FindChildComponent<Image>("ItemAirtfact/mContentRootObj/troopImage1");


        troopImage1 = FindChildComponent<Image>("ItemTroop/mContentRootObj/troopImage1");
        troopImage2 = FindChildComponent<Image>("ItemTroop/mContentRootObj/troopImage2");
        troopImage3 = FindChildComponent<Image>("ItemTroop/mContentRootObj/troopImage3");
        troopImage4 = FindChildComponent<Image>("ItemTroop/mContentRootObj/troopImage4");
        troopImage5 = FindChildComponent<Image>("ItemTroop/mContentRootObj/troopImage5");

        NormalImage = FindChildComponent<Image>("NormalImage");
        RalutionImage = FindChildComponent<Image>("PropertyUI/Obj/RalutionImage");
        TitleText = FindChildComponent<TextMeshProUGUI>("PropertyUI/Obj/TitleText");
        NameText = FindChildComponent<TextMeshProUGUI>("PropertyUI/Obj/NameText");
        BonusText = FindChildComponent<TextMeshProUGUI>("PropertyUI/Obj/BonusText");
        UIAnimation = FindChildComponent<Animation>("PropertyUI/Obj");


        StartExtraSummonText = FindChildComponent<TextMeshProUGUI>("ExtraUI/StartExtraSummonText");
        TotalExtraBg = FindChildComponent<Image>("ExtraUI/TotalExtraBg");
        TotalExtraBg2 = FindChildComponent<Image>("ExtraUI/TotalExtraBg/TotalExtraBg2");
        TotalExtraText = FindChildComponent<TextMeshProUGUI>("ExtraUI/TotalExtraBg/TotalExtraText");
        ExtraCountText = FindChildComponent<TextMeshProUGUI>("ExtraUI/Obj/ExtraCountText");
        ExtraTitleBg = FindChildComponent<Image>("ExtraUI/ExtraTitleBg");
        ExtraTitleText = FindChildComponent<TextMeshProUGUI>("ExtraUI/ExtraTitleBg/ExtraTitleText");
        ExtraSummonAnimation = FindChildComponent<Animation>("NormalImage/Image");
        ExtraTitleBg2 = FindChildComponent<Image>("ExtraUI/ExtraTitleBg/ExtraTitleBg2");

        // Created once per window instance; every fade helper appends to these sequences rather
        // than creating new ones.
        StartExtraSummonTextSequence = DOTween.Sequence();
        TotalExtraBgSequence = DOTween.Sequence();
        TotalExtraBg2Sequence = DOTween.Sequence();
        TotalExtraTextSequence = DOTween.Sequence();
        ExtraTitleBgSequence = DOTween.Sequence();
        ExtraTitleBg2Sequence = DOTween.Sequence();
        ExtraTitleTextSequence = DOTween.Sequence();
        ExtraCountTextSequence = DOTween.Sequence();

        //默认隐藏
        StartExtraSummonText.gameObject.SetActive(false);
        TotalExtraBg.gameObject.SetActive(false);
        TotalExtraBg2.gameObject.SetActive(false);
        TotalExtraText.gameObject.SetActive(false);
        ExtraTitleBg.gameObject.SetActive(false);
        ExtraTitleBg2.gameObject.SetActive(false);
        ExtraTitleText.gameObject.SetActive(false);
        ExtraCountText.gameObject.SetActive(false);

        // Appending fade-outs to the already hidden elements brings their alpha to 0, so each
        // first fade-in starts from transparent.
        PlayStartExtraSummonFadeOutDoTweenSequence();
        PlayTotalExtraBgFadeOutDoTweenSequence();
        PlayExtraCountFadeOutDoTweenSequence();
        PlayExtraTitleFadeOutDoTweenSequence();
        Transform StarContent= FindChildComponent<Transform>("PropertyUI/Obj/StarObj");

        // Cleared before refilling so a repeated init does not collect the same star objects
        // twice; the order follows StarObj's child order, which the star loops depend on.
        if(StarList != null)
        {
            StarList.Clear();
        }
        for(int i= 0; i < StarContent.childCount; i++)
        {
            StarList.Add(StarContent.GetChild(i).gameObject);
        }

        // Progress state is reset so a reused window starts from the first normal entry in the
        // normal phase.
        curShowIndex = 0;
        curAdditionShowIndex = 0;
        summonType = 0;
        curExtraCount = 0;
        // ClickBtn skips the current stage; the close button skips the whole reveal.
        ClickBtn.AddListener(OnClickNext);
        GameButton_Close.AddListener(OnClickNext_All);

        // The background scale follows the layer manager's enlarge multiple, unless drift screen
        // is on: then heights of 1920 or more scale by height / 1920 (2400 gives 1.25) and smaller
        // heights use 1.3.
        NormalImage.transform.localScale = new Vector3(Singleton<LayerManager>.Instance.UIAspectRatioInfo.EnlargeMultiple, Singleton<LayerManager>.Instance.UIAspectRatioInfo.EnlargeMultiple);
        if (SDKManager.Instance.IsDriftScreen)
        {
            var scale = 0f;
            if (Screen.height >= 1920)
            {
                scale = Screen.height / (float)1920;
            }
            else
            {
                scale = 1.3f;
            }

            NormalImage.transform.localScale = new Vector3(scale, scale,1);
        }

        // Hook for subclasses, run after all references and listeners are set.
        OnOverrideData();
    }

    /// <summary>
    /// Returns colour effects left over from a previous reveal to the pool before new data is
    /// shown.
    /// </summary>
    protected override void OnData()
    {
        base.OnData();
        if (StartEffectColorObj)
        {
            PoolInstantiater.UnSpawn(true, StartEffectColorObj);
        }
        if (EndEffectColorObj)
        {
            PoolInstantiater.UnSpawn(true, EndEffectColorObj);
        }
        if (EndEffectColorObj2)
        {
            PoolInstantiater.UnSpawn(true, EndEffectColorObj2);
        }
    }
    /// <summary>
    /// Empty here; a subclass override runs at the end of OnInit with every reference already
    /// found.
    /// </summary>
    public virtual void OnOverrideData()
    {
    }

    /// <summary>
    /// 点击查看召唤的结果
    /// </summary>
    /// <param name="obj"></param>
    //直接跳转至结果
    private void OnClickNext_All(object obj)
    {
        // Stops the UI animations, every coroutine on the shared persistent object and all
        // extra-summon tweens, so no delayed step scheduled there fires after the skip.
        UIAnimation.Stop();
        ExtraSummonAnimation.Stop();
        GameObject_DonotDestroyOnLoadScript.Instance.StopAllCoroutines();
       
        StopAllDoTweenSequence();

        //判断是额外召唤 还是 普通召唤
        //普通召唤直接给出结果
        curShowIndex =Singleton<SummonModel>.Instance.SummonShowList.Count;
        if (Singleton<SummonModel>.Instance.AdditionalSummonShowList != null)
        {
            curAdditionShowIndex = Singleton<SummonModel>.Instance.AdditionalSummonShowList.Count;
        }

        OnClickNext(null);

        UIAnimation.Stop();
        ExtraSummonAnimation.Stop();
        ShowEndFun();
    }

    private void OnClickNext(object obj)
    {
        // A click in the normal phase tells AnimtionEndCall to skip the extra-count animation
        // after the current card; ShowPreColor clears the request when the next entry starts, so
        // only clicks made during the current entry count.
        if (summonType == 0)
        {
            isJumpExtraCountSummon = true;
        }
        // While waiting for the burst, pending coroutines are stopped, any unfinished load is
        // disowned by clearing CurLoadSpineName, and the entry jumps straight to its burst
        // effects; tweens are stopped softly so the running extra total stays visible.
        if (isCanJump)
        {
            CurLoadSpineName = "";
            GameObject_DonotDestroyOnLoadScript.Instance.StopAllCoroutines();
            StopAllDoTweenSequence(false);
            isJump = true;
            //查看当前是否已经显示了最后的结果了
            //是的化关掉当前界面
            //没有则直接展示，结果
            if(summonType == 0 || summonType == 1)
            {
                // In the normal and extra-count phases the next normal entry comes first, then the
                // first remaining additional entry; with both lists used up the reveal ends.
                if (curShowIndex < Singleton<SummonModel>.Instance.SummonShowList.Count)
                {
                    ShowPreColor(true);
                }
                else if (Singleton<SummonModel>.Instance.AdditionalSummonShowList != null && curAdditionShowIndex < Singleton<SummonModel>.Instance.AdditionalSummonShowList.Count )
                {
                    ShowFinalPreColor(true);
                }
                else
                {
                    ShowEndFun();
                }
            }
            else if(summonType == 2)
            {
                if (Singleton<SummonModel>.Instance.AdditionalSummonShowList != null &&curAdditionShowIndex < Singleton<SummonModel>.Instance.AdditionalSummonShowList.Count )
                {
                    ShowFinalPreColor(true);
                }
                else
                {
                    ShowEndFun();
                }

            }
        }

        // While a card animates, the click goes to the colour control for the entry's type;
        // ItemTypeHero and ItemTypeArtifact are matched, any other type goes to the troop control.
        if (isCanJumpEnd)
        {
            if (CurBonusdata != null)
            {
                if (CurBonusdata.type == (int)ItemType.ItemTypeHero)//英雄
                {
                    summonHeroColorControl.JumpAnim();
                }
                else if (CurBonusdata.type == (int)ItemType.ItemTypeArtifact)//神器
                {
                    summonArtiColorControl.JumpAnim();
                }
                else//兵种
                {
                    summonTroopColorControl.JumpAnim();
                }

            }
        }
    }

    protected override void OnOpen()
    {
        // Starts the intro sound at once and a second cue 0.75 s later; PlayBaoSound stops that
        // second cue when a burst plays.
        base.OnOpen();
        _isFirstOpen = true;
        SoundManager.Instance.StopMusic();
        SoundManager.Instance.PlaySound(2020);
        UnityUtil.SetTimeOut(0.75f, () => { SoundManager.Instance.PlaySound(2021); });

        NormalImage.gameObject.SetActive(true);
        isJump = false;
        isCanJump = false;
        isCanJumpEnd = false;
        ClickBtn.gameObject.SetActive(true);

        // Hides the lobby extension window while the full-screen reveal runs.
        WindowManager.HideWindow(WindowID.WindowID_LobbyMainExtend);
        curShowIndex = 0;

        if (EffectPos)
        {
            ExtendUtils.SetAnchorPositionY(EffectPos, effectPosition_Y);
        }
        //创建光球
        if (!StarEffectObj)
        {
            // The light-ball and extra-summon effects are taken from the pool only when the fields
            // are empty, so a reopened window reuses them; both are parented to EffectPos and
            // recorded for unloading.
            StarEffectObj = PoolInstantiater.GetPoolObject(effectUISummonBegin, Vector3.zero, true, true, 1, true, 20);
            StarEffectObj.transform.localPosition = Vector3.zero;
            StarEffectObj.transform.SetParent(EffectPos,false);
            m_needUnload.AddUnloadPoolGameObject(StarEffectObj);
        }

        if (!ExtraEffectObj)
        {
            ExtraEffectObj = PoolInstantiater.GetPoolObject(effectUIExtraSummonBegin, Vector3.zero, true, true, 1, true, 20);
            ExtraEffectObj.transform.localPosition = Vector3.zero;
            ExtraEffectObj.transform.SetParent(EffectPos, false);
            m_needUnload.AddUnloadPoolGameObject(ExtraEffectObj);
        }

        // Only the light ball shows until the first burst; every result panel starts hidden.
        StarEffectObj.SetActive(true);
        PosObj.gameObject.SetActive(false);
        ItemTroop.gameObject.SetActive(false);
        summonArtiColorControl.transform.parent.gameObject.SetActive(false);
        BonusText.gameObject.SetActive(false);
        UIAnimation.gameObject.SetActive(false);
        CurLoadSpineName = "";
        // -1 matches no entry, so a load callback left over from an earlier open cannot start this
        // reveal.
        LoadSpineIndex = -1;
        // With an empty SummonShowList nothing is scheduled here.
        StartLoadCardSpine(curShowIndex);
        // The skip-all button is shown only in test mode.
        GameButton_Close.gameObject.SetActive(false);
        if (GameConfigManager.Instance.TestPattern)
        {
            GameButton_Close.gameObject.SetActive(true);
        }
    }

    protected override void OnLaterOpen()
    {
        base.OnLaterOpen();
        // On drift screens, adds a DriftScreenRevertHelper to the root the first time and
        // refreshes it on every open.
        if (SDKManager.Instance.IsDriftScreen)
        {
            DriftScreenRevertHelper driftScreenRevertHelper = ViewRoot.GetComponent<DriftScreenRevertHelper>();
            if (driftScreenRevertHelper == null)
            {
                driftScreenRevertHelper = ViewRoot.AddComponent<DriftScreenRevertHelper>();
            }
            driftScreenRevertHelper.UpdateDrift();
        }
    }
    /// <summary>
    /// 查看当前加载是什么类型
    /// 加载对应类型的Spine
    /// 显示星级，阶品等
    /// 然后显示颜色
    /// </summary>
    private void StartLoadCardSpine(int index)
    {
        //座位展示加载
        summonType = 0;
        // summonType is reset to 0 above because this is the normal-phase entry point; if the
        // bound check fails nothing happens. The entry is read at curShowIndex, which callers pass
        // as index.
        if (index < Singleton<SummonModel>.Instance.SummonShowList.Count)
        {
            CurBonusdata = Singleton<SummonModel>.Instance.SummonShowList[curShowIndex];
            if (CurBonusdata.type == (int)ItemType.ItemTypeHero)//英雄
            {
                ConfHero confdata = ConfHero.Get(CurBonusdata.amountType);
                //检测是否需要下载Spine
                //需要则加载Spine资源
                //不需要则正常流程
                string resName = AssetPathManager.GetAssetRelativePath(AssetType.Spine, confdata.card);
                // If the hero's card Spine still has to be downloaded, the load starts
                // asynchronously and LoadAssetCallback continues the chain; the card name, index
                // and start time are stored so that callback can match the entry and pad the
                // delay.
                if (Singleton<RemoteResourcesManager>.Instance.NeedDownLoad(resName))
                {
                    Log.Info("需要下载Spine.。。。。。。。。。。1 ：" + confdata.card);
                    LoadSpineIndex = curShowIndex;
                    CurLoadSpineName = confdata.card;
                    isCanJump = true;
                    isJump = false;
                    isCanJumpEnd = false;
                    oldTime = Time.unscaledTime;
                    AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confdata.card, LoadAssetCallback);
                }
                else
                {
                    Log.Info("不需要下载走正常流程Spine.。。。。。。。。。。1_1 : " + confdata.card);
                    isCanJump = true;
                    isJump = false;
                    isCanJumpEnd = false;
                    // The first entry waits firstTime (3.35 s) so the opening intro can play;
                    // later entries wait only SecondShowFirstTime (0.25 s).
                    UnityUtil.SetTimeOut(curShowIndex <= 0 ? this.firstTime : SecondShowFirstTime, () =>
                    {
                        ShowPreColor();
                    });
                }
            }
            else if (CurBonusdata.type == (int)ItemType.ItemTypeArtifact)//神器
            {
                ConfArtifacts confdata = ConfArtifacts.Get(CurBonusdata.amountType);
                string resName = AssetPathManager.GetAssetRelativePath(AssetType.ArtifactIcon, confdata.icon);
                // Artifacts follow the same pattern with their icon asset and the artifact loader.
                if (Singleton<RemoteResourcesManager>.Instance.NeedDownLoad(resName))
                {
                    Log.Info("需要下载Spine.。。。。。。。。。。1 ：" + confdata.icon);
                    LoadSpineIndex = curShowIndex;
                    CurLoadSpineName = confdata.icon;
                    isCanJump = true;
                    isJump = false;
                    isCanJumpEnd = false;
                    oldTime = Time.unscaledTime;
                    AssetItemManager_ArtifactSpine.Instance.LoadOneAssetItemAsync(confdata.icon, LoadAssetCallback);
                }
                else
                {
                    Log.Info("不需要下载走正常流程Spine.。。。。。。。。。。1_1 : " + confdata.icon);
                    isCanJump = true;
                    isJump = false;
                    isCanJumpEnd = false;
                    UnityUtil.SetTimeOut(curShowIndex <= 0 ? this.firstTime : SecondShowFirstTime, () =>
                    {
                        ShowPreColor();
                    });
                }
            }
            else//兵种碎片
            {
                // Troop shards skip the download check and go straight to the timed pre-colour
                // step.
                isCanJump = true;
                isJump = false;
                isCanJumpEnd = false;
                UnityUtil.SetTimeOut(curShowIndex <= 0 ? this.firstTime : SecondShowFirstTime, () =>
                {
                    ShowPreColor();
                });
            }
        }
    }

 

    //加载的spine回调
    private void LoadAssetCallback(LoadAssetItem assetItem)
    {
        
        //判断回调是否和加载是对应的是，对应则开始
        if (assetItem != null)
        {
            // A result with no object stops here, and the chain does not advance for this entry.
            if (assetItem.Obj == null)
            {
                return;
            }
            // Every returned asset gets a reference and is recorded for unloading, even a stale
            // one, so it is released with the window.
            if (assetItem.Item!=null)
            {
                assetItem.Item.increaseReferenceCount();
            }
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }
            m_needUnload.AddUnloadAssetItem(assetItem.Obj);
            Log.Info("对应的本次加载已经返回Spine。。。。。。。2");
                // Only a load that still matches the current entry goes on; after a skip
                // CurLoadSpineName is cleared and a late callback does nothing more.
                if (CurLoadSpineName== assetItem.FileName&& LoadSpineIndex== curShowIndex)
            {
                Log.Info("开始走正规流程 。。。。。。。3");
                // For the first entry the intro is padded to firstTime from the load start: a 1.0
                // s load waits another 2.35 s, a 4 s load goes on at once. Later entries go on as
                // soon as the asset arrives.
                if (LoadSpineIndex <= 0)
                {
                    var nowTime = Time.unscaledTime - oldTime;
                    if(nowTime < firstTime)
                    {
                        UnityUtil.SetTimeOut(firstTime-nowTime, () =>
                        {
                            ShowPreColor();
                        });
					}
                    else
					{
                        ShowPreColor();
                    }
                }
                else
                {
                    ShowPreColor();
                }

            }
        }
    }

    /// <summary>
    /// 显示预备光团
    /// </summary>
    private void ShowPreColor(bool isJump = false)
    {
        // Marks the normal phase, disowns any pending load and hides the previous result text
        // before building this entry's colour effects.
        summonType = 0;
        CurLoadSpineName = "";
        UIAnimation.gameObject.SetActive(false);
        BonusText.gameObject.SetActive(false);
        isJumpExtraCountSummon = false;
        if (curShowIndex < Singleton<SummonModel>.Instance.SummonShowList.Count)
        {
            // On a skip, the running extra total is recalculated from the entries shown so far
            // and, when positive, snapped in with the 0.01 s fade.
            if (isJump)
            {
                curExtraCount = GetExtraSummonCount();
                if (curExtraCount > 0)
                {
                    PlayTotalExtraBgFadeInDoTweenSequenceImmediately();
                }
            }
            CurBonusdata = Singleton<SummonModel>.Instance.SummonShowList[curShowIndex];
            if (CurBonusdata.type == (int)ItemType.ItemTypeHero)//英雄
            {
                ConfHero confdata = ConfHero.Get(CurBonusdata.amountType);
                // The relation picks the colour: relation 4 gives curRelution 3, "purple", and the
                // gather prefab "effect_ui_summon_gather1_purple".
                curRelution = confdata.relation - 1;

            }
            else if (CurBonusdata.type == (int)ItemType.ItemTypeArtifact)//神器
            {
                ConfArtifacts confdata = ConfArtifacts.Get(CurBonusdata.amountType);
                curRelution = confdata.relation - 1;
            }
            else//兵种碎片
            {
                ConfTroops confdata = ConfTroops.Get(CurBonusdata.amountType);
                curRelution =confdata.relation - 1;

            }
            //回收当前spine
            if (heroBodyObj)
            {
                // The previous hero body goes back under the pool manager's transform and the
                // field is cleared, so the next hero card takes a fresh pooled object.
                heroBodyObj.transform.SetParent(PoolManager.SingleTon().transform, false);
                heroBodyObj.SetActive(true);
                heroBodyObj = null;
            }
            //回收当前的预备颜色
            if (StartEffectColorObj)
            {
                PoolInstantiater.UnSpawn(true, StartEffectColorObj);
            }
            //回收当前的爆发颜色
            if (EndEffectColorObj)
            {
                PoolInstantiater.UnSpawn(true, EndEffectColorObj);
            }
            //回收当前的爆发颜色2
            if (EndEffectColorObj2)
            {
                PoolInstantiater.UnSpawn(true, EndEffectColorObj2);
            }
            // Normal path: the gather effect plays for SecondTime (1.4 s) and is then replaced by
            // the burst and light effects, with ShowOneResult ThirdTime (0.23 s) later. Clearing
            // isCanJump at the burst closes the window in which a click can skip ahead.
            if (isJump == false)
            {
                //创建当前预备颜色
                var ralution = String.Format(effectUISummonGather1, ralutionList[curRelution]);
                StartEffectColorObj = PoolInstantiater.GetPoolObject(ralution, Vector3.zero, true, true, 1, true, 30);
                StartEffectColorObj.transform.SetParent(EffectPos, true);
                // Layers are stacked along negative z: gather at -1000, burst at -2000, light at
                // -3000.
                StartEffectColorObj.transform.localPosition = new Vector3(0,0,-1000);
                m_needUnload.AddUnloadPoolGameObject(StartEffectColorObj);
                //等待时间播放结果光点
                UnityUtil.SetTimeOut(SecondTime, () =>
                {
                    //回收当前预备颜色
                    PoolInstantiater.UnSpawn(true, StartEffectColorObj);

                    //创建当前的结果颜色
                    //提取的颜色预制对应的Spine需要缩放
                    var endRalution = String.Format(effectUISummonEnd, ralutionList[curRelution]);
                    EndEffectColorObj = PoolInstantiater.GetPoolObject(endRalution, Vector3.zero, true, true, 1, true, 40);
                    EndEffectColorObj.transform.SetParent(EffectPos, true);
                    EndEffectColorObj.transform.localPosition = new Vector3(0, 0, -2000);
                    m_needUnload.AddUnloadPoolGameObject(EndEffectColorObj);
                    //创建亮度2
                    ralution = String.Format(effectUISummonEndLight, ralutionList[curRelution]);
                    EndEffectColorObj2 = PoolInstantiater.GetPoolObject(ralution, Vector3.zero, true, true, 1, true, 50);
                    EndEffectColorObj2.transform.SetParent(EffectPos, true);
                    EndEffectColorObj2.transform.localPosition = new Vector3(0, 0, -3000);
                    m_needUnload.AddUnloadPoolGameObject(EndEffectColorObj2);

                    isCanJump = false;
                    UnityUtil.SetTimeOut(ThirdTime, ShowOneResult);
                    PlayBaoSound();
                });
            }
            else
            {
                //创建当前的结果颜色
                //提取的颜色预制对应的Spine需要缩放
                var endRalution = String.Format(effectUISummonEnd, ralutionList[curRelution]);
                // Skip path: there is no gather effect; the burst and light appear at once at z
                // -100 and -200, and the result follows after ThirdTime as usual.
                EndEffectColorObj = PoolInstantiater.GetPoolObject(endRalution, Vector3.zero, true, true, 1, true, 30);
                EndEffectColorObj.transform.SetParent(EffectPos, true);
                EndEffectColorObj.transform.localPosition = new Vector3(0, 0, -100);
                m_needUnload.AddUnloadPoolGameObject(EndEffectColorObj);
                //创建亮度2
                endRalution = String.Format(effectUISummonEndLight, ralutionList[curRelution]);
                EndEffectColorObj2 = PoolInstantiater.GetPoolObject(endRalution, Vector3.zero, true, true, 1, true, 40);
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
            //显示关闭界面的内容
            ShowEndFun();
        }


    }

    /// <summary>
    /// 显示英雄展示的动画
    /// </summary>
    private void ShowOneResult()
    {
        // Runs ThirdTime after the burst. It shows the card for CurBonusdata's type and starts its
        // colour-control animation with AnimtionEndCall as the finish callback. It then sets
        // isCanJumpEnd and advances curShowIndex, so the index already points past the shown entry
        // when the callback runs.
        BonusText.gameObject.SetActive(false);
        UIAnimation.gameObject.SetActive(true);
        if (curShowIndex < Singleton<SummonModel>.Instance.SummonShowList.Count)
        {
            CurBonusdata = Singleton<SummonModel>.Instance.SummonShowList[curShowIndex];
            if (CurBonusdata.type == (int)ItemType.ItemTypeHero)//英雄
            {
                ConfHero confdata = ConfHero.Get(CurBonusdata.amountType);

                // The month-hero line takes precedence: the secret-hero check runs only if the
                // first check has not switched BonusText on.
                if (Singleton<SummonModel>.Instance.SummonInfo.monthHeroSn > 0 && ConfMonthHero.Get(Singleton<SummonModel>.Instance.SummonInfo.monthHeroSn).heroId == confdata.sn)
                {
                    BonusText.gameObject.SetActive(true);
                    BonusText.text = LanguageManager.Instance.GetLanguageText("hero_summon_reward_title");
                }
                if (!BonusText.gameObject.activeSelf)
                {
                    if(Singleton<SummonModel>.Instance.HideHeroList.Contains(confdata.sn))
                    {
                        BonusText.gameObject.SetActive(true);
                        BonusText.text = LanguageManager.Instance.GetLanguageText("secret_hero_txt");
                    }
                }

                
                PosObj.gameObject.SetActive(true);
                ItemTroop.gameObject.SetActive(false);
                summonArtiColorControl.transform.parent.gameObject.SetActive(false);

                RalutionImage.sprite= AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroRelation, string.Format("{0}_1",confdata.relation));
                m_needUnload.AddUnloadSprite(IconType.HeroRelation);
                NameText.text = LanguageManager.Instance.GetLanguageText(confdata.name);
                // Quality text and stars both come from star: star 3 selects
                // "hero_quality_rare_txt" and switches on the first three StarList objects, hiding
                // the rest.
                TitleText.text = LanguageManager.Instance.GetLanguageText(qualityList[confdata.star - 1]);
                //显示星级
                for (int i = 0; i < StarList.Count; i++)
                {
                    if (i < confdata.star)
                    {
                        StarList[i].SetActive(true);
                    }
                    else
                    {
                        StarList[i].SetActive(false);
                    }
                }

                // The body is a pooled Spine object for confdata.model; PosObj2 takes its anchored
                // position and uniform scale from the hero's summon fields before the body is
                // parented under it.
                heroBodyObj= PoolInstantiater.GetPoolSpineObject(confdata.model, Vector3.zero, true);
                m_needUnload.AddUnloadPoolGameObject(heroBodyObj);

                RectTransform rectTransform = PosObj2.GetComponent<RectTransform>();
                rectTransform.anchoredPosition = new Vector2(confdata.summonPosX, confdata.summonPosY);
                rectTransform.localScale = new Vector3(confdata.summonCardSize, confdata.summonCardSize, confdata.summonCardSize);

                if (heroBodyObj)
                {
                    SkeletonGraphic graphic = heroBodyObj.GetComponentInChildren<SkeletonGraphic>();
                    if (graphic)
                    {
                        heroBodyObj.transform.localPosition = Vector3.zero;
                        heroBodyObj.transform.SetParent(PosObj2, false);
                        // The skeleton is frozen and given the culling shader effect; the colour
                        // control then drives the reveal through the graphic's material.
                        graphic.freeze = true;
                        ShaderManager.SetEffect(heroBodyObj.transform, ShaderType.Culling_Turn);
                        summonHeroColorControl.InitMaterial(graphic.material, graphic);
                        summonHeroColorControl.PlayAnimation(AnimtionEndCall);
                    }
                    else
                    {
                        // Without a SkeletonGraphic the pool for this model is cleared, the body
                        // destroyed, the index advanced and the end callback called at once; the
                        // early return skips the shared increment below, so the entry is counted
                        // once.
                        PoolManager.instance.ClearOnePool(confdata.model);
                        UnityEngine.Object.Destroy(heroBodyObj);
                        heroBodyObj = null;

                        isCanJumpEnd = false;
                        curShowIndex++;
                        AnimtionEndCall();
                        return;
                    }
                }
                else
                {
                    // If the pool returned nothing, the card stays empty for 2.4 s before the end
                    // callback, and the shared increment below advances the index.
                    PoolManager.instance.ClearOnePool(confdata.model);
                    UnityEngine.Object.Destroy(heroBodyObj);
                    heroBodyObj = null;
                    UnityUtil.SetTimeOut(2.4f, () =>
                    {
                        AnimtionEndCall();
                    });
                }
                    UIAnimation.Rewind();
                UIAnimation.Play(PlayMode.StopAll);
            }
            else if (CurBonusdata.type == (int)ItemType.ItemTypeSoldier)
            {
                summonArtiColorControl.transform.parent.gameObject.SetActive(false);
                PosObj.gameObject.SetActive(false);
                ItemTroop.gameObject.SetActive(true);
                ConfTroops confdata = ConfTroops.Get(CurBonusdata.amountType);
                RalutionImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroRelation, string.Format("{0}_1",confdata.relation));
                m_needUnload.AddUnloadSprite(IconType.HeroRelation);
                NameText.text = LanguageManager.Instance.GetLanguageText(confdata.name);
                TitleText.text = LanguageManager.Instance.GetLanguageText(qualityList[confdata.star - 1]);
                //显示星级
                for (int i = 0; i < StarList.Count; i++)
                {
                    if (i < confdata.star)
                    {
                        StarList[i].SetActive(true);
                    }
                    else
                    {
                        StarList[i].SetActive(false);
                    }
                }
                // One head-icon sprite fills all five shard images; the fifth is shown only for
                // five-star troops.
                Sprite troopSprite= troopImage1.sprite= troopImage2.sprite= troopImage3.sprite= troopImage4.sprite = troopImage5.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroHeadicon, confdata.card);
                troopImage5.gameObject.SetActive(confdata.star == 5);
                m_needUnload.AddUnloadSprite(IconType.HeroHeadicon);
                m_needUnload.AddUnloadSprite(IconType.HeroHeadicon);
                m_needUnload.AddUnloadSprite(IconType.HeroHeadicon);
                m_needUnload.AddUnloadSprite(IconType.HeroHeadicon);
                //播放动画
                summonTroopColorControl.PlayAnimation(AnimtionEndCall);
                UIAnimation.Rewind();
                UIAnimation.Play(PlayMode.StopAll);
            }
            else if (CurBonusdata.type == (int)ItemType.ItemTypeArtifact)//神器
            {
                PosObj.gameObject.SetActive(false);
                ItemTroop.gameObject.SetActive(false);
                summonArtiColorControl.transform.parent.gameObject.SetActive(true);
                ConfArtifacts confdata = ConfArtifacts.Get(CurBonusdata.amountType);
                RalutionImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroRelation, string.Format("{0}_1",confdata.relation));
                NameText.text = LanguageManager.Instance.GetLanguageText(confdata.name);
                TitleText.text = LanguageManager.Instance.GetLanguageText(qualityList[confdata.star - 1]);
                //显示星级
                for (int i = 0; i < StarList.Count; i++)
                {
                    if (i < confdata.star)
                    {
                        StarList[i].SetActive(true);
                    }
                    else
                    {
                        StarList[i].SetActive(false);
                    }
                }

                string resName = AssetPathManager.GetAssetRelativePath(AssetType.ArtifactIcon, confdata.icon);
                // An artifact icon that still needs downloading is not shown: the entry is
                // counted, the end callback runs at once and the method returns early.
                if (Singleton<RemoteResourcesManager>.Instance.NeedDownLoad(resName))
                {
                    artifactImage.gameObject.SetActive(false);
                    isCanJumpEnd = false;
                    curShowIndex++;
                    AnimtionEndCall();
                    return;
                }
                else
                {
                    // The icon texture is turned into a sprite; the colour-control animation and
                    // its finish callback start only when a sprite exists.
                    Sprite artSprite = UnityUtil.Texture2DToSprite(AssetManager.Instance.GetAssetItem<Texture2D>(AssetType.ArtifactIcon, confdata.icon));
                    if (artSprite == null)
                    {
                        artifactImage.gameObject.SetActive(false);
                    }
                    else
                    {
                        artifactImage.gameObject.SetActive(true);
                        artifactImage.sprite = artSprite;
                        summonArtiColorControl.PlayAnimation(AnimtionEndCall);
                    }

                    //显示额外效果
                    if (ItemEffect1 != null)
                    {
                        GameObject.Destroy(ItemEffect1);
                    }
                    if (!string.IsNullOrEmpty(confdata.artifactImageEffect))
                    {
                        // Only five-star artifacts with a configured effect get the particle
                        // overlay, placed under the image and raised by 55 sorting orders so it
                        // draws above the card.
                        if (confdata.star == 5)
                        {
                            var parti = AssetItemManager_ParticleForUI.Instance.GetAssetItem(confdata.artifactImageEffect);
                            if (parti != null)
                            {
                                ItemEffect1 = GameObject.Instantiate(parti) as GameObject;
                                ItemEffect1.transform.SetParent(artifactImage.transform, false);
                                ItemEffect1.transform.localPosition = Vector3.zero;
                                ItemEffect1.transform.localScale = Vector3.one;
                                SetParticleSystemSortingLayerByActor(55, ItemEffect1);
                            }
                        }
                    }
                    UIAnimation.Rewind();
                    UIAnimation.Play(PlayMode.StopAll);
                }
            }
		}
        // Allows click-to-jump on the shown card and moves on to the next normal entry.
        isCanJumpEnd = true;
        curShowIndex++;

    }

    /// <summary>
    /// 动画结束回调%
    /// </summary>
    private void AnimtionEndCall()
    {
        // Re-arms click skipping for the next wait, hides every result panel and returns the
        // colour effects to the pool before choosing the next step.
        isJump = false;
        isCanJumpEnd = false;
        isCanJump = true;

        PosObj.gameObject.SetActive(false);
        ItemTroop.gameObject.SetActive(false);
        UIAnimation.gameObject.SetActive(false);
        summonArtiColorControl.transform.parent.gameObject.SetActive(false);
        //取消展示特效
        if ( StartEffectColorObj)
        {
            PoolInstantiater.UnSpawn(true, StartEffectColorObj);
        }
        if ( EndEffectColorObj)
        {
            PoolInstantiater.UnSpawn(true, EndEffectColorObj);
        }
        if (EndEffectColorObj2)
        {
            PoolInstantiater.UnSpawn(true, EndEffectColorObj2);
        }
        GameObject_DonotDestroyOnLoadScript.Instance.StopAllCoroutines();

        // After a skip click during the card, the extra-count animation is left out: the running
        // total is shown directly if positive, and the chain goes to the next normal entry or,
        // after the last, to the additional entries.
        if (isJumpExtraCountSummon)
        {
            //先判断是否存在当前次数的抽取
            //有的话显示光球--剩余次数
            if (curShowIndex < Singleton<SummonModel>.Instance.SummonShowList.Count)
            {
                if (StarEffectObj)
                {
                    StarEffectObj.SetActive(true);
                }
                curExtraCount = GetExtraSummonCount();
                if (curExtraCount > 0)
                {
                    PlayTotalExtraBgFadeInDoTweenSequenceImmediately();
                }

                StartLoadCardSpine(curShowIndex);
            }
            else//没有的话判断是否额外召唤没有则直接结束
            {
                if (StarEffectObj)
                {
                    StarEffectObj.SetActive(true);
                }
                curExtraCount = GetExtraSummonCount();
                if (curExtraCount > 0)
                {
                    PlayTotalExtraBgFadeInDoTweenSequenceImmediately();
                }
                StartLoadFinalCardSpine(curAdditionShowIndex);
            }

        }
        else//全回收其他还需要展示的
        {
            // Without a skip the extra-count animation runs next; since curShowIndex was already
            // advanced, after the last card in the normal flow it equals the list length and this
            // branch still runs once more, leaving ExtraAnimationEndCall to reach the additional
            // entries.
            if (curShowIndex <= Singleton<SummonModel>.Instance.SummonShowList.Count)
            {
                if (StarEffectObj)
                {
                    StarEffectObj.SetActive(true);
                }
                StartLoadExtraEffect();
            }
            else
            {
                if (StarEffectObj)
                {
                    StarEffectObj.SetActive(true);
                }

                StartLoadFinalCardSpine(curAdditionShowIndex);

            }
        }
    }

    private void StartLoadExtraEffect()
    {
        // Enters the extra-count phase: fades in the extra title, shows the extra effect, and
        // starts ShowExtraPreColor after firstExtraTime (0.25 s).
        summonType = 1;
        PlayExtraTitleFadeInDoTweenSequence();
        if (ExtraEffectObj)
        {
            ExtraEffectObj.SetActive(true);
        }
        UnityUtil.SetTimeOut(firstExtraTime, () =>
        {
            ShowExtraPreColor();
        });
    }

    /// <summary>
    /// 显示预备光团
    /// </summary>
    private void ShowExtraPreColor()
    {
        // Replays ExtraSummonAnimation from the start and shows the gained count after
        // SecondExtraTime (1.0 s).
        summonType = 1;
        ExtraSummonAnimation.Rewind();
        ExtraSummonAnimation.Play(PlayMode.StopAll);
        UnityUtil.SetTimeOut(SecondExtraTime, () =>
        {
            ShowExtraOneResult();
        });
    }

    /// <summary>
    /// 显示英雄展示的动画
    /// </summary>
    private void ShowExtraOneResult()
    {
        // The gain from the card just shown is the new running total minus the old one: with
        // counts [0, 1, 2], after the third card the total goes from 1 to 3, shown as "+ 2"; a
        // gain of 0 shows the zero text.
        int prevExtraCount = curExtraCount;
        curExtraCount = GetExtraSummonCount();
        PlayExtraCountFadeInDoTweenSequence(curExtraCount - prevExtraCount);
        // The total panel fades in only while the total is positive.
        if (curExtraCount > 0)
        {
            PlayTotalExtraBgFadeInDoTweenSequence();
        }
        UnityUtil.SetTimeOut(ThirdExtraTime, () =>
        {
            ExtraAnimationEndCall();
        });
    }


    private void ExtraAnimationEndCall()
    {
        // Fades out the gained count and title, stops the extra animation, then goes to the next
        // normal entry, else the first remaining additional entry, else the end.
        PlayExtraCountFadeOutDoTweenSequence();
        PlayExtraTitleFadeOutDoTweenSequence();
        ExtraSummonAnimation.Stop();


        if (curShowIndex < Singleton<SummonModel>.Instance.SummonShowList.Count)
        {
            if (StarEffectObj)
            {
                StarEffectObj.SetActive(true);
            }
            StartLoadCardSpine(curShowIndex);
        }
        else if (Singleton<SummonModel>.Instance.AdditionalSummonShowList != null && curAdditionShowIndex < Singleton<SummonModel>.Instance.AdditionalSummonShowList.Count)
        {
            if (StarEffectObj)
            {
                StarEffectObj.SetActive(true);
            }
            StartLoadFinalCardSpine(curAdditionShowIndex);
        }
        else
        {
            ShowEndFun();
        }
    }

	/// <summary>
	/// The back key acts like a tap, skipping the current stage instead of closing the window.
	/// </summary>
	public override void OnBack()
	{
        base.OnBack();
        OnClickNext(null);
	}

	//额外召唤---展示
	#region 

	private void StartLoadFinalCardSpine(int index)
    {
        // Final-phase counterpart of StartLoadCardSpine for AdditionalSummonShowList: same
        // download checks, but every entry waits only SecondShowFirstTime before
        // ShowFinalPreColor, and a null list or no entries left ends the reveal.
        summonType = 2;
        if (Singleton<SummonModel>.Instance.AdditionalSummonShowList != null && index < Singleton<SummonModel>.Instance.AdditionalSummonShowList.Count)
        {
            CurBonusdata = Singleton<SummonModel>.Instance.AdditionalSummonShowList[curAdditionShowIndex];
            if (CurBonusdata.type == (int)ItemType.ItemTypeHero)//英雄
            {
                ConfHero confdata = ConfHero.Get(CurBonusdata.amountType);
                //检测是否需要下载Spine
                //需要则加载Spine资源
                //不需要则正常流程
                string resName = AssetPathManager.GetAssetRelativePath(AssetType.Spine, confdata.card);
                if (Singleton<RemoteResourcesManager>.Instance.NeedDownLoad(resName))
                {
                    Log.Info("需要下载Spine.。。。。。。。。。。1 ：" + confdata.card);
                    // LoadSpineIndex now holds an additional-list index, which
                    // LoadFinalAssetCallback compares with curAdditionShowIndex.
                    LoadSpineIndex = curAdditionShowIndex;
                    CurLoadSpineName = confdata.card;
                    isCanJump = true;
                    isJump = false;
                    isCanJumpEnd = false;
                    oldTime = Time.unscaledTime;
                    AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confdata.card, LoadFinalAssetCallback);
                }
                else
                {
                    Log.Info("不需要下载走正常流程Spine.。。。。。。。。。。1_1 : " + confdata.card);
                    isCanJump = true;
                    isJump = false;
                    isCanJumpEnd = false;
                    UnityUtil.SetTimeOut(this.SecondShowFirstTime, () =>
                    {
                        ShowFinalPreColor();
                    });
                }
            }
            else if (CurBonusdata.type == (int)ItemType.ItemTypeArtifact)//神器
            {
                ConfArtifacts confdata = ConfArtifacts.Get(CurBonusdata.amountType);
                string resName = AssetPathManager.GetAssetRelativePath(AssetType.ArtifactIcon, confdata.icon);
                if (Singleton<RemoteResourcesManager>.Instance.NeedDownLoad(resName))
                {
                    Log.Info("需要下载Spine.。。。。。。。。。。1 ：" + confdata.icon);
                    LoadSpineIndex = curAdditionShowIndex;
                    CurLoadSpineName = confdata.icon;
                    isCanJump = true;
                    isJump = false;
                    isCanJumpEnd = false;
                    oldTime = Time.unscaledTime;
                    AssetItemManager_ArtifactSpine.Instance.LoadOneAssetItemAsync(confdata.icon, LoadFinalAssetCallback);
                }
                else
                {
                    Log.Info("不需要下载走正常流程Spine.。。。。。。。。。1_1 : " + confdata.icon);
                    isCanJump = true;
                    isJump = false;
                    isCanJumpEnd = false;
                    UnityUtil.SetTimeOut(this.SecondShowFirstTime, () =>
                    {
                        ShowFinalPreColor();
                    });
                }
            }
            else//兵种碎片
            {
                isCanJump = true;
                isJump = false;
                isCanJumpEnd = false;
                UnityUtil.SetTimeOut(this.SecondShowFirstTime, () =>
                {
                    ShowFinalPreColor();
                });
            }
        }
        else
        {
            ShowEndFun();
        }
    }


    //加载的spine回调
    private void LoadFinalAssetCallback(LoadAssetItem assetItem)
    {
        //判断回调是否和加载是对应的是，对应则开始
        if (assetItem != null)
        {
            // Same handling as LoadAssetCallback, matched against the additional index; an async
            // load for additional entry 0 is also padded to firstTime from its own start.
            if (assetItem.Obj == null)
            {
                return;
            }
            if (assetItem.Item != null)
            {
                assetItem.Item.increaseReferenceCount();
            }
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }
            m_needUnload.AddUnloadAssetItem(assetItem.Obj);
            Log.Info("对应的本次加载已经返回Spine。。。。。。。2");
            if (CurLoadSpineName == assetItem.FileName && LoadSpineIndex == curAdditionShowIndex)
            {
                Log.Info("开始走正规流程 。。。。。。。3");
                if (LoadSpineIndex <= 0)
                {
                    var nowTime = Time.unscaledTime - oldTime;
                    if (nowTime < firstTime)
                    {
                        UnityUtil.SetTimeOut(firstTime - nowTime, () =>
                        {
                            ShowFinalPreColor();
                        });
                    }
                    else
                    {
                        ShowFinalPreColor();
                    }
                }
                else
                {
                    ShowFinalPreColor();
                }
            }
        }
    }

    /// <summary>
    /// 显示预备光团
    /// </summary>
    private void ShowFinalPreColor(bool isJump = false)
    {
        // Final-phase counterpart of ShowPreColor that also fades in the extra-summon title and
        // the remaining-count panel. Here curExtraCount is the number of additional entries after
        // this one, so 3 entries at index 0 give 2.
        summonType = 2;
        CurLoadSpineName = "";
        UIAnimation.gameObject.SetActive(false);
        BonusText.gameObject.SetActive(false);
        if (Singleton<SummonModel>.Instance.AdditionalSummonShowList != null && curAdditionShowIndex < Singleton<SummonModel>.Instance.AdditionalSummonShowList.Count)
        {
            PlayStartExtraSummonFadeInDoTweenSequence();
            curExtraCount = GetExtraSummonCount();
            PlayTotalExtraBgFadeInDoTweenSequence();
            // On a skip the panel is snapped in, or snapped out for a negative count, with the
            // 0.01 s fades appended after the regular fade-in above.
            if (isJump) 
            {
                    if (curExtraCount < 0)
                    {
                        PlayTotalExtraBgFadeOutDoTweenSequenceImmediately();
                    }
                    else
                    {
						PlayTotalExtraBgFadeInDoTweenSequenceImmediately();
					}
            }
            CurBonusdata = Singleton<SummonModel>.Instance.AdditionalSummonShowList[curAdditionShowIndex];
            if (CurBonusdata.type == (int)ItemType.ItemTypeHero)//英雄
            {
                ConfHero confdata = ConfHero.Get(CurBonusdata.amountType);
                curRelution = confdata.relation - 1;

            }
            else if (CurBonusdata.type == (int)ItemType.ItemTypeArtifact)//神器
            {
                ConfArtifacts confdata = ConfArtifacts.Get(CurBonusdata.amountType);
                curRelution = confdata.relation - 1;
            }
            else//兵种碎片
            {
                ConfTroops confdata = ConfTroops.Get(CurBonusdata.amountType);
                curRelution = confdata.relation - 1;

            }
            //回收当前spine
            if (heroBodyObj)
            {
                heroBodyObj.transform.SetParent(PoolManager.SingleTon().transform, false);
                heroBodyObj.SetActive(true);
                heroBodyObj = null;
            }
            //回收当前的预备颜色
            if (StartEffectColorObj)
            {
                PoolInstantiater.UnSpawn(true, StartEffectColorObj);
            }
            //回收当前的爆发颜色
            if (EndEffectColorObj)
            {
                PoolInstantiater.UnSpawn(true, EndEffectColorObj);
            }
            //回收当前的爆发颜色2
            if (EndEffectColorObj2)
            {
                PoolInstantiater.UnSpawn(true, EndEffectColorObj2);
            }
            // Same timing as the normal path; the delayed step ends in ShowFinalOneResult and
            // plays the burst cue for the additional entry.
            if (isJump == false)
            {
                //创建当前预备颜色
                var ralution = String.Format(effectUISummonGather1, ralutionList[curRelution]);
                StartEffectColorObj = PoolInstantiater.GetPoolObject(ralution, Vector3.zero, true, true, 1, true, 30);
                StartEffectColorObj.transform.SetParent(EffectPos, true);
                StartEffectColorObj.transform.localPosition = new Vector3(0, 0, -1000);
                m_needUnload.AddUnloadPoolGameObject(StartEffectColorObj);
                //等待时间播放结果光点
                UnityUtil.SetTimeOut(SecondTime, () =>
                {
                    //回收当前预备颜色
                    PoolInstantiater.UnSpawn(true, StartEffectColorObj);

                    //创建当前的结果颜色
                    //提取的颜色预制对应的Spine需要缩放
                    var endRalution = String.Format(effectUISummonEnd, ralutionList[curRelution]);
                    EndEffectColorObj = PoolInstantiater.GetPoolObject(endRalution, Vector3.zero, true, true, 1, true, 40);
                    EndEffectColorObj.transform.SetParent(EffectPos, true);
                    EndEffectColorObj.transform.localPosition = new Vector3(0, 0, -2000);
                    m_needUnload.AddUnloadPoolGameObject(EndEffectColorObj);
                    //创建亮度2
                    ralution = String.Format(effectUISummonEndLight, ralutionList[curRelution]);
                    EndEffectColorObj2 = PoolInstantiater.GetPoolObject(ralution, Vector3.zero, true, true, 1, true, 50);
                    EndEffectColorObj2.transform.SetParent(EffectPos, true);
                    EndEffectColorObj2.transform.localPosition = new Vector3(0, 0, -3000);
                    m_needUnload.AddUnloadPoolGameObject(EndEffectColorObj2);

                    isCanJump = false;
                    UnityUtil.SetTimeOut(ThirdTime, ShowFinalOneResult);
                    PlayBaoSound(true);
                });
            }
            else
            {
                //创建当前的结果颜色
                //提取的颜色预制对应的Spine需要缩放
                var endRalution = String.Format(effectUISummonEnd, ralutionList[curRelution]);
                EndEffectColorObj = PoolInstantiater.GetPoolObject(endRalution, Vector3.zero, true, true, 1, true, 30);
                EndEffectColorObj.transform.SetParent(EffectPos, true);
                EndEffectColorObj.transform.localPosition = new Vector3(0, 0, -100);
                m_needUnload.AddUnloadPoolGameObject(EndEffectColorObj);
                //创建亮度2
                endRalution = String.Format(effectUISummonEndLight, ralutionList[curRelution]);
                EndEffectColorObj2 = PoolInstantiater.GetPoolObject(endRalution, Vector3.zero, true, true, 1, true, 40);
                EndEffectColorObj2.transform.SetParent(EffectPos, true);
                EndEffectColorObj2.transform.localPosition = new Vector3(0, 0, -200);
                m_needUnload.AddUnloadPoolGameObject(EndEffectColorObj2);

                isCanJump = false;
              
                UnityUtil.SetTimeOut(ThirdTime, ShowFinalOneResult);
                PlayBaoSound(true);
            }
        }
        else
        {
            //显示关闭界面的内容
            ShowEndFun();
        }


    }

    /// <summary>
    /// 显示英雄展示的动画
    /// </summary>
    private void ShowFinalOneResult()
    {
        // Final-phase counterpart of ShowOneResult: reads the additional entry, uses
        // FinalAnimtionEndCall as the finish callback and advances curAdditionShowIndex. Past the
        // end of the list it calls ShowEndFun, and the flag and index updates at the bottom run in
        // that case too.
        BonusText.gameObject.SetActive(false);
        UIAnimation.gameObject.SetActive(true);
        if (Singleton<SummonModel>.Instance.AdditionalSummonShowList != null && curAdditionShowIndex < Singleton<SummonModel>.Instance.AdditionalSummonShowList.Count)
        {
            CurBonusdata = Singleton<SummonModel>.Instance.AdditionalSummonShowList[curAdditionShowIndex];
            if (CurBonusdata.type == (int)ItemType.ItemTypeHero)//英雄
            {
                ConfHero confdata = ConfHero.Get(CurBonusdata.amountType);

                if (Singleton<SummonModel>.Instance.SummonInfo.monthHeroSn > 0 && ConfMonthHero.Get(Singleton<SummonModel>.Instance.SummonInfo.monthHeroSn).heroId == confdata.sn)
                {
                    BonusText.gameObject.SetActive(true);
                    BonusText.text = LanguageManager.Instance.GetLanguageText("hero_summon_reward_title");
                }

                if (!BonusText.gameObject.activeSelf)
                {
                    if (Singleton<SummonModel>.Instance.HideHeroList.Contains(confdata.sn))
                    {
                        BonusText.gameObject.SetActive(true);
                        BonusText.text = LanguageManager.Instance.GetLanguageText("secret_hero_txt");
                    }
                }

                PosObj.gameObject.SetActive(true);
                ItemTroop.gameObject.SetActive(false);
                summonArtiColorControl.transform.parent.gameObject.SetActive(false);
                RalutionImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroRelation, string.Format("{0}_1",confdata.relation));
                m_needUnload.AddUnloadSprite(IconType.HeroRelation);
                NameText.text = LanguageManager.Instance.GetLanguageText(confdata.name);
                TitleText.text = LanguageManager.Instance.GetLanguageText(qualityList[confdata.star - 1]);
                //显示星级
                for (int i = 0; i < StarList.Count; i++)
                {
                    if (i < confdata.star)
                    {
                        StarList[i].SetActive(true);
                    }
                    else
                    {
                        StarList[i].SetActive(false);
                    }
                }

                heroBodyObj = PoolInstantiater.GetPoolSpineObject(confdata.model, Vector3.zero, true);
                m_needUnload.AddUnloadPoolGameObject(heroBodyObj);

                RectTransform rectTransform = PosObj2.GetComponent<RectTransform>();
                rectTransform.anchoredPosition = new Vector2(confdata.summonPosX, confdata.summonPosY);
                rectTransform.localScale = new Vector3(confdata.summonCardSize, confdata.summonCardSize, confdata.summonCardSize);

                if (heroBodyObj)
                {
                    SkeletonGraphic graphic = heroBodyObj.GetComponentInChildren<SkeletonGraphic>();
                    if (graphic)
                    {
                        heroBodyObj.transform.localPosition = Vector3.zero;
                        heroBodyObj.transform.SetParent(PosObj2, false);
                        graphic.freeze = true;
                        ShaderManager.SetEffect(heroBodyObj.transform, ShaderType.Culling_Turn);
                        summonHeroColorControl.InitMaterial(graphic.material, graphic);
                        summonHeroColorControl.PlayAnimation(FinalAnimtionEndCall);
                    }
                    else
                    {
                        PoolManager.instance.ClearOnePool(confdata.model);
                        UnityEngine.Object.Destroy(heroBodyObj);
                        heroBodyObj = null;

                        isCanJumpEnd = false;
                        curAdditionShowIndex++;
                        FinalAnimtionEndCall();
                        return;
                    }
                }
                else
                {
                    PoolManager.instance.ClearOnePool(confdata.model);
                    UnityEngine.Object.Destroy(heroBodyObj);
                    heroBodyObj = null;
                    UnityUtil.SetTimeOut(2.4f, () =>
                    {
                        FinalAnimtionEndCall();
                    });
                }
                UIAnimation.Rewind();
                UIAnimation.Play(PlayMode.StopAll);
            }
            else if (CurBonusdata.type == (int)ItemType.ItemTypeSoldier)
            {
                summonArtiColorControl.transform.parent.gameObject.SetActive(false);
                PosObj.gameObject.SetActive(false);
                ItemTroop.gameObject.SetActive(true);
                ConfTroops confdata = ConfTroops.Get(CurBonusdata.amountType);
                RalutionImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroRelation, string.Format("{0}_1",confdata.relation));
                m_needUnload.AddUnloadSprite(IconType.HeroRelation);
                NameText.text = LanguageManager.Instance.GetLanguageText(confdata.name);
                TitleText.text = LanguageManager.Instance.GetLanguageText(qualityList[confdata.star - 1]);
                //显示星级
                for (int i = 0; i < StarList.Count; i++)
                {
                    if (i < confdata.star)
                    {
                        StarList[i].SetActive(true);
                    }
                    else
                    {
                        StarList[i].SetActive(false);
                    }
                }

                Sprite troopSprite = troopImage1.sprite = troopImage2.sprite = troopImage3.sprite = troopImage4.sprite = troopImage5.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroHeadicon, confdata.card);
                troopImage5.gameObject.SetActive(confdata.star == 5);
                m_needUnload.AddUnloadSprite(IconType.HeroHeadicon);
                m_needUnload.AddUnloadSprite(IconType.HeroHeadicon);
                m_needUnload.AddUnloadSprite(IconType.HeroHeadicon);
                m_needUnload.AddUnloadSprite(IconType.HeroHeadicon);
                //播放动画
                summonTroopColorControl.PlayAnimation(FinalAnimtionEndCall);
                UIAnimation.Rewind();
                UIAnimation.Play(PlayMode.StopAll);
            }
            else if (CurBonusdata.type == (int)ItemType.ItemTypeArtifact)//神器
            {
                PosObj.gameObject.SetActive(false);
                ItemTroop.gameObject.SetActive(false);
                summonArtiColorControl.transform.parent.gameObject.SetActive(true);
                ConfArtifacts confdata = ConfArtifacts.Get(CurBonusdata.amountType);
                RalutionImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroRelation, string.Format("{0}_1",confdata.relation));
                NameText.text = LanguageManager.Instance.GetLanguageText(confdata.name);
                TitleText.text = LanguageManager.Instance.GetLanguageText(qualityList[confdata.star - 1]);
                //显示星级
                for (int i = 0; i < StarList.Count; i++)
                {
                    if (i < confdata.star)
                    {
                        StarList[i].SetActive(true);
                    }
                    else
                    {
                        StarList[i].SetActive(false);
                    }
                }
                string resName = AssetPathManager.GetAssetRelativePath(AssetType.ArtifactIcon, confdata.icon);
                if (Singleton<RemoteResourcesManager>.Instance.NeedDownLoad(resName))
                {
                    artifactImage.gameObject.SetActive(false);
                    isCanJumpEnd = false;
                    curAdditionShowIndex++;
                    FinalAnimtionEndCall();
                    return;
                }
                else
                {
                    Sprite artSprite = UnityUtil.Texture2DToSprite(AssetManager.Instance.GetAssetItem<Texture2D>(AssetType.ArtifactIcon, confdata.icon));
                    if (artSprite == null)
                    {
                        artifactImage.gameObject.SetActive(false);
                    }
                    else
                    {
                        artifactImage.gameObject.SetActive(true);
                        artifactImage.sprite = artSprite;
                        summonArtiColorControl.PlayAnimation(FinalAnimtionEndCall);
                    }

                    //显示额外效果
                    if (ItemEffect1 != null)
                    {
                        GameObject.Destroy(ItemEffect1);
                    }
                    if (!string.IsNullOrEmpty(confdata.artifactImageEffect))
                    {
                        if (confdata.star == 5)
                        {
                            var parti = AssetItemManager_ParticleForUI.Instance.GetAssetItem(confdata.artifactImageEffect);
                            if (parti!= null)
                            {
                                ItemEffect1 = GameObject.Instantiate(parti) as GameObject;
                                ItemEffect1.transform.SetParent(artifactImage.transform, false);
                                ItemEffect1.transform.localPosition = Vector3.zero;
								ItemEffect1.transform.localScale = Vector3.one;
                                SetParticleSystemSortingLayerByActor(55, ItemEffect1);
                            }
                        }
                    }
                    UIAnimation.Rewind();
                    UIAnimation.Play(PlayMode.StopAll);
                }
            }
        }
		else
		{
            ShowEndFun();
		}
        isCanJumpEnd = true;
        curAdditionShowIndex++;
    }

    /// <summary>
    /// 动画结束回调%
    /// </summary>
    private void FinalAnimtionEndCall()
    {
        // Cleans up like AnimtionEndCall, then steps through the remaining additional entries with
        // no counter animation between them and ends the reveal after the last; it reads
        // AdditionalSummonShowList.Count directly, so that list must be set when this runs.
        isJump = false;
        isCanJumpEnd = false;
        isCanJump = true;

        PosObj.gameObject.SetActive(false);
        ItemTroop.gameObject.SetActive(false);
        UIAnimation.gameObject.SetActive(false);
        summonArtiColorControl.transform.parent.gameObject.SetActive(false);
        //取消展示特效
        if (StartEffectColorObj)
        {
            PoolInstantiater.UnSpawn(true, StartEffectColorObj);
        }
        if (EndEffectColorObj)
        {
            PoolInstantiater.UnSpawn(true, EndEffectColorObj);
        }
        if (EndEffectColorObj2)
        {
            PoolInstantiater.UnSpawn(true, EndEffectColorObj2);
        }
        GameObject_DonotDestroyOnLoadScript.Instance.StopAllCoroutines();



        //全回收其他还需要展示的
        if (curAdditionShowIndex < Singleton<SummonModel>.Instance.AdditionalSummonShowList.Count)
        {
            if (StarEffectObj)
            {
                StarEffectObj.SetActive(true);
            }
            StartLoadFinalCardSpine(curAdditionShowIndex);
            
        }
        else
        {
            ShowEndFun();
        }
    }

    /// <summary>
    /// 显示收获界面
    /// </summary>
    private void ShowEndFun()
    {
        // Hides the tap area, which also hides the skip-all button under it, and the result
        // panels, and returns every effect to the pool, the light ball and extra effect included.
        // The part after the guard runs once per open: it stops pending coroutines and tweens and
        // shows the gain window.
        ClickBtn.gameObject.SetActive(false);
        PosObj.gameObject.SetActive(false);
        ItemTroop.gameObject.SetActive(false);
        summonArtiColorControl.transform.parent.gameObject.SetActive(false);
        //取消展示特效
        if ( StartEffectColorObj)
        {
            PoolInstantiater.UnSpawn(true, StartEffectColorObj);
        }
        if ( EndEffectColorObj)
        {
            PoolInstantiater.UnSpawn(true, EndEffectColorObj);
        }
        if (EndEffectColorObj2)
        {
            PoolInstantiater.UnSpawn(true, EndEffectColorObj2);
        }
        //光球取消
        if (StarEffectObj)
        {
            PoolInstantiater.UnSpawn(true, StarEffectObj);
        }
        if (ExtraEffectObj)
        {
            PoolInstantiater.UnSpawn(true, ExtraEffectObj);
        }
        if (_isFirstOpen == false)
        {
            return;
        }
        _isFirstOpen = false;
        GameObject_DonotDestroyOnLoadScript.Instance.StopAllCoroutines();
        StopAllDoTweenSequence();
        WindowManager.ShowWindow(WindowID.WindowID_SummonGain);
        UIAnimation.gameObject.SetActive(false);
    }

    /// <summary>
    /// 播放爆发音乐
    /// </summary>
    private void PlayBaoSound(bool isFakeSummon=false)
    {
        // Stops the intro cue started 0.75 s after opening, then picks the burst cue from the
        // entry about to be shown: heroes and artifacts below star 5 use 2022, five-star ones
        // 2023, troops always 2022. isFakeSummon reads the additional list instead; an index past
        // its list plays no burst cue.
        SoundManager.Instance.StopSound(2021);
        if (isFakeSummon)
        {
			//额外召唤的结果加载
			if (Singleton<SummonModel>.Instance.AdditionalSummonShowList != null && curAdditionShowIndex < Singleton<SummonModel>.Instance.AdditionalSummonShowList.Count)
			{
				CurBonusdata = Singleton<SummonModel>.Instance.AdditionalSummonShowList[curAdditionShowIndex];
				if (CurBonusdata.type == (int)ItemType.ItemTypeHero)//英雄
				{
					ConfHero confdata = ConfHero.Get(CurBonusdata.amountType);
					if (confdata.star < 5)
					{
                        SoundManager.Instance.PlaySound(2022);
					}
					else
					{
                        SoundManager.Instance.PlaySound(2023);
                    }
				}
				else if (CurBonusdata.type == (int)ItemType.ItemTypeArtifact)//神器
				{
					ConfArtifacts confdata = ConfArtifacts.Get(CurBonusdata.amountType);
					if (confdata.star < 5)
					{
                        SoundManager.Instance.PlaySound(2022);
					}
					else
					{
                        SoundManager.Instance.PlaySound(2023);
                    }
				}
				else//兵种碎片
				{
                    SoundManager.Instance.PlaySound(2022);

                }
			}
		}
        else
        {
			if (curShowIndex < Singleton<SummonModel>.Instance.SummonShowList.Count)
			{
				CurBonusdata = Singleton<SummonModel>.Instance.SummonShowList[curShowIndex];
				if (CurBonusdata.type == (int)ItemType.ItemTypeHero)//英雄
				{
					ConfHero confdata = ConfHero.Get(CurBonusdata.amountType);
					if (confdata.star < 5)
					{
						SoundManager.Instance.PlaySound(2022);
					}
					else
					{
						SoundManager.Instance.PlaySound(2023);
					}
				}
				else if (CurBonusdata.type == (int)ItemType.ItemTypeArtifact)//神器
				{
					ConfArtifacts confdata = ConfArtifacts.Get(CurBonusdata.amountType);
					if (confdata.star < 5)
					{
						SoundManager.Instance.PlaySound(2022);
					}
					else
					{
						SoundManager.Instance.PlaySound(2023);
					}
				}
				else//兵种碎片
				{
					SoundManager.Instance.PlaySound(2022);

				}

			}
		}
    }
    #endregion

	/// <summary>
	/// 设置生成的特效上的所有的Renderer的SortingOrder
	/// </summary>
	/// <param name="Order"></param>
	/// <param name="game"></param>
	private void SetParticleSystemSortingLayerByActor(int Order, GameObject game)
	{
		// Adds Order to the current sorting order of every renderer under the object, inactive
		// ones included, so the effect's internal layering is kept: renderers at 0 and 3 become 55
		// and 58.
		Renderer[] list = game.GetComponentsInChildren<Renderer>(true);
		int n = list.Length;
		for (int i = 0; i < n; i++)
		{
			list[i].sortingOrder += Order;
		}
	}

    #region Dotween

    private void PlayExtraTitleFadeInDoTweenSequence()
    {
        // Shows each title element and appends a 0.3 s fade to full alpha on its own sequence.
        ExtraTitleBg.gameObject.SetActive(true);
        ExtraTitleBgSequence.Append(ExtraTitleBg.DOFade(1f, 0.3f));
        ExtraTitleBg2.gameObject.SetActive(true);
        ExtraTitleBg2Sequence.Append(ExtraTitleBg2.DOFade(1f, 0.3f));
        ExtraTitleText.text = LanguageManager.Instance.GetLanguageText("summon_extra_count_title");
        ExtraTitleText.gameObject.SetActive(true);
        ExtraTitleTextSequence.Append(ExtraTitleText.DOFade(1f, 0.3f));
    }

    private void PlayExtraTitleFadeOutDoTweenSequence()
    {
        // Appends a 0.3 s fade to zero on each title element, followed by a callback that switches
        // the element off once its fade step has run.
        ExtraTitleBgSequence.Append(ExtraTitleBg.DOFade(0f, 0.3f)).AppendCallback(() =>
        {
            ExtraTitleBg.gameObject.SetActive(false);

        });
        ExtraTitleBg2Sequence.Append(ExtraTitleBg2.DOFade(0f, 0.3f)).AppendCallback(() =>
        {
            ExtraTitleBg2.gameObject.SetActive(false);

        });
        ExtraTitleTextSequence.Append(ExtraTitleText.DOFade(0f, 0.3f)).AppendCallback(() =>
        {
            ExtraTitleText.gameObject.SetActive(false);
        });
    }

    private void PlayTotalExtraBgFadeInDoTweenSequence()
    {
        // SetAutoKill(true) lets DOTween kill each sequence once it completes; the text shows
        // curExtraCount, so callers must update that field first.
        TotalExtraBg.gameObject.SetActive(true);
        TotalExtraBgSequence.SetAutoKill(true);
        TotalExtraBgSequence.Append(TotalExtraBg.DOFade(1f, 0.6f));
        TotalExtraBg2.gameObject.SetActive(true);
        TotalExtraBg2Sequence.SetAutoKill(true);
        TotalExtraBg2Sequence.Append(TotalExtraBg2.DOFade(1f, 0.6f));
        TotalExtraText.text = LanguageManager.Instance.GetLanguageText("summon_total_extra_count_title", new object[] { curExtraCount });
        TotalExtraText.gameObject.SetActive(true);
        TotalExtraTextSequence.SetAutoKill(true);
        TotalExtraTextSequence.Append(TotalExtraText.DOFade(1f, 0.6f));
    }

    private void PlayTotalExtraBgFadeOutDoTweenSequence()
    {
        TotalExtraBgSequence.SetAutoKill(true);
        TotalExtraBgSequence.Append(TotalExtraBg.DOFade(0f, 0.3f)).AppendCallback(() =>
        {
            TotalExtraBg.gameObject.SetActive(false);
        });
        TotalExtraBg2Sequence.SetAutoKill(true);
        TotalExtraBg2Sequence.Append(TotalExtraBg2.DOFade(0f, 0.3f)).AppendCallback(() =>
        {
            TotalExtraBg2.gameObject.SetActive(false);
        });
        TotalExtraTextSequence.SetAutoKill(true);
        TotalExtraTextSequence.Append(TotalExtraText.DOFade(0f, 0.3f)).AppendCallback(() =>
        {
            TotalExtraText.gameObject.SetActive(false);
        });
        // The text is cleared at once, before the fade has run.
        TotalExtraText.text = "";
    }
    private void PlayTotalExtraBgFadeInDoTweenSequenceImmediately()
    {
        TotalExtraBg.gameObject.SetActive(true);
        TotalExtraBgSequence.SetAutoKill(true);
        // Same as the 0.6 s fade-in but over 0.01 s, for skips that must show the panel without
        // visible animation.
        TotalExtraBgSequence.Append(TotalExtraBg.DOFade(1f, 0.01f));
        TotalExtraBg2.gameObject.SetActive(true);
        TotalExtraBg2Sequence.SetAutoKill(true);
        TotalExtraBg2Sequence.Append(TotalExtraBg2.DOFade(1f, 0.01f));
        TotalExtraText.text = LanguageManager.Instance.GetLanguageText("summon_total_extra_count_title", new object[] { curExtraCount });
        TotalExtraText.gameObject.SetActive(true);
        TotalExtraTextSequence.SetAutoKill(true);
        TotalExtraTextSequence.Append(TotalExtraText.DOFade(1f, 0.01f));
    }

    private void PlayTotalExtraBgFadeOutDoTweenSequenceImmediately()
    {
        TotalExtraBgSequence.SetAutoKill(true);
        // Same as the 0.3 s fade-out but over 0.01 s; the text is left as it is.
        TotalExtraBgSequence.Append(TotalExtraBg.DOFade(0f, 0.01f)).AppendCallback(() =>
        {
            TotalExtraBg.gameObject.SetActive(false);
        });
        TotalExtraBg2Sequence.SetAutoKill(true);
        TotalExtraBg2Sequence.Append(TotalExtraBg2.DOFade(0f, 0.01f)).AppendCallback(() =>
        {
            TotalExtraBg2.gameObject.SetActive(false);
        });
        TotalExtraTextSequence.SetAutoKill(true);
        TotalExtraTextSequence.Append(TotalExtraText.DOFade(0f, 0.01f)).AppendCallback(() =>
        {
            TotalExtraText.gameObject.SetActive(false);
        });
    }

    private void PlayExtraCountFadeInDoTweenSequence(int extraCount)
    {
        ExtraCountText.gameObject.SetActive(true);
        // Fades in over 0.3 s, then punches the scale by 2 for 0.5 s with one vibration and no
        // elasticity.
        ExtraCountTextSequence.Append(ExtraCountText.DOFade(1f, 0.3f)).Append(ExtraCountText.rectTransform.DOPunchScale(Vector3.one * 2f, 0.5f, 1, 0f));
        if (extraCount > 0)
        {
            // A positive gain is passed as "+ n" to the language lookup; zero or less uses the
            // "summon_extra_count_zero" key.
            ExtraCountText.text = LanguageManager.Instance.GetLanguageText(string.Format("+ {0}", extraCount));
        }
        else
        {
            ExtraCountText.text = LanguageManager.Instance.GetLanguageText("summon_extra_count_zero");
        }
    }

    private void PlayExtraCountFadeOutDoTweenSequence()
    {
        ExtraCountTextSequence.Append(ExtraCountText.DOFade(0f, 0.3f)).AppendCallback(() =>
        {
            ExtraCountText.gameObject.SetActive(false);
        });
    }

    private void PlayStartExtraSummonFadeInDoTweenSequence()
    {
        StartExtraSummonText.gameObject.SetActive(true);
        StartExtraSummonTextSequence.Append(StartExtraSummonText.DOFade(1f, 0.3f));
        StartExtraSummonText.text = LanguageManager.Instance.GetLanguageText("summon_extra_summon_title");
    }

    private void PlayStartExtraSummonFadeOutDoTweenSequence()
    {
        StartExtraSummonTextSequence.Append(StartExtraSummonText.DOFade(0f, 0.3f)).AppendCallback(() =>
        {
            StartExtraSummonText.gameObject.SetActive(false);
        });
    }

    private void StopAllDoTweenSequence(bool isEnd =true)
    {
        if (isEnd)
        {
            // With isEnd, every sequence is killed without completing and all extra UI is hidden;
            // this is used when the reveal ends or is skipped entirely.
            StartExtraSummonTextSequence.Kill(false);
            TotalExtraBgSequence.Kill(false);
            TotalExtraBg2Sequence.Kill(false);
            TotalExtraTextSequence.Kill(false);
            ExtraTitleBgSequence.Kill(false);
            ExtraTitleBg2Sequence.Kill(false);
            ExtraTitleTextSequence.Kill(false);
            ExtraCountTextSequence.Kill(false);
            StartExtraSummonText.gameObject.SetActive(false);
            TotalExtraBg.gameObject.SetActive(false);
            TotalExtraBg2.gameObject.SetActive(false);
            TotalExtraText.gameObject.SetActive(false);
            ExtraTitleBg.gameObject.SetActive(false);
            ExtraTitleBg2.gameObject.SetActive(false);
            ExtraTitleText.gameObject.SetActive(false);
            ExtraCountText.gameObject.SetActive(false);
        }
        else
        {
            // For a single-stage skip, the title, count and start text are hidden and given
            // fade-outs, while the total panel keeps its current state.
            StartExtraSummonText.gameObject.SetActive(false);
            ExtraTitleBg.gameObject.SetActive(false);
            ExtraTitleBg2.gameObject.SetActive(false);
            ExtraTitleText.gameObject.SetActive(false);
            ExtraCountText.gameObject.SetActive(false);

            PlayStartExtraSummonFadeOutDoTweenSequence();
            PlayExtraCountFadeOutDoTweenSequence();
            PlayExtraTitleFadeOutDoTweenSequence();
        }
    }
    #endregion

    private int GetExtraSummonCount()
    {
        // In the final phase, returns the additional entries left after the current one, so 4
        // entries at index 1 give 2; a null or empty list gives 0.
        int extraCount = 0;
        if (summonType == 2)
        {
            List<DBonus> resultlist = Singleton<SummonModel>.Instance.AdditionalSummonShowList;
            if (resultlist == null || resultlist.Count == 0)
            {
                return extraCount;
            }
            extraCount = resultlist.Count - curAdditionShowIndex - 1;
		}
		else
		{    
            // In the other phases, sums AdditionalSummonCntList for the entries before
            // curShowIndex: counts [1, 0, 2] with curShowIndex 2 give 1, and a null or empty list
            // gives 0.
            List<int> countList = Singleton<SummonModel>.Instance.AdditionalSummonCntList;

            if (countList == null || countList.Count == 0)
            {
                return extraCount;
            }

            for (int i = 0; i < countList.Count; i++)
            {
                // Entries from curShowIndex onward have not been revealed yet, so their counts are
                // left out.
                if (i >= curShowIndex)
                {
                    break;
                }
                extraCount = extraCount + countList[i];
            }
        }
        return extraCount;
    }

    /// <summary>
    /// Tells the window base not to close this window on its own; the reveal chain runs until
    /// ShowEndFun opens the gain window.
    /// </summary>
    public override bool IsAutoClose => false;

    protected override void OnClose()
    {
        // Switches the pooled effects off instead of destroying them, because OnOpen reuses
        // StarEffectObj and ExtraEffectObj while the fields are still set, and switches back to
        // music 2001.
        base.OnClose();
        if (null != StarEffectObj)
        {
            StarEffectObj.SetActive(false);
        }
        if (null != ExtraEffectObj)
        {
            ExtraEffectObj.SetActive(false);
        }
        SoundManager.Instance.StopMusic();
        SoundManager.Instance.PlayMusic(2001);
        if (StartEffectColorObj)
        {
            PoolInstantiater.UnSpawn(true, StartEffectColorObj);
        }
        if (EndEffectColorObj)
        {
            PoolInstantiater.UnSpawn(true, EndEffectColorObj);
        }
        if (EndEffectColorObj2)
        {
            PoolInstantiater.UnSpawn(true, EndEffectColorObj2);
        }
        // Cached child references are dropped before Dispose releases the window.
        PosObj = null;
        PosObj2 = null;
        summonHeroColorControl = null;
        ItemTroop = null;
        EffectPos = null; 
        ClickBtn = null;
        summonTroopColorControl = null;

        troopImage1 = null;
        troopImage2 = null;
        troopImage3 = null;
        troopImage4 = null;
        troopImage5 = null;

        NormalImage = null;
        RalutionImage = null;
        TitleText = null;
        NameText = null;
        BonusText = null;
        UIAnimation = null;

        ExtraSummonAnimation = null;
        Dispose();
    }
}
