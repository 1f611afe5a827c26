/*
 * Fills a reward panel from one DDropInfo, either one cell at a time with delays, sounds and
 * scrolling, or all at once without effects. A MonoSkin is bound first, through a constructor or
 * GetByComponent; binding looks up every named child and hooks OnDestroy to the skin's destroy
 * event. RefreshAllContent is a coroutine that adds a token cell for each positive resource field
 * and then one cell per bonus entry, calling OnTweenToPos so the content slides left once more
 * than four cells exist. OnClickButtonEffectBg builds the same cells with no effects and sets the
 * final scroll offset directly.
 */
using msg;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using HotMsg;
using DDropInfo = msg.DDropInfo;
namespace Hot_Project
{
    /// <summary>
    /// Plain wrapper, not a component: its Unity objects come from the bound MonoSkin, and the
    /// skin's bindData points back here, so GetByComponent returns the same wrapper for the same
    /// skin.
    /// </summary>
    public class BoxRewardNewScript
    {
        /// <summary>
        /// 容器
        /// </summary>
        public GameObject Rect_RewardsContent;
        /// <summary>
        /// 容器位置
        /// </summary>
        public RectTransform Rect_RewardsContentRect;

        /// <summary>
        /// Scroll view that only OnClickButtonEffectBg initialises, at its end; the animated path
        /// moves the content rect directly instead.
        /// </summary>
        public ScrollViewLoop Scroll_Rewards;
        /// <summary>
        /// 布局
        /// </summary>
        public GridLayoutGroup ContentGrid;
        /// <summary>
        /// 兵种Item
        /// </summary>
        public GameObject TroopItem;
        /// <summary>
        /// 英雄Item
        /// </summary>
        public GameObject HeroItem;
        /// <summary>
        /// 材料Item
        /// </summary>
        public GameObject MatetialItem;
        /// <summary>
        /// 资源Item
        /// </summary>
        public GameObject TokenItem;
        /// <summary>
        /// 头像Item
        /// </summary>
        public GameObject AvatarItem;
        /// <summary>
        /// 神器Item
        /// </summary>
        public GameObject ArtifactItem;
        /// <summary>
        /// RefreshAllContent deactivates this after its last cell; nothing in this class activates
        /// it again.
        /// </summary>
        public GameObject GameButton_EffectBg;
        /// <summary>
        /// Created by OnTweenToPos for each scroll step once more than four items are shown.
        /// </summary>
        private Sequence mScoreSequence;
        /// <summary>
        /// Skin this wrapper is bound to; the bool conversion also requires it to test true.
        /// </summary>
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// Leaves every field null; SetMonoSkin must run before any other method, since each one
        /// dereferences the looked-up children.
        /// </summary>
        public BoxRewardNewScript()
        {
        }

        /// <summary>
        /// Binds only when go carries a MonoSkin; otherwise all fields stay null.
        /// </summary>
        public BoxRewardNewScript(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public BoxRewardNewScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Order matters: bindData is set first so GetByComponent can find this wrapper, then each
        /// child is fetched by its registered name, and AfterSetMonoSkin hooks cleanup last.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Rect_RewardsContent = monoSkin.GetGameObject("Rect_RewardsContent");
            Rect_RewardsContentRect = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_RewardsContentRect");
            Scroll_Rewards = monoSkin.GetComponentInMonoSkin<ScrollViewLoop>("Scroll_Rewards");
            ContentGrid = monoSkin.GetComponentInMonoSkin<GridLayoutGroup>("ContentGrid");
            HeroItem = monoSkin.GetGameObject("HeroItem");
            TroopItem = monoSkin.GetGameObject("TroopItem");
            MatetialItem = monoSkin.GetGameObject("MatetialItem");
            TokenItem = monoSkin.GetGameObject("TokenItem");
            AvatarItem = monoSkin.GetGameObject("AvatarItem");
            ArtifactItem = monoSkin.GetGameObject("ArtifactItem");
            GameButton_EffectBg = monoSkin.GetGameObject("GameButton_EffectBg");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            // Ties cell cleanup to the skin's lifetime: when the skin raises its destroy event,
            // OnDestroy releases the UIItem entries.
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        /// <summary>
        /// Lets callers write if (wrapper): false for a null reference or when monoSkin no longer
        /// tests true.
        /// </summary>
        public static implicit operator bool(BoxRewardNewScript value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Returns the wrapper already stored in the skin's bindData when it is a
        /// BoxRewardNewScript, so repeated lookups share state such as mScoreSequence; otherwise
        /// creates and binds a new one.
        /// </summary>
        public static BoxRewardNewScript GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is BoxRewardNewScript)
            {
                return skin.bindData as BoxRewardNewScript;
            }
            return new BoxRewardNewScript(skin);
        }

        private void OnDestroy()
        {
            // Count is read once and null slots are skipped. The list is static, so this destroys
            // every entry in it, not only this panel's cells, and then empties it.
            var countItems = UIItem.s_ls.Count;
            for (int i = 0; i < countItems; ++i)
            {
                var item = UIItem.s_ls[i];
                if (item != null)
                    item.DestroySelf();
            }
            UIItem.s_ls.Clear();
        }

        /// <summary>
        /// Coroutine that the caller runs with StartCoroutine. Cells appear in a fixed order:
        /// diamond, food, iron, farmer, mine, exp, then bonus entries in list order.
        /// </summary>
        public IEnumerator RefreshAllContent(DDropInfo dropInfo)
        {
            // Old cells are removed before the null check, so a null dropInfo leaves the panel
            // empty rather than showing the previous rewards.
            UnityUtil.ClearChildrenImmediate(Rect_RewardsContent.transform);
            if (dropInfo == null)
            {
                LogUtil.LogError("dropInfo is null");
                yield break;
            }
            // cellCount only picks the cell width. It counts each positive resource field plus
            // every bonus entry, including entries of a type that no branch below draws. Example:
            // diamond 50, exp 10 and three bonus entries give 5, so cells shrink from 180 to 160
            // wide.
            int cellCount = 0;
            if (dropInfo.diamond > 0)//钻石
            {
                cellCount++;
            }

            if (dropInfo.food > 0)//粮食
            {
                cellCount++;
            }

            if (dropInfo.iron > 0)//钢铁
            {
                cellCount++;
            }

            if (dropInfo.farmer > 0)//人口
            {
                cellCount++;
            }

            if (dropInfo.mine > 0)//资源山
            {
                cellCount++;
            }

            if (dropInfo.exp > 0)//经验
            {
                cellCount++;
            }
            
            cellCount += dropInfo.bonus.Count;
            if(cellCount <= 4){
                ContentGrid.cellSize = new Vector2(180, 278);
            }else{
                ContentGrid.cellSize = new Vector2(160, 278);
            }
            int index = 0;
            // Delay before each resource cell: 0.15 s unless the DROP_ITEM_TIME_NORMAL constant
            // exists, whose text is then parsed with the project's number style and culture; text
            // that float.Parse rejects throws and ends the coroutine.
            float normalAni = 0.15f;
            ConfConstants conf = ConfConstants.Get("DROP_ITEM_TIME_NORMAL");//普通奖励显示间隔时间
            if (conf != null)
            {
                normalAni = float.Parse(conf.value, GlobalConstants.styleF, GlobalConstants.cultureF);
            }
            // index counts the cells shown so far and drives the scroll position in OnTweenToPos.
            if (dropInfo.diamond > 0)//钻石
            {
                yield return new WaitForSeconds(normalAni);
                TokenUIItem m_copperCoin = new TokenUIItem();
                m_copperCoin.Init(Rect_RewardsContent, TokenItem);
                m_copperCoin.FillData((int)ResourceType.DIAMOND, dropInfo.diamond);
                m_copperCoin.StartAnimation();
                SoundManager.Instance.PlaySound(ConstSound.POP_COMMON);

                index++;
            }
            if (dropInfo.food > 0)//粮食
            {
                yield return new WaitForSeconds(normalAni);
                TokenUIItem m_food = new TokenUIItem();
                m_food.Init(Rect_RewardsContent, TokenItem);
                m_food.FillData((int)ResourceType.FOOD, dropInfo.food);
                m_food.StartAnimation();
                SoundManager.Instance.PlaySound(ConstSound.POP_COMMON);

                index++;
            }

            if (dropInfo.iron > 0)//钢铁
            {
                yield return new WaitForSeconds(normalAni);
                TokenUIItem m_wood = new TokenUIItem();
                m_wood.Init(Rect_RewardsContent, TokenItem);
                m_wood.FillData((int)ResourceType.IRON, dropInfo.iron);
                m_wood.StartAnimation();
                SoundManager.Instance.PlaySound(ConstSound.POP_COMMON);

                index++;
            }

            if (dropInfo.farmer > 0)//人口
            {
                yield return new WaitForSeconds(normalAni);
                TokenUIItem m_people = new TokenUIItem();
                m_people.Init(Rect_RewardsContent, TokenItem);
                m_people.FillData((int)ResourceType.RECRUIT, dropInfo.farmer);
                m_people.StartAnimation();
                SoundManager.Instance.PlaySound(ConstSound.POP_COMMON);

                index++;
            }
            
            // Unlike the other resource cells, this one has no wait before it, so it appears
            // together with the previous cell.
            if (dropInfo.mine > 0)//资源山
            {
                TokenUIItem m_resources = new TokenUIItem();
                m_resources.Init(Rect_RewardsContent, TokenItem);
                m_resources.FillData((int)ResourceType.ORE, dropInfo.mine);
                m_resources.StartAnimation();
                SoundManager.Instance.PlaySound(ConstSound.POP_COMMON);

                index++;
            }

            if (dropInfo.exp > 0)//经验
            {
                yield return new WaitForSeconds(normalAni);
                TokenUIItem m_exp = new TokenUIItem();
                m_exp.Init(Rect_RewardsContent, TokenItem);
                m_exp.FillData((int)ResourceType.EXP, dropInfo.exp);
                m_exp.StartAnimation();
                SoundManager.Instance.PlaySound(ConstSound.POP_COMMON);

                index++;
            }
            
            // With at most six resource cells, index is 0 to 6 here; only 5 or 6 starts a scroll,
            // so four or fewer resource cells stay where they are.
            OnTweenToPos(index);
            for (int i = 0; i < dropInfo.bonus.Count; i++)
            {

                // Bonus cells use a fixed 0.15 s lead-in rather than the configured interval.
                yield return new WaitForSeconds(0.15f);
                float time;
                // First dispatch creates the cell by bonus type. Avatar and artifact cells are
                // skipped when their template is missing, and an unknown type creates nothing, but
                // index still grows and the scroll still moves below.
                if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeMaterial)//材料    
                {
                    MatetialUIItem m = new MatetialUIItem();
                    m.Init(Rect_RewardsContent, MatetialItem);
                    m.FillData((int)dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount);
                    ConfItem item = ConfItem.Get(dropInfo.bonus[i].amountType);
                    m.StopAnimation();
                    // A material id missing from config makes item null, so no star sound plays.
                    if (item != null)
                        SoundManager.Instance.PlaySound(CommonUtil.GetItemStarSound(item.star));
                }
                else if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeHero)//武将
                {
                    HeroUIItem h = new HeroUIItem();
                    h.Init(Rect_RewardsContent, HeroItem);
                    h.FillData((int)dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount);
                    SoundManager.Instance.PlaySound(ConstSound.POP_COMMON);
                }
                else if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeSoldier)//兵种
                {
                    TroopUIItem t = new TroopUIItem();
                    t.Init(Rect_RewardsContent, TroopItem);
                    t.FillData((int)dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount);
                    SoundManager.Instance.PlaySound(ConstSound.POP_COMMON);
                }
                else if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeAvatar && AvatarItem != null)//头像
                {
                    AvatarUIItem a = new AvatarUIItem();
                    a.Init(Rect_RewardsContent, AvatarItem);
                    a.FillData((int)dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount);
                    SoundManager.Instance.PlaySound(ConstSound.POP_COMMON);
                }
                else if(dropInfo.bonus[i].type == (int)ItemType.ItemTypeArtifact && ArtifactItem != null)//神器
                {
                    ArtifactUIItem artifact = new ArtifactUIItem();
                    artifact.Init(Rect_RewardsContent,ArtifactItem);
                    artifact.FillData((int)dropInfo.bonus[i].amountType,dropInfo.bonus[i].amount);
                    SoundManager.Instance.PlaySound(ConstSound.POP_COMMON);
                }
                
                // Example: with two resource cells shown, the third bonus entry makes index 5 and
                // scrolls to -523.5; the next makes 6 and slides a further 190 left.
                index++;
                OnTweenToPos(index);

                // Second dispatch sets how long to hold after the cell. Material, hero and troop
                // use GetDropAniTime of their configured star, or the 0.15 s default when the
                // config row is missing; avatar and artifact wait 0.15 s, and unknown types do not
                // wait.
                time = 0.15f;
                if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeMaterial)//材料    
                {
                    ConfItem item = ConfItem.Get(dropInfo.bonus[i].amountType);
                    if (item != null)
                        time = CommonUtil.GetDropAniTime(item.star);
                    yield return new WaitForSeconds(time);
                }
                else if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeHero)//武将
                {
                    ConfHero item = ConfHero.Get(dropInfo.bonus[i].amountType);
                    if (item != null)
                        time = CommonUtil.GetDropAniTime(item.star);
                    yield return new WaitForSeconds(time);
                }
                else if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeSoldier)//兵种
                {
                    ConfTroops item = ConfTroops.Get(dropInfo.bonus[i].amountType);
                    if (item != null)
                        time = CommonUtil.GetDropAniTime(item.star);
                    yield return new WaitForSeconds(time);
                }
                else if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeAvatar && AvatarItem != null)//头像
                {
                    yield return new WaitForSeconds(time);
                }
                else if(dropInfo.bonus[i].type == (int)ItemType.ItemTypeArtifact && ArtifactItem != null)//神器
                {
                    yield return new WaitForSeconds(time);
                }
            }
            // Reached only when every cell has been added; a null dropInfo exits early and leaves
            // this object as it was.
            GameButton_EffectBg.SetActive(false);
        }
        /// <summary>
        /// Scrolls only once index exceeds 4. The fifth cell goes to the fixed x -523.5, and each
        /// later one goes to the current x minus 190, each over 0.5 s.
        /// </summary>
        private void OnTweenToPos(int index){
            // Kill(true) completes the running tween before killing it, so the rect snaps to that
            // tween's end value.
            if(index > 4 && mScoreSequence.IsActive())
                mScoreSequence.Kill(true);
            // x must be read after the Kill above, because completing the old tween moves the rect
            // and the new tween should start from that final position.
            float x = Rect_RewardsContentRect.anchoredPosition.x;
            if(index > 4){
                mScoreSequence = DOTween.Sequence();
                // The fifth cell uses an absolute target rather than a relative one, which sets
                // the first offset regardless of where the content was.
                if(index == 5){
                    mScoreSequence.Append(DOTween.To((value)=>{ 
                        Rect_RewardsContentRect.anchoredPosition = new Vector2(value, Rect_RewardsContentRect.anchoredPosition.y);
                    }, x, -523.5f, 0.5f));
                    return;
                }
                mScoreSequence.Append(DOTween.To((value)=>{ 
                    Rect_RewardsContentRect.anchoredPosition = new Vector2(value, Rect_RewardsContentRect.anchoredPosition.y);
                }, x, x-190, 0.5f));
            }
        }

        /// <summary>
        /// 无动效状态打开，直接显示比赛结果
        /// </summary>
        /// <param name="dropInfo"></param>
        public void OnClickButtonEffectBg(DDropInfo dropInfo)
        {
            // Same cell order and width rule as RefreshAllContent, but without waits, sounds or
            // per-cell scroll tweens; FillData gets false as its third argument here, unlike the
            // animated path.
            UnityUtil.ClearChildrenImmediate(Rect_RewardsContentRect);
            int cellCount = 0;
            if (dropInfo.diamond > 0)//钻石
            {
                cellCount++;
            }

            if (dropInfo.food > 0)//粮食
            {
                cellCount++;
            }

            if (dropInfo.iron > 0)//钢铁
            {
                cellCount++;
            }

            if (dropInfo.farmer > 0)//人口
            {
                cellCount++;
            }

            if (dropInfo.mine > 0)//资源山
            {
                cellCount++;
            }

            if (dropInfo.exp > 0)//经验
            {
                cellCount++;
            }

            cellCount += dropInfo.bonus.Count;
            if(cellCount <= 4){
                ContentGrid.cellSize = new Vector2(180, 278);
            }else{
                ContentGrid.cellSize = new Vector2(160, 278);
            }
            if (dropInfo.diamond > 0)//钻石
            {
                TokenUIItem m_copperCoin = new TokenUIItem();
                m_copperCoin.Init(Rect_RewardsContent, TokenItem);
                m_copperCoin.FillData((int)ResourceType.DIAMOND, dropInfo.diamond, false);
                m_copperCoin.StopAnimation();
            }
            if (dropInfo.food > 0)//粮食
            {
                TokenUIItem m_food = new TokenUIItem();
                m_food.Init(Rect_RewardsContent, TokenItem);
                m_food.FillData((int)ResourceType.FOOD, dropInfo.food, false);
                m_food.StopAnimation();
            }

            if (dropInfo.iron > 0)//钢铁
            {
                TokenUIItem m_wood = new TokenUIItem();
                m_wood.Init(Rect_RewardsContent, TokenItem);
                m_wood.FillData((int)ResourceType.IRON, dropInfo.iron, false);
                m_wood.StopAnimation();
            }

            if (dropInfo.farmer > 0)//人口
            {
                TokenUIItem m_people = new TokenUIItem();
                m_people.Init(Rect_RewardsContent, TokenItem);
                m_people.FillData((int)ResourceType.RECRUIT, dropInfo.farmer, false);
                m_people.StopAnimation();
            }

            if (dropInfo.mine > 0)//资源山
            {
                TokenUIItem m_resources = new TokenUIItem();
                m_resources.Init(Rect_RewardsContent, TokenItem);
                m_resources.FillData((int)ResourceType.ORE, dropInfo.mine, false);
                m_resources.StopAnimation();
            }

            if (dropInfo.exp > 0)//经验
            {
                TokenUIItem m_exp = new TokenUIItem();
                m_exp.Init(Rect_RewardsContent, TokenItem);
                m_exp.FillData((int)ResourceType.EXP, dropInfo.exp, false);
                m_exp.StopAnimation();
            }

            for (int i = 0; i < dropInfo.bonus.Count; i++)
            {
                if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeMaterial)//材料    
                {
                    MatetialUIItem m = new MatetialUIItem();
                    m.Init(Rect_RewardsContent, MatetialItem);
                    m.FillData((int)dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, false);
                    m.StopAnimation();
                }
                else if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeHero)//武将
                {
                    HeroUIItem h = new HeroUIItem();
                    h.Init(Rect_RewardsContent, HeroItem);
                    h.FillData((int)dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, false);
                    h.StopAnimation();
                }
                else if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeSoldier)//兵种
                {
                    TroopUIItem t = new TroopUIItem();
                    t.Init(Rect_RewardsContent, TroopItem);
                    t.FillData((int)dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, false);
                    t.StopAnimation();
                }
                else if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeAvatar && AvatarItem != null)//头像
                {
                    AvatarUIItem a = new AvatarUIItem();
                    a.Init(Rect_RewardsContent, AvatarItem);
                    a.FillData((int)dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, false);
                    a.StartAnimation();
                }
                else if (dropInfo.bonus[i].type == (int)ItemType.ItemTypeArtifact && ArtifactItem != null)//神器
                {
                    ArtifactUIItem t = new ArtifactUIItem();
                    t.Init(Rect_RewardsContent, ArtifactItem);
                    t.FillData((int)dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, false);
                    t.StartAnimation();
                }

            }
            // Rebuilds the layout first so childCount and cell positions are current, then jumps
            // straight to the end offset. Example: 7 children give -520 + -190 * 2 = -900.
            if(cellCount > 4){           
                LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_RewardsContentRect);
                Rect_RewardsContentRect.anchoredPosition = new Vector2(-520 + -190 * (Rect_RewardsContentRect.childCount - 5),  Rect_RewardsContentRect.anchoredPosition.y);
            }
            // The scroll view is initialised only after the content has been filled and
            // positioned.
            Scroll_Rewards.InitScrollView(0, true, true);
        }
    }
}
