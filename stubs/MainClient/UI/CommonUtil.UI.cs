// Stand-in for the main client's common helpers used by windows: icons, medal levels, sort and chat
// settings kept for the session, and small text formats.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static partial class CommonUtil {
    static HeroListSortType heroListSortType = HeroListSortType.Power;
    static int preChatType;

    // Medal tiers come from a table of the main client that is not here: one level per 100 points.
    public static int CalculateMedalLv(long medal) { return Math.Max(1, (int)(medal / 100) + 1); }
    // Kept as Element, Name or, for any other type, Power.
    public static void SetHeroListSortType(HeroListSortType type) { heroListSortType = type == HeroListSortType.Element || type == HeroListSortType.Name ? type : HeroListSortType.Power; }
    public static HeroListSortType GetHeroListSortType() { return heroListSortType; }
    public static void SetPreChatType(int type) { preChatType = type; }
    public static int GetPreChatType() { return preChatType; }
    public static int GetMaxBTEnergy() { return 10; }
    public static int GetRewardVideoEndTime() { return 0; }
    public static float GetDropAniTime(int star) { return 0.1f * star; }
    public static int GetItemStarSound(int star) { return star; }
    public static void ClearRedPoint(int id) { RedDotManager.Instance.SetPoint(id, 0); }
    public static bool IsExistGiftAsset() { return true; }
    public static bool IsExistHeroBreakThroughAsset() { return true; }
    public static bool IsExistHeroIconAsset() { return true; }
    public static bool IsExistHeroPhotoAsset() { return true; }
    public static void ShowMineErrorTip(int errorCode) { TipManager.Instance.ShowErrorTip("mine_error_" + errorCode); }
    // Evolve rows are keyed by relation, star and grade as one number.
    public static ConfHeroEvolve GetConfHeroEvolve(int relation, int star, int grade) { return ConfHeroEvolve.Get(1000 * relation + 100 * star + grade); }
    public static string SentiWordsCheck(string text) { return text; }
    public static Sprite GetPlayerIcon(int icon) { return AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.PlayerAvatar, "PlayerIcon_" + icon); }
    public static string SetGlobalRankFormat(int rank) { return rank > 0 ? rank.ToString() : "-"; }
    public static long GetTeamPowerByHeros(IEnumerable heros) { return 0; }
    // "1.2.3" as 10203, so that versions compare as numbers.
    public static int GetClientVersion(string version) {
        int v = 0;
        foreach (var part in (version ?? "").Split('.')) v = v * 100 + (int.TryParse(part, out var n) ? n : 0);
        return v;
    }
    public static SuperScrollView.LoopListViewInitParam GetSuperListViewInitParam(float itemSize = 0) {
        var p = SuperScrollView.LoopListViewInitParam.CopyDefaultInitParam();
        if (itemSize > 0) p.mItemDefaultWithPaddingSize = itemSize;
        return p;
    }

    static void SetIcon(Image image, IconType type, string name) { if (image != null) image.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(type, name); }
    public static void SetHeroIcon(Image image, string icon) { SetIcon(image, IconType.HeroIcon, icon); }
    public static void SetHeroSkillIcon(Image image, string icon) { SetIcon(image, IconType.SkillIcon, icon); }
    public static void SetHeroBreakThroughIcon(Image image, string icon) { SetIcon(image, IconType.icon_break, icon); }
    public static IconType SetAllianceIcon(Image image, int banner) { SetIcon(image, IconType.AllianceFlag, "AllianceFlag_" + banner); return IconType.AllianceFlag; }
    public static void SetAllianceIconBg(Image image, int background) { SetIcon(image, IconType.AllianceIconBg, "AllianceIconBg_" + background); }
    public static void SetPlayerMedalImg(Image image, int medalLevel) { SetIcon(image, IconType.LeagueRank, "Medal_" + medalLevel); }
    public static void SetPlayerBg(Image image, long avatarInfo) { SetIcon(image, IconType.PlayerAvatar, "PlayerBg_" + avatarInfo); }
    public static void SetPlayerPin(Image image, long avatarInfo) { SetIcon(image, IconType.PlayerAvatar, "PlayerPin_" + avatarInfo); }
    public static void SetHeroFrameEffect(Image frame, string effect, int layer, float scale) { }
    public static void ClearHeroItemEffect(Image frame, bool keep) { }

    // The alliance confirm window with one OK button.
    public static void ShowAllianceTwiceNotarizeOneOK(string title, string info, string okId, Action onOk) {
        WindowManager.ShowWindow(WindowID.Window_AllianceTwiceNotarize, new Window_AllianceTwiceNotarizeScript.Param {
            TitleID = title, InfoID = info, OKID = okId, OpenType = OpenAllianceTwiceNotarizeType.OnlyOK, NotarizeAc = onOk });
    }
}
