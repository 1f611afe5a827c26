/*
 * Gathers the assets a battle needs, downloads them, fills object pools, and keeps reusable pools
 * of battle UI items. A preload entry point first stops any pending delayed unload and clears the
 * shared static name lists. The Read* methods then collect skill effects, unit models and map
 * textures into those lists, which become NeedLoadAssetsItem batches for one
 * ProgressItem_LoadAssetsAsync. On success, loadRes creates the pools across frames and reports
 * whether any file failed. ClearResAll tears battle objects down and schedules delayUnloadSome,
 * which unloads the recorded prefabs once no battle is running.
 */
namespace Hot_Project
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using System.Collections;
    using System.Linq;
    using Hot_Project.BattleLogic;

    /// <summary>
    /// Most state lives in static fields, but Herotemps, BattleMonsterList and resNameArr are
    /// instance fields reached through HotSingleton&lt;BattlePreLoadRes&gt;.Instance. Together, the
    /// statics and that one instance hold the load state of a single battle at a time.
    /// </summary>
    public class BattlePreLoadRes : HotSingleton<BattlePreLoadRes>
    {

        #region 副本资源加载
        /// <summary>
        /// Team whose heroes preLoadAttackItem reads; it is set by every preload path except
        /// preLoadReplayRes.
        /// </summary>
        static int CurBattleTeamId = 0;
        /// <summary>
        /// Spine batches added by the Read* methods, each wrapping BattleMonsterList; the items are
        /// Reset before the list is cleared, both at the start of a preload and in ClearRes.
        /// </summary>
        private List<NeedLoadAssetsItem> Herotemps = new List<NeedLoadAssetsItem>();
        /// <summary>
        /// Spine effect name mapped to an instance count, filled by AddEffect; loadRes passes each
        /// count on when it creates the pool. Keys are unique, so an effect used by many skills is
        /// pooled once.
        /// </summary>
        private static Dictionary<string, int> SkillSpineDic = new Dictionary<string, int>();
        /// <summary>
        /// Unit model names for the current battle, one entry per unit, so names repeat; loadRes
        /// skips a name once it already has a pool.
        /// </summary>
        private List<string> BattleMonsterList = new List<string>();
        /// <summary>
        /// Particle effect name mapped to a count, filled by AddEffect and by the talent UI keys
        /// that the Read* methods write directly; ClearResAll clears the matching pools before
        /// ClearRes empties it.
        /// </summary>
        private static Dictionary<string, int> SkillParticalDic = new Dictionary<string, int>();
        /// <summary>
        /// Audio file names gathered by AddEffect; the value is always 1 and only the keys are
        /// downloaded. Unlike the spine and particle dictionaries, it is emptied only in
        /// ClearResAll, not at the start of a preload.
        /// </summary>
        private static Dictionary<string, int> SkillAudioDic = new Dictionary<string, int>();
        /// <summary>
        /// Callbacks of the preload in progress; every entry point overwrites them, so only the
        /// latest caller is notified.
        /// </summary>
        private static Action<bool> onFinished;
        private static Action<float, int> onProgressChange;
        private static System.Action<int, int> onDownloadProgress;
        private static List<string> SoundList = new List<string>();
        /// <summary>
        /// Ground map textures for the battle, added by the map lookups in the Read* methods.
        /// </summary>
        private static List<string> BattleScreenList = new List<string>();
        /// <summary>
        /// Starts downloading and pooling for a PvP battle against matchInfo's heroes;
        /// isAllianceWar picks the alliance war map instead of the map for the player's medal rank.
        /// Progress is reported as progress plus failed file count, and _onFinish receives true
        /// only when no file failed.
        /// </summary>
        public static void preLoadRes4Pvp(int teamId, HotMsg.DMatchInfo matchInfo, Action<float, int> _onProgress, System.Action<int, int> downloadProgress, Action<bool> _onFinish, bool isAllianceWar)
        {
            // Stops the unload that ClearResAll scheduled, so delayUnloadSome cannot unload the
            // recorded tables and null the cached prefabs while this battle is being prepared.
            if (_c != null)
            {
                UnityUtil.StopCoroution(_c);
                _c = null;
            }
            // A fresh table collects the prefabs registered for this battle; older tables stay in
            // m_unloadTable until delayUnloadSome unloads them all together.
            m_curunloadTable = new RecordUnloadAssetsTable();
            m_unloadTable.Add(m_curunloadTable);
            CurBattleTeamId = teamId;
            onFinished = _onFinish;
            onProgressChange = _onProgress;
            onDownloadProgress = downloadProgress;
            // The previous battle's spine and particle names go before the Read calls refill them;
            // SkillAudioDic is left untouched here.
            SkillSpineDic.Clear();
            SkillParticalDic.Clear();
            for (int i = 0; i < HotSingleton<BattlePreLoadRes>.Instance.Herotemps.Count; i++)
            {
                HotSingleton<BattlePreLoadRes>.Instance.Herotemps[i].Reset();
            }
            HotSingleton<BattlePreLoadRes>.Instance.Herotemps.Clear();
            HotSingleton<BattlePreLoadRes>.Instance.BattleMonsterList.Clear();
            SoundList.Clear();
            BattleScreenList.Clear();
            // _forAudio then holds only the audio batch of this preload, which delayUnloadSome
            // resets later.
            _forAudio.Clear();
            // needLoadAssetsItemList is created lazily on the first preload and reused afterwards;
            // the batches left in it are Reset before it is emptied.
            if (needLoadAssetsItemList != null)
            {
                for (int i = 0; i < needLoadAssetsItemList.Count; i++)
                {
                    needLoadAssetsItemList[i].Reset();
                }

                needLoadAssetsItemList.Clear();
            }
            if (needLoadAssetsItemList == null)
            {
                needLoadAssetsItemList = new List<NeedLoadAssetsItem>();
            }
            // The fixed effect, spine, audio and background batches come first. Without a levelId
            // this uses 0, which still takes the guide follow-up lists if an earlier level 101
            // load left _isGuideFirstLoad set.
            NeedLoadAssetsItem[] needLoadAssetsItems = HotSingleton<BattlePreLoadRes>.Instance.GetNeedLoadAssetsItems();

            needLoadAssetsItemList.AddRange(needLoadAssetsItems);
            // Both Read calls must run before the snapshots below, because they are what fill
            // SkillSpineDic, SkillParticalDic, SkillAudioDic, BattleScreenList and Herotemps.
            HotSingleton<BattlePreLoadRes>.Instance.ReadHeroRes(teamId);
            HotSingleton<BattlePreLoadRes>.Instance.ReadPvpEnemyRes(matchInfo,isAllianceWar);
            needLoadAssetsItemList.AddRange(HotSingleton<BattlePreLoadRes>.Instance.Herotemps);
            NeedLoadAssetsItem enemySpineNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            enemySpineNeedLoadAssetsItem.AssetType = AssetType.Spine;
            // Keys.ToList takes a copy, so any spine added to the dictionary after this line would
            // not be in this batch.
            enemySpineNeedLoadAssetsItem.FileNames = SkillSpineDic.Keys.ToList();
            needLoadAssetsItemList.Add(enemySpineNeedLoadAssetsItem);

            // Holds the map texture that ReadPvpEnemyRes added above.
            NeedLoadAssetsItem screenNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            screenNeedLoadAssetsItem.AssetType = AssetType.Texture;
            screenNeedLoadAssetsItem.FileNames = BattleScreenList;
            needLoadAssetsItemList.Add(screenNeedLoadAssetsItem);

            // Particle names include the talent UI keys written by the readers, not only the skill
            // effects from AddEffect.
            NeedLoadAssetsItem particalNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            particalNeedLoadAssetsItem.AssetType = AssetType.Effect;
            particalNeedLoadAssetsItem.FileNames = SkillParticalDic.Keys.ToList();
            needLoadAssetsItemList.Add(particalNeedLoadAssetsItem);

            // Audio names cover every effect audio seen since the last ClearResAll, because
            // SkillAudioDic is not cleared per preload.
            NeedLoadAssetsItem audioNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            audioNeedLoadAssetsItem.AssetType = AssetType.Audio;
            audioNeedLoadAssetsItem.FileNames = SkillAudioDic.Keys.ToList();
            needLoadAssetsItemList.Add(audioNeedLoadAssetsItem);
            // Kept so that delayUnloadSome can Reset this audio batch after the battle.
            _forAudio.Add(audioNeedLoadAssetsItem);

            _isLoadFinished = true;
            NeedLoadAssetsItem otherGoodsItem = NeedLoadAssetsItem.GetOne();
            otherGoodsItem.AssetType = AssetType.GameUiPrefab;
            // The UI prefab names downloaded here are the same ones loadRes later loads with
            // ReplaceAssetManager.LoadGameUiPrefab.
            otherGoodsItem.FileNames = otherResourceList;
            needLoadAssetsItemList.Add(otherGoodsItem);
            NeedLoadAssetsItem[] loadArray = needLoadAssetsItemList.ToArray();

            // One loader carries every batch; downloadProgress goes straight to it, while overall
            // progress goes through the OnProgressChange handler below.
            loadAssetsAsync = new ProgressItem_LoadAssetsAsync(loadArray, onDownloadProgress);
            // Only the Successed status starts pooling; for any other status this handler does
            // nothing.
            loadAssetsAsync.OnStatusChange = (ProgressItemBase progressItem) =>
            {
                if (progressItem.Status == ProgressItemStatus.Successed)
                {
                    // onFinished is read from the static field when the handler runs, so a newer
                    // preload that replaced it would receive this result.
                    RunTimer.Instance.StartCoroutine(loadRes(onFinished));
                }
            };
            loadAssetsAsync.OnProgressChange = (ProgressItemBase progressItem) =>
            {
                // Forwards the loader's progress together with the number of files that have
                // failed so far.
                EventHelper.Instance.Do(onProgressChange, progressItem.Progress, loadAssetsAsync.failedFileNames.Count);
            };
            // The local array and the shared list are emptied after the loader has been built from
            // them, leaving no batch references in them until the next preload.
            Array.Clear(loadArray, 0, loadArray.Length);
            needLoadAssetsItemList.Clear();
            // Start comes last so that both handlers are attached before any status or progress
            // can be reported.
            loadAssetsAsync.Start();
        }

        /// <summary>
        /// Same flow as preLoadRes4Pvp for a mine battle: the enemy comes from a DMineMatchInfo and
        /// the map from the MINEWAR_BATTLE_MAP constant. Batches here are made with new rather than
        /// NeedLoadAssetsItem.GetOne, and the screen and UI prefab lists are copied with ToList
        /// instead of being shared.
        /// </summary>
        public static void preLoadRes4Mine(int teamId, msg.DMineMatchInfo matchInfo, Action<float, int> _onProgress, System.Action<int, int> downloadProgress, Action<bool> _onFinish, bool isAllianceWar)
        {
            if (_c != null)
            {
                UnityUtil.StopCoroution(_c);
                _c = null;
            }
            m_curunloadTable = new RecordUnloadAssetsTable();
            m_unloadTable.Add(m_curunloadTable);
            CurBattleTeamId = teamId;
            onFinished = _onFinish;
            onProgressChange = _onProgress;
            onDownloadProgress = downloadProgress;
            SkillSpineDic.Clear();
            SkillParticalDic.Clear();
            for (int i = 0; i < HotSingleton<BattlePreLoadRes>.Instance.Herotemps.Count; i++)
            {
                HotSingleton<BattlePreLoadRes>.Instance.Herotemps[i].Reset();
            }
            HotSingleton<BattlePreLoadRes>.Instance.Herotemps.Clear();
            HotSingleton<BattlePreLoadRes>.Instance.BattleMonsterList.Clear();
            SoundList.Clear();
            BattleScreenList.Clear();
            _forAudio.Clear();
            if (needLoadAssetsItemList != null)
            {
                for (int i = 0; i < needLoadAssetsItemList.Count; i++)
                {
                    needLoadAssetsItemList[i].Reset();
                }

                needLoadAssetsItemList.Clear();
            }
            if (needLoadAssetsItemList == null)
            {
                needLoadAssetsItemList = new List<NeedLoadAssetsItem>();
            }
            NeedLoadAssetsItem[] needLoadAssetsItems = HotSingleton<BattlePreLoadRes>.Instance.GetNeedLoadAssetsItems();

            needLoadAssetsItemList.AddRange(needLoadAssetsItems);
            HotSingleton<BattlePreLoadRes>.Instance.ReadHeroRes(teamId);
            // ReadMineEnemyRes adds the enemy heroes' skills, talents and models and the single
            // mine map texture.
            HotSingleton<BattlePreLoadRes>.Instance.ReadMineEnemyRes(matchInfo);
            needLoadAssetsItemList.AddRange(HotSingleton<BattlePreLoadRes>.Instance.Herotemps);
            NeedLoadAssetsItem enemySpineNeedLoadAssetsItem = new NeedLoadAssetsItem();
            enemySpineNeedLoadAssetsItem.AssetType = AssetType.Spine;
            enemySpineNeedLoadAssetsItem.FileNames = SkillSpineDic.Keys.ToList();
            needLoadAssetsItemList.Add(enemySpineNeedLoadAssetsItem);

            NeedLoadAssetsItem screenNeedLoadAssetsItem = new NeedLoadAssetsItem();
            screenNeedLoadAssetsItem.AssetType = AssetType.Texture;
            // A copy, so clearing BattleScreenList on the next preload leaves this batch's names
            // as they are.
            screenNeedLoadAssetsItem.FileNames = BattleScreenList.ToList<string>();
            needLoadAssetsItemList.Add(screenNeedLoadAssetsItem);

            NeedLoadAssetsItem otherGoodsItem = new NeedLoadAssetsItem();
            otherGoodsItem.AssetType = AssetType.GameUiPrefab;
            otherGoodsItem.FileNames = otherResourceList.ToList<string>();
            needLoadAssetsItemList.Add(otherGoodsItem);

            NeedLoadAssetsItem particalNeedLoadAssetsItem = new NeedLoadAssetsItem();
            particalNeedLoadAssetsItem.AssetType = AssetType.Effect;
            particalNeedLoadAssetsItem.FileNames = SkillParticalDic.Keys.ToList();
            needLoadAssetsItemList.Add(particalNeedLoadAssetsItem);

            NeedLoadAssetsItem audioNeedLoadAssetsItem = new NeedLoadAssetsItem();
            audioNeedLoadAssetsItem.AssetType = AssetType.Audio;
            audioNeedLoadAssetsItem.FileNames = SkillAudioDic.Keys.ToList();
            needLoadAssetsItemList.Add(audioNeedLoadAssetsItem);
            _forAudio.Add(audioNeedLoadAssetsItem);

            _isLoadFinished = true;
            NeedLoadAssetsItem[] loadArray = needLoadAssetsItemList.ToArray();

            loadAssetsAsync = new ProgressItem_LoadAssetsAsync(loadArray, onDownloadProgress);
            loadAssetsAsync.OnStatusChange = (ProgressItemBase progressItem) =>
            {
                if (progressItem.Status == ProgressItemStatus.Successed)
                {
                    RunTimer.Instance.StartCoroutine(loadRes(onFinished));
                }
            };
            loadAssetsAsync.OnProgressChange = (ProgressItemBase progressItem) =>
            {
                EventHelper.Instance.Do(onProgressChange, progressItem.Progress, loadAssetsAsync.failedFileNames.Count);
            };
            Array.Clear(loadArray, 0, loadArray.Length);
            needLoadAssetsItemList.Clear();
            loadAssetsAsync.Start();
        }

        /// <summary>
        /// Prepares a replay from the recorded BattleInitInfo: own heroes, PvE monsters and PvP
        /// enemies all come from initInfo, and levelId reaches loadRes so the pooled default lists
        /// follow the level. It does not set CurBattleTeamId, push a new unload table or clear
        /// _forAudio, so its prefabs are registered in the current m_curunloadTable.
        /// </summary>
        public static void preLoadReplayRes(BattleInitInfo initInfo, Action<float, int> _onProgress, System.Action<int, int> downloadProgress, Action<bool> _onFinish, bool checkAsset = false)
        {
            int levelId = initInfo.levelID;
            LogUtil.LogInfo("预加载资源");
            if (_c != null)
            {
                UnityUtil.StopCoroution(_c);
                _c = null;
            }
            onFinished = _onFinish;
            onProgressChange = _onProgress;
            onDownloadProgress = downloadProgress;
            SkillSpineDic.Clear();
            SkillParticalDic.Clear();
            for (int i = 0; i < HotSingleton<BattlePreLoadRes>.Instance.Herotemps.Count; i++)
            {
                HotSingleton<BattlePreLoadRes>.Instance.Herotemps[i].Reset();
            }
            HotSingleton<BattlePreLoadRes>.Instance.Herotemps.Clear();
            HotSingleton<BattlePreLoadRes>.Instance.BattleMonsterList.Clear();
            SoundList.Clear();
            BattleScreenList.Clear();
            if (needLoadAssetsItemList != null)
            {
                for (int i = 0; i < needLoadAssetsItemList.Count; i++)
                {
                    needLoadAssetsItemList[i].Reset();
                }

                needLoadAssetsItemList.Clear();
            }
            if (needLoadAssetsItemList == null)
            {
                needLoadAssetsItemList = new List<NeedLoadAssetsItem>();
            }
            // Called without a levelId, so the level-101 guide lists are never picked here even
            // for that level; the guide follow-up lists still are when _isGuideFirstLoad is set.
            NeedLoadAssetsItem[] needLoadAssetsItems = HotSingleton<BattlePreLoadRes>.Instance.GetNeedLoadAssetsItems();

            needLoadAssetsItemList.AddRange(needLoadAssetsItems);
            // All three readers run for every replay; the PvP reader skips its hero loop when
            // pvpMonsterHeros is null but still looks up a map and adds a spine batch.
            HotSingleton<BattlePreLoadRes>.Instance.ReadHeroResForReplay(initInfo);
            HotSingleton<BattlePreLoadRes>.Instance.ReadMonsterResForReplay(initInfo);
            // The flag passed as isAllianceWar is true exactly when battleType is PVP, which
            // selects the ALLIANCE_WAR_BATTLE_MAP map inside the reader.
            HotSingleton<BattlePreLoadRes>.Instance.ReadPvpEnemyResForReplay(initInfo, initInfo.battleType == BattleLogic.BattleType.PVP);
            needLoadAssetsItemList.AddRange(HotSingleton<BattlePreLoadRes>.Instance.Herotemps);
            NeedLoadAssetsItem spineEnemyNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            spineEnemyNeedLoadAssetsItem.AssetType = AssetType.Spine;
            spineEnemyNeedLoadAssetsItem.FileNames = SkillSpineDic.Keys.ToList();
            needLoadAssetsItemList.Add(spineEnemyNeedLoadAssetsItem);
            // Names queued through AttachedRes since the last preload become one extra Spine
            // batch; with none queued, no batch is added.
            if (AttachedNeedLoadAssetsItems.Count > 0)
            {
                NeedLoadAssetsItem attachNeedLoadAssetsItem= NeedLoadAssetsItem.GetOne();
                attachNeedLoadAssetsItem.AssetType = AssetType.Spine;
                attachNeedLoadAssetsItem.FileNames = AttachedNeedLoadAssetsItems;
                needLoadAssetsItemList.Add(attachNeedLoadAssetsItem);
            }

            // These run after the spine snapshot above, which is taken again after them, and before
            // the particle and audio snapshots below. What they add to all three is downloaded.
            ValhallaLoadRes(levelId);
            SuperElementQuestLevelLoadRes(levelId);
            spineEnemyNeedLoadAssetsItem.FileNames = SkillSpineDic.Keys.ToList();

            NeedLoadAssetsItem screenNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            screenNeedLoadAssetsItem.AssetType = AssetType.Texture;
            screenNeedLoadAssetsItem.FileNames = BattleScreenList;
            needLoadAssetsItemList.Add(screenNeedLoadAssetsItem);

            NeedLoadAssetsItem otherGoodsItem = NeedLoadAssetsItem.GetOne();
            otherGoodsItem.AssetType = AssetType.GameUiPrefab;
            otherGoodsItem.FileNames = otherResourceList;
            needLoadAssetsItemList.Add(otherGoodsItem);

            NeedLoadAssetsItem particalNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            particalNeedLoadAssetsItem.AssetType = AssetType.Effect;
            particalNeedLoadAssetsItem.FileNames = SkillParticalDic.Keys.ToList();
            needLoadAssetsItemList.Add(particalNeedLoadAssetsItem);

            NeedLoadAssetsItem audioNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            audioNeedLoadAssetsItem.AssetType = AssetType.Audio;
            audioNeedLoadAssetsItem.FileNames = SkillAudioDic.Keys.ToList();
            needLoadAssetsItemList.Add(audioNeedLoadAssetsItem);
            _forAudio.Add(audioNeedLoadAssetsItem);

            NeedLoadAssetsItem[] loadArray = needLoadAssetsItemList.ToArray();

            loadAssetsAsync = new ProgressItem_LoadAssetsAsync(loadArray, onDownloadProgress);
            loadAssetsAsync.OnStatusChange = (ProgressItemBase progressItem) =>
            {
                if (progressItem.Status == ProgressItemStatus.Successed)
                {
                    // levelId is passed on so that loadRes makes the same guide, follow-up or
                    // default choice as the download list.
                    RunTimer.Instance.StartCoroutine(loadRes(onFinished, levelId));
                }
            };
            loadAssetsAsync.OnProgressChange = (ProgressItemBase progressItem) =>
            {
                EventHelper.Instance.Do(onProgressChange, progressItem.Progress, loadAssetsAsync.failedFileNames.Count);
            };
            _isLoadFinished = true;
            Array.Clear(loadArray, 0, loadArray.Length);
            AttachedNeedLoadAssetsItems.Clear();
            needLoadAssetsItemList.Clear();
            loadAssetsAsync.Start();
        }

        /// <summary>
        /// Prepares a PvE level, where the level's own config drives hero, monster, map and guide
        /// handling. With unload set to false, no new unload table is pushed, so this battle's
        /// prefabs join the previous preload's table and are unloaded together with it.
        /// </summary>
        public static void preLoadRes(int teamId, int levelId, Action<float, int> _onProgress, System.Action<int, int> downloadProgress, Action<bool> _onFinish, bool unload = true)
        {
            if (unload)
            {
                m_curunloadTable = new RecordUnloadAssetsTable();
                m_unloadTable.Add(m_curunloadTable);
            }
            if (_c != null)
            {
                UnityUtil.StopCoroution(_c);
                _c = null;
            }
            CurBattleTeamId = teamId;
            onFinished = _onFinish;
            onProgressChange = _onProgress;
            onDownloadProgress = downloadProgress;
            SkillSpineDic.Clear();
            SkillParticalDic.Clear();
            for (int i = 0; i < HotSingleton<BattlePreLoadRes>.Instance.Herotemps.Count; i++)
            {
                HotSingleton<BattlePreLoadRes>.Instance.Herotemps[i].Reset();
            }
            HotSingleton<BattlePreLoadRes>.Instance.Herotemps.Clear();
            HotSingleton<BattlePreLoadRes>.Instance.BattleMonsterList.Clear();
            SoundList.Clear();
            BattleScreenList.Clear();
            _forAudio.Clear();
            if (needLoadAssetsItemList != null)
            {
                for (int i = 0; i < needLoadAssetsItemList.Count; i++)
                {
                    needLoadAssetsItemList[i].Reset();
                }

                needLoadAssetsItemList.Clear();
            }
            if (needLoadAssetsItemList == null)
            {
                needLoadAssetsItemList = new List<NeedLoadAssetsItem>();
            }
            // levelId chooses between the guide, guide follow-up and default lists, and can add a
            // Mythic Titan background.
            NeedLoadAssetsItem[] needLoadAssetsItems = HotSingleton<BattlePreLoadRes>.Instance.GetNeedLoadAssetsItems(levelId);

            needLoadAssetsItemList.AddRange(needLoadAssetsItems);
            // levelId lets ReadHeroRes take the guide level's fixed hero team.
            HotSingleton<BattlePreLoadRes>.Instance.ReadHeroRes(teamId, levelId);
            // Outside guide battles the monster rounds come from
            // BattleServerModel.GetBattleRoundInfo, so that round info must already exist for
            // every round of the level.
            HotSingleton<BattlePreLoadRes>.Instance.ReadMonsterRes(levelId);
            needLoadAssetsItemList.AddRange(HotSingleton<BattlePreLoadRes>.Instance.Herotemps);
            NeedLoadAssetsItem spineEnemyNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            spineEnemyNeedLoadAssetsItem.AssetType = AssetType.Spine;
            spineEnemyNeedLoadAssetsItem.FileNames = SkillSpineDic.Keys.ToList();
            needLoadAssetsItemList.Add(spineEnemyNeedLoadAssetsItem);
            if (AttachedNeedLoadAssetsItems.Count > 0)
            {
                NeedLoadAssetsItem attachNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
                attachNeedLoadAssetsItem.AssetType = AssetType.Spine;
                attachNeedLoadAssetsItem.FileNames = AttachedNeedLoadAssetsItems;
                needLoadAssetsItemList.Add(attachNeedLoadAssetsItem);
            }

            // Valhalla adds its own batch straight to needLoadAssetsItemList, while the quest
            // skill only fills the dictionaries. That is why the spine snapshot is refreshed next
            // and the particle and audio snapshots are taken only after both calls.
            ValhallaLoadRes(levelId);
            SuperElementQuestLevelLoadRes(levelId);
            spineEnemyNeedLoadAssetsItem.FileNames = SkillSpineDic.Keys.ToList();

            NeedLoadAssetsItem screenNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            screenNeedLoadAssetsItem.AssetType = AssetType.Texture;
            screenNeedLoadAssetsItem.FileNames = BattleScreenList;
            needLoadAssetsItemList.Add(screenNeedLoadAssetsItem);

            NeedLoadAssetsItem otherGoodsItem = NeedLoadAssetsItem.GetOne();
            otherGoodsItem.AssetType = AssetType.GameUiPrefab;
            otherGoodsItem.FileNames = otherResourceList;
            needLoadAssetsItemList.Add(otherGoodsItem);

            NeedLoadAssetsItem particalNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            particalNeedLoadAssetsItem.AssetType = AssetType.Effect;
            particalNeedLoadAssetsItem.FileNames = SkillParticalDic.Keys.ToList();
            needLoadAssetsItemList.Add(particalNeedLoadAssetsItem);

            NeedLoadAssetsItem audioNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            audioNeedLoadAssetsItem.AssetType = AssetType.Audio;
            audioNeedLoadAssetsItem.FileNames = SkillAudioDic.Keys.ToList();
            needLoadAssetsItemList.Add(audioNeedLoadAssetsItem);
            _forAudio.Add(audioNeedLoadAssetsItem);

            NeedLoadAssetsItem[] loadArray = needLoadAssetsItemList.ToArray();

            loadAssetsAsync = new ProgressItem_LoadAssetsAsync(loadArray, onDownloadProgress);
            loadAssetsAsync.OnStatusChange = (ProgressItemBase progressItem) =>
            {
                if (progressItem.Status == ProgressItemStatus.Successed)
                {
                    RunTimer.Instance.StartCoroutine(loadRes(onFinished, levelId));
                }
            };
            loadAssetsAsync.OnProgressChange = (ProgressItemBase progressItem) =>
            {
                EventHelper.Instance.Do(onProgressChange, progressItem.Progress, loadAssetsAsync.failedFileNames.Count);
            };
            _isLoadFinished = true;
            Array.Clear(loadArray, 0, loadArray.Length);
            AttachedNeedLoadAssetsItems.Clear();
            needLoadAssetsItemList.Clear();
            loadAssetsAsync.Start();
        }

        /// <summary>
        /// When levelId names a level and the power exemption activity is active for its isFormal
        /// value, adds the VALHALLAGIFT_MONSTER_BODY constant's value as its own Spine batch. It
        /// appends to needLoadAssetsItemList directly, so it must run inside a preload after that
        /// list exists and before the array is taken from it. A missing level or constant adds
        /// nothing.
        /// </summary>
        public static void ValhallaLoadRes(int levelId)
        {
            ConfLevelInfo levelInfo = ConfLevelInfo.Get(levelId);
            if (levelInfo != null && HotSingleton<HotPowerExemptionModel>.Instance.IsPowerExemptionActivity(levelInfo.isFormal))
            {
                ConfConstants bodyConst = ConfConstants.Get("VALHALLAGIFT_MONSTER_BODY");
                if (bodyConst != null)
                {
                    NeedLoadAssetsItem bodyNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
                    bodyNeedLoadAssetsItem.AssetType = AssetType.Spine;
                    bodyNeedLoadAssetsItem.FileNames = new List<string>() { bodyConst.value };
                    needLoadAssetsItemList.Add(bodyNeedLoadAssetsItem);
                }
            }
        }

        /// <summary>
        /// Uses levelId as a ConfActiveInfo key; for an entry whose activeMainType is 9 and whose
        /// battleSkill is positive, that skill's effects are gathered like a hero skill. Nothing is
        /// queued here directly: the effects land in the dictionaries and reach the loader through
        /// the snapshots taken afterwards.
        /// </summary>
        public static void SuperElementQuestLevelLoadRes(int levelId)
        {
            ConfActiveInfo activeInfo = ConfActiveInfo.Get(levelId);
            if (activeInfo != null && activeInfo.activeMainType == 9 && activeInfo.battleSkill > 0)
            {
                addSkillEffect(activeInfo.battleSkill);
            }
        }

        /// <summary>
        /// Collects every effect a skill can show: its three screen effects and two gather effects,
        /// then, for each enemy and friend impact, the hit effects, bullet effects and the effects
        /// of skills named by decision impacts. Unknown skill or impact ids are skipped silently,
        /// and missing effects are dropped by AddEffect. Bullets and decision skills are read only
        /// for impacts whose hitEffect array is non-null.
        /// </summary>
        static void addSkillEffect(int skillId)
        {

            ConfSkill confSkill = ConfSkill.Get(skillId);
            if (confSkill == null)
                return;
            AddEffect(HotConfEffect.Get(confSkill.screenEffect));
            AddEffect(HotConfEffect.Get(confSkill.screenEffect2));
            AddEffect(HotConfEffect.Get(confSkill.screenEffect3));
            AddEffect(HotConfEffect.Get(confSkill.gatherEffect));
            AddEffect(HotConfEffect.Get(confSkill.gatherEffectCard));

            if (confSkill.impactEnemy != null)
            {
                for (int i = 0; i < confSkill.impactEnemy.Length; i++)
                {
                    ConfImpact im = ConfImpact.Get(confSkill.impactEnemy[i]);
                    if (im == null)
                        continue;

                    if (im.hitEffect != null)
                    {
                        for (int k = 0; k < im.hitEffect.Length; k++)
                        {
                            AddEffect(HotConfEffect.Get(im.hitEffect[k]));
                        }

                        if (im.bulletID.Length > 0)
                        {
                            for (int j = 0; j < im.bulletID.Length; j++)
                            {
                                HotConfBullet bullet = HotConfBullet.Get(im.bulletID[j]);
                                if (bullet != null)
                                {
                                    var effect = HotConfEffect.Get(bullet.effect);
                                    // A bullet effect is pooled waveNum squared times; for
                                    // example, waveNum 3 gives 9 instances and waveNum 0 gives 0.
                                    int amount = im.waveNum * im.waveNum;

                                    AddEffect(effect, amount);
                                }
                            }
                        }
                        // Decision impacts name further skills, whose screen and gather effects
                        // are added as well.
                        AddSecondSkillEffect(im);
                    }
                }
            }

            // Friendly impacts are handled the same way as enemy impacts.
            if (confSkill.impactFriend != null)
            {
                for (int i = 0; i < confSkill.impactFriend.Length; i++)
                {
                    ConfImpact im = ConfImpact.Get(confSkill.impactFriend[i]);
                    if (im == null)
                        continue;

                    if (im.hitEffect != null)
                    {
                        for (int m = 0; m < im.hitEffect.Length; m++)
                        {
                            AddEffect(HotConfEffect.Get(im.hitEffect[m]));
                        }

                        for (int j = 0; j < im.bulletID.Length; j++)
                        {
                            HotConfBullet bullet = HotConfBullet.Get(im.bulletID[j]);
                            if (bullet != null)
                            {
                                var effect = HotConfEffect.Get(bullet.effect);
                                int amount = im.waveNum * im.waveNum;

                                AddEffect(effect, amount);
                            }
                        }
                        AddSecondSkillEffect(im);
                    }
                }
            }
        }

        /// <summary>
        /// For timing and random decision impacts, treats every id in both rate and num as a skill
        /// id and adds that skill's screen and gather effects. It goes one level deep: the impacts
        /// of those skills are not visited. Other impact types and a null impact add nothing.
        /// </summary>
        public static void AddSecondSkillEffect(ConfImpact im)
        {
            if (im != null)
            {
                //增加时机决策表和随机决策表
                if (im.type == (int)EnumImpactType.ImpactType_Timing_Make_Decition ||
                    im.type == (int)EnumImpactType.ImpactType_Random_Make_Dcicition)
                {
                    for (int i = 0; i < im.rate.Length; i++)
                    {
                        var skill = ConfSkill.Get(im.rate[i]);
                        if (skill != null)
                        {
                            LogUtil.LogFormat("AddSecondSkillEffect====rate======={0}",skill.screenEffect);
                            AddEffect(HotConfEffect.Get(skill.screenEffect));
                            AddEffect(HotConfEffect.Get(skill.screenEffect2));
                            AddEffect(HotConfEffect.Get(skill.screenEffect3));
                            AddEffect(HotConfEffect.Get(skill.gatherEffect));
                            AddEffect(HotConfEffect.Get(skill.gatherEffectCard));
                        }
                    }
                    for (int i = 0; i < im.num.Length; i++)
                    {
                        var skill = ConfSkill.Get(im.num[i]);
                        if (skill != null)
                        {
                            LogUtil.LogFormat("AddSecondSkillEffect====num======={0}", skill.screenEffect);
                            AddEffect(HotConfEffect.Get(skill.screenEffect));
                            AddEffect(HotConfEffect.Get(skill.screenEffect2));
                            AddEffect(HotConfEffect.Get(skill.screenEffect3));
                            AddEffect(HotConfEffect.Get(skill.gatherEffect));
                            AddEffect(HotConfEffect.Get(skill.gatherEffectCard));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Records one effect's needs: a positive audioId adds the audio file name, and a Spine or
        /// particle effect adds effectStart with amount as its count. Entries are assigned, not
        /// summed, so the last amount written for a name wins. For example, a bullet effect added
        /// with 9 and later as a hit effect with 1 ends at 1. Other effect types contribute only
        /// their audio.
        /// </summary>
        static void AddEffect(HotConfEffect effect, int amount = 1)
        {
            if (effect == null)
                return;
            if (effect.audioId > 0)
            {
                var audio = ConfAudio.Get(effect.audioId);
                SkillAudioDic[audio.fileName] = 1;
            }
            if (effect.effectType == (int)EnumEffectType.Spine)
            {
                SkillSpineDic[effect.effectStart] = amount;
            }
            else if (effect.effectType == (int)EnumEffectType.PARTICAL)
            {
                SkillParticalDic[effect.effectStart] = amount;
            }
        }

        /// <summary>
        /// Bytes batch that is downloaded only for the first guide level.
        /// </summary>
        List<string> resNameArr = new List<string>() { "battle_music" };
        /// <summary>
        /// Default particles for regular battles: downloaded through GetNeedLoadAssetsItems, pooled
        /// two each by loadRes, and cleared by ClearResAll.
        /// </summary>
        private static List<string> resNameArrPartical = new List<string>(){
            "effect_battle_lightboom","effect_battle_troops_1","effect_battle_troops_2","effect_battle_troops_3",
            "effect_battle_troops_4","effect_battle_troops_5","effect_battle_energypoint","effect_battle_deathmonster",
            "effect_battle_deathboss","effect_battle_crossboom_1","effect_battle_crossboom_2","effect_battle_crossboom_3","effect_battle_crossboom_4","effect_battle_crossboom_5",
            "effect_battle_lightbg_1","effect_battle_lightbg_2","effect_battle_lightbg_3","effect_battle_lightbg_4","effect_battle_lightbg_5","effect_battle_energyfull","effect_battle_energyfulling",
            "effect_battle_bossaura_1","effect_battle_bossaura_2","effect_battle_bossaura_3","effect_battle_bossaura_4",
            "effect_battle_bossaura_5","effect_battle_deathgather","effect_battle_deathhero","effect_battle_hitready","effect_battle_deathfog","effect_battle_gold_nick",
            "effect_battle_overturn_1","effect_battle_overturn_2","effect_battle_overturn_3","effect_battle_overturn_4","effect_battle_overturn_5",
            "effect_battle_crossbg_1","effect_battle_crossbg_2","effect_battle_crossbg_3","effect_battle_crossbg_4","effect_battle_crossbg_5",
            "effect_battle_troops_empty","effect_battle_red_nick"
        };

        /// <summary>
        /// Default spines for regular battles, pooled by loadRes and cleared by ClearResAll.
        /// </summary>
        private static List<string> resNameArrSpine = new List<string>(){
            "guangbiao", "victorySpine", "defailSpine", "guangquan"
        };

        /// <summary>
        /// Default audio names; these are only downloaded, and loadRes creates no pool for them.
        /// </summary>
        private static List<string> resNameAudio = new List<string>(){
            "wave_start","wave_boss","battle_victory","battle_defeat","match_denied","select_enemy_target","tap_empty",
            "match4_trigger","match5_trigger","combo1","combo2","combo3","combo4","combo5","combo6","combo7","combo8","combo9",
            "match4_appear","match5_appear","basic_hit_1","basic_hit_2","mana_received","mana_full","death_enemy","death_boss_scream",
            "death_boss","death_hero","enemy_attack_1","enemy_attack_2","enemy_attack_3","skill_special_button","loot_dropped"
        };

        #region 新手引导战斗资源加载
        /// <summary>
        /// Level id that switches GetNeedLoadAssetsItems and loadRes to the guide lists and sets
        /// _isGuideFirstLoad.
        /// </summary>
        private static int _guide_first_levelId = 101;//101,102是新手引导

        /// <summary>
        /// Guide lists for level 101, each a subset of the matching default particle, spine and
        /// audio list.
        /// </summary>
        private static List<string> _guide_resNameArrPartical = new List<string>(){
            "effect_battle_troops_1","effect_battle_troops_2","effect_battle_troops_3",
            "effect_battle_energypoint","effect_battle_deathmonster","effect_battle_energyfull","effect_battle_energyfulling",
            "effect_battle_hitready","effect_battle_deathfog","effect_battle_gold_nick",
            "effect_battle_overturn_1","effect_battle_overturn_2","effect_battle_overturn_3",
            "effect_battle_troops_empty","effect_battle_red_nick"
        };

        private static List<string> _guide_resNameArrSpine = new List<string>(){
             "victorySpine"
        };

        private static List<string> _guide_resNameAudio = new List<string>(){
            "wave_start","battle_victory","match_denied","tap_empty",
            "combo1","combo2","combo3","combo4","combo5","basic_hit_1",
            "basic_hit_2","mana_received","mana_full","death_enemy","enemy_attack_1","enemy_attack_2","enemy_attack_3","skill_special_button"
        };

        /// <summary>
        /// Follow-up lists for the battle after the guide level; together with the guide lists,
        /// they make up exactly the default lists.
        /// </summary>
        private static List<string> _guide2_resNameArrPartical = new List<string>(){
         "effect_battle_lightboom","effect_battle_troops_4","effect_battle_troops_5","effect_battle_deathboss",
            "effect_battle_crossboom_1","effect_battle_crossboom_2","effect_battle_crossboom_3","effect_battle_crossboom_4","effect_battle_crossboom_5",
          "effect_battle_lightbg_1","effect_battle_lightbg_2","effect_battle_lightbg_3","effect_battle_lightbg_4","effect_battle_lightbg_5",
            "effect_battle_bossaura_1","effect_battle_bossaura_2","effect_battle_bossaura_3","effect_battle_bossaura_4",
            "effect_battle_bossaura_5","effect_battle_deathgather","effect_battle_deathhero",
            "effect_battle_overturn_4","effect_battle_overturn_5",
            "effect_battle_crossbg_1","effect_battle_crossbg_2","effect_battle_crossbg_3","effect_battle_crossbg_4","effect_battle_crossbg_5"
        };

        private static List<string> _guide2_resNameArrSpine = new List<string>(){
            "guangbiao", "defailSpine", "guangquan"
        };

        private static List<string> _guide2_resNameAudio = new List<string>(){
           "wave_boss","battle_defeat",
           "select_enemy_target","match4_trigger","match5_trigger","combo6","combo7","combo8","combo9",
            "match4_appear","match5_appear","death_boss_scream","death_boss","death_hero","loot_dropped"
        };

        /// <summary>
        /// Set when GetNeedLoadAssetsItems sees level 101. The next preload for any other level
        /// downloads the guide2 lists, and its loadRes pools them and clears the flag, so from the
        /// third battle on the default lists are used. GetNeedLoadAssetsItems must read the flag
        /// before loadRes clears it.
        /// </summary>
        static bool _isGuideFirstLoad = false;//新手引导逻辑，当101副本，副本变化所有之前资源全部加上，再次进中之后加载后面更换的资源，

        #endregion
        private static bool _isLoadFinished = false;

        /// <summary>
        /// The single loader in flight; each preload replaces it, StopLoad disposes it at the start
        /// of loadRes, and its failedFileNames feed both progress and the final result.
        /// </summary>
        private static ProgressItem_LoadAssetsAsync loadAssetsAsync;

        /// <summary>
        /// UI prefabs that every battle needs; they are downloaded as a GameUiPrefab batch, then
        /// loaded and recorded for unloading by loadRes.
        /// </summary>
        private static List<string> otherResourceList = new List<string>() { "Battle/BattleHero", "Battle/CommonAttackItem", "Battle/DamageUI", "Battle/EnemyItem", "Battle/DropItem", "Battle/MinionObj" };

        /// <summary>
        /// Adds the skill effects of the player's team. In a local guide battle, or when
        /// isBeforLoadGuideBattle is set, a non-empty heroTeam in the level config supplies the
        /// heroes. In that case only their special skills are added and the method returns early,
        /// skipping talents and items. Otherwise it falls through to the team from BattleTeamModel.
        /// </summary>
        private void ReadHeroRes(int teamId, int levelId = 0)
        {
            if (Singleton<GuideManager>.Instance.IsLocalGuideBattle || GlobalConstants.isBeforLoadGuideBattle)//新手引导修改引导战斗资源读取方式
            {
                ConfLevelInfo activeInfo = ConfLevelInfo.Get(levelId);
                if (activeInfo != null && activeInfo.heroTeam != null)
                {
                    int id1Count = activeInfo.heroTeam.Length;
                    if (id1Count > 0)
                    {
                        for (int j = 0; j < id1Count; j++)
                        {
                            ConfHero heroConf = ConfHero.Get(activeInfo.heroTeam[j]);
                            if (heroConf != null)
                            {
                                addSkillEffect(heroConf.specialSkill); 
                            }
                        }
                        return;
                    }
                }
            }
            List<BattleSHero> heroList = HotSingleton<BattleTeamModel>.Instance.HeroList(teamId);
            int talentEffect = 0;
            int talentTwoEffect = 0;
            for (int i = 0; i < heroList.Count; i++)
            {
                var m_BaseInfo = heroList[i];
                if (m_BaseInfo != null && m_BaseInfo.ConfHeroData!=null)
                {
                    addSkillEffect(m_BaseInfo.ConfHeroData.specialSkill);
                    if (m_BaseInfo.TalentsList.Count > 0)
                    {
                        Singleton<TalentModel>.Instance.GetTalentAddition(m_BaseInfo.TalentsList, ref talentEffect, ref talentTwoEffect);
                        if (talentEffect > 0)
                        {
                            addSkillEffect(talentEffect);

                            // The talent UI particle key uses the talent skill id minus 1000, with
                            // 0 mapped to 6: talentEffect 1003 gives the key for 3, and 1000 gives
                            // the key for 6.
                            int bk = talentEffect - 1000;
                            if(bk == 0)//逻辑修改
                                bk=6;
                            SkillParticalDic[string.Format(BattleConst.TALENT_UI_SN_ONE, bk)] = 1;
                        }
                    }
                }
            }
            // Team items add their skills too, using the same teamId.
            ReadItemEffRes(teamId);
        }

        /// <summary>
        /// Replay counterpart of ReadHeroRes: heroes and talents come from initInfo.battleHeros
        /// with the same talent UI key rule, and there is no guide branch. Items are read for team
        /// 0, not from the recording.
        /// </summary>
        private void ReadHeroResForReplay(BattleInitInfo initInfo)
        {
            int talentEffect = 0;
            int talentTwoEffect = 0;
            for (int i = 0; i < initInfo.battleHeros.Count; i++)
            {
                BattleHeroInitInfo heroInfo = initInfo.battleHeros[i];
                addSkillEffect(ConfHero.Get(heroInfo.confId).specialSkill);
                if (heroInfo.talents != null && heroInfo.talents.Count > 0)
                {
                    Singleton<TalentModel>.Instance.GetTalentAddition(heroInfo.talents, ref talentEffect, ref talentTwoEffect);
                    if (talentEffect > 0)
                    {
                        addSkillEffect(talentEffect);

                        int bk = talentEffect - 1000;
                        if (bk == 0)//逻辑修改
                            bk = 6;
                        SkillParticalDic[string.Format(BattleConst.TALENT_UI_SN_ONE, bk)] = 1;
                    }
                }
            }
            ReadItemEffRes(0);
        }

        /// <summary>
        /// Adds the map and, from a replay's pvpMonsterHeros, each enemy hero's attack, special and
        /// talent effects and its model. With isAllianceWar the map id is parsed from
        /// ALLIANCE_WAR_BATTLE_MAP; otherwise it is the battlefield of ConfRaidRank entry
        /// MedalLevel - 1, so medal level 1 reads index 0. The models in BattleMonsterList are then
        /// wrapped as one Spine batch in Herotemps.
        /// </summary>
        private void ReadPvpEnemyResForReplay(BattleInitInfo initInfo, bool isAllianceWar)
        {
            ConfBattleMap confBattleMap;
            if (isAllianceWar)
                confBattleMap = ConfBattleMap.Get(int.Parse(ConfConstants.Get("ALLIANCE_WAR_BATTLE_MAP").value));
            else
                confBattleMap = ConfBattleMap.Get(ConfRaidRank.array[PlayerModel.Instance.MedalLevel - 1].battlefield);
            BattleScreenList.Add(confBattleMap.groundMap);
            int talentEffect = 0, talentTwoEffect = 0;
            if(initInfo.enemyStartInfo.pvpMonsterHeros != null)
            {
                for (int i = 0; i < initInfo.enemyStartInfo.pvpMonsterHeros.Count; i++)
                {
                    HotMsg.DHero heroInfo = initInfo.enemyStartInfo.pvpMonsterHeros[i].matchHero.hero;
                    ConfHero heroData = ConfHero.Get(heroInfo.confId);
                    // A skill id of 0 or less means no skill and is skipped.
                    if (heroData.atkSkill > 0)
                        addSkillEffect(heroData.atkSkill);
                    if (heroData.specialSkill > 0)
                        addSkillEffect(heroData.specialSkill);
                    if (heroInfo.talents.Count > 0)
                    {
                        Singleton<TalentModel>.Instance.GetTalentAddition(heroInfo.talents, ref talentEffect, ref talentTwoEffect);
                        if (talentEffect > 0)
                        {
                            addSkillEffect(talentEffect);

                            int bk = talentEffect - 1000;
                            if (bk == 0)//逻辑修改
                                bk = 6;
                            SkillParticalDic[string.Format(BattleConst.TALENT_UI_SN_ONE, bk)] = 1;
                        }
                    }
                    BattleMonsterList.Add((heroData.model));
                }
            }

            NeedLoadAssetsItem teamNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            teamNeedLoadAssetsItem.AssetType = AssetType.Spine;
            teamNeedLoadAssetsItem.FileNames = BattleMonsterList;
            Herotemps.Add(teamNeedLoadAssetsItem);
        }
        /// <summary>
        /// Adds the replay's map and the monsters of its PvE rounds. The battlefield is the level's
        /// own; if levelId is no level, it is that of the last ConfActiveInfo whose battleData
        /// equals levelId; failing both, it is BattleServerModel.TitanBattlefield. ConfLevelData is
        /// looked up with levelId itself.
        /// </summary>
        private void ReadMonsterResForReplay(BattleInitInfo initInfo)
        {
            var levelId = initInfo.levelID;
            int levelDataId = levelId;
            int battlefield = HotSingleton<BattleServerModel>.Instance.TitanBattlefield;
            ConfLevelInfo confLevelInfo = ConfLevelInfo.Get(levelId);
            if (confLevelInfo == null)
            {
                ConfActiveInfo confActiveInfo = null;
                // The loop does not stop at a match, so with several matching entries the last one
                // wins.
                foreach (ConfActiveInfo act in ConfActiveInfo.array)
                {
                    if (act.battleData == levelId)
                    {
                        confActiveInfo = act;
                    }
                }
                if(confActiveInfo != null)
                    battlefield = confActiveInfo.battlefield;
            }
            else
                battlefield = confLevelInfo.battlefield;
            ConfLevelData confLevelData = ConfLevelData.Get(levelDataId);
            ConfBattleMap confBattleMap = ConfBattleMap.Get(battlefield);//战场
            if (confBattleMap != null)
            {
                BattleScreenList.Add(confBattleMap.groundMap);
            }
            // With no ConfLevelData the condition fails at once and no monsters are added;
            // otherwise pveRounds must hold at least battleNum rounds, read from index 0.
            for (int j = 0; confLevelData != null && j < confLevelData.battleNum; j++)
            {
                BattleInitRound bInitRound = initInfo.enemyStartInfo.pveRounds[j];
                for (int k = 0; k < bInitRound.monsters.Count; k++)
                {
                    ConfMonster monsterData = ConfMonster.Get(bInitRound.monsters[k].sn);
                    if (monsterData != null)
                    {
                        if (monsterData.atkSkill > 0)
                            addSkillEffect(monsterData.atkSkill);
                        if (monsterData.specialSkill > 0)
                            addSkillEffect(monsterData.specialSkill);
                        BattleMonsterList.Add((monsterData.model));
                    }
                }
            }

            NeedLoadAssetsItem teamNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            teamNeedLoadAssetsItem.AssetType = AssetType.Spine;
            teamNeedLoadAssetsItem.FileNames = BattleMonsterList;
            Herotemps.Add(teamNeedLoadAssetsItem);
        }
        /// <summary>
        /// Resolves which battle data and battlefield a level uses, then adds the map and every
        /// monster's skills and model. A ConfLevelInfo supplies both values; failing that, a
        /// ConfActiveInfo with the same id does. Failing both, levelId itself is the battle data
        /// key and the battlefield stays at BattleServerModel.TitanBattlefield.
        /// </summary>
        private void ReadMonsterRes(int levelId)
        {
            var battleData = levelId;
            int battlefield = HotSingleton<BattleServerModel>.Instance.TitanBattlefield;
            ConfLevelInfo confLevelInfo = ConfLevelInfo.Get(levelId);
            if (confLevelInfo == null)
            {
                ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(levelId);
                if (confActiveInfo != null)
                {
                    battlefield = confActiveInfo.battlefield;
                    battleData = confActiveInfo.battleData;
                }
            }
            else
            {
                battleData = confLevelInfo.battleData;
                battlefield = confLevelInfo.battlefield;
            }
            ConfLevelData confLevelData = ConfLevelData.Get(battleData);
            ConfBattleMap confBattleMap = ConfBattleMap.Get(battlefield);//战场
            if (confBattleMap != null)
            {
                BattleScreenList.Add(confBattleMap.groundMap);
            }


            // 1 加载怪物数据 for battle
            if (Singleton<GuideManager>.Instance.IsLocalGuideBattle || GlobalConstants.isBeforLoadGuideBattle)//新手引导修改引导战斗资源读取方式
            {
                // Guide battles read monster ids from ConfLevelData fields by name. For battleNum
                // 3 with a non-empty enemyListEnd, the fields are enemyList1, enemyList2 and
                // enemyListEnd; with an empty enemyListEnd, the last one is enemyList3.
                int battleNum = confLevelData.battleNum;
                for (int i = 1; i < confLevelData.battleNum + 1; i++)
                {
                    string indexNoList = "";
                    if (i == battleNum && confLevelData.enemyListEnd.Length > 0)
                    {
                        indexNoList = "enemyListEnd";
                    }
                    else
                    {
                        indexNoList = "enemyList" + i;
                    }

                    int[] orgList = ConfigUtil.GetFieldValue<int[]>(confLevelData, indexNoList);
                    foreach (int item in orgList)
                    {
                        ConfMonster monsterData = ConfMonster.Get(item);
                        if (monsterData != null)
                        {
                            if (monsterData.atkSkill > 0)
                                addSkillEffect(monsterData.atkSkill);
                            if (monsterData.specialSkill > 0)
                                addSkillEffect(monsterData.specialSkill);
                            BattleMonsterList.Add((monsterData.model));
                        }
                    }
                }
            }
            else
            {
                // Regular battles take each round's monsters from the server round info, with
                // rounds numbered from 1 to battleNum.
                for (int i = 1; i <= confLevelData.battleNum; i++)
                {
                    HotMsg.DBattleRoundInfo monsterInfo = HotSingleton<BattleServerModel>.Instance.GetBattleRoundInfo(i);
                    for (int j = 0; j < monsterInfo.monsters.Count; j++)
                    {
                        ConfMonster monsterData = ConfMonster.Get(monsterInfo.monsters[j].sn);
                        if (monsterData != null)
                        {
                            if (monsterData.atkSkill > 0)
                                addSkillEffect(monsterData.atkSkill);
                            if (monsterData.specialSkill > 0)
                                addSkillEffect(monsterData.specialSkill);
                            BattleMonsterList.Add((monsterData.model));
                        }
                    }
                }
            }

            NeedLoadAssetsItem teamNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            teamNeedLoadAssetsItem.AssetType = AssetType.Spine;
            teamNeedLoadAssetsItem.FileNames = BattleMonsterList;
            Herotemps.Add(teamNeedLoadAssetsItem);
        }
        /// <summary>
        /// Live PvP version of the replay reader, with the same map choice and skill, talent and
        /// model handling, but the heroes come from matchInfo. A null matchInfo still adds the map
        /// and an empty spine batch.
        /// </summary>
        private void ReadPvpEnemyRes(HotMsg.DMatchInfo matchInfo, bool isAllianceWar)
        {
            ConfBattleMap confBattleMap;
            if (isAllianceWar)
                confBattleMap = ConfBattleMap.Get(int.Parse(ConfConstants.Get("ALLIANCE_WAR_BATTLE_MAP").value));
            else
                confBattleMap = ConfBattleMap.Get(ConfRaidRank.array[PlayerModel.Instance.MedalLevel - 1].battlefield);
            BattleScreenList.Add(confBattleMap.groundMap);
            int talentEffect = 0, talentTwoEffect = 0;
            if (matchInfo != null)
            {
                for (int i = 0; i < matchInfo.heros.Count; i++)
                {
                    HotMsg.DHero heroInfo = matchInfo.heros[i].hero;
                    ConfHero heroData = ConfHero.Get(heroInfo.confId);
                    if (heroData.atkSkill > 0)
                        addSkillEffect(heroData.atkSkill);
                    if (heroData.specialSkill > 0)
                        addSkillEffect(heroData.specialSkill);
                    if (heroInfo.talents.Count > 0)
                    {
                        Singleton<TalentModel>.Instance.GetTalentAddition(heroInfo.talents, ref talentEffect, ref talentTwoEffect);
                        if (talentEffect > 0)
                        {
                            addSkillEffect(talentEffect);

                            int bk = talentEffect - 1000;
                            if (bk == 0)//逻辑修改
                                bk = 6;
                            SkillParticalDic[string.Format(BattleConst.TALENT_UI_SN_ONE, bk)] = 1;
                        }
                    }
                    BattleMonsterList.Add((heroData.model));
                }
            }

            NeedLoadAssetsItem teamNeedLoadAssetsItem = NeedLoadAssetsItem.GetOne();
            teamNeedLoadAssetsItem.AssetType = AssetType.Spine;
            teamNeedLoadAssetsItem.FileNames = BattleMonsterList;
            Herotemps.Add(teamNeedLoadAssetsItem);
        }
        /// <summary>
        /// Like ReadPvpEnemyRes for a mine battle, except that the map always comes from
        /// MINEWAR_BATTLE_MAP and the batch is made with new instead of GetOne.
        /// </summary>
        private void ReadMineEnemyRes(msg.DMineMatchInfo matchInfo)
        {
            ConfBattleMap confBattleMap = ConfBattleMap.Get(int.Parse(ConfConstants.Get("MINEWAR_BATTLE_MAP").value));
            BattleScreenList.Add(confBattleMap.groundMap);
            int talentEffect = 0, talentTwoEffect = 0;
            if (matchInfo != null)
            {
                for (int i = 0; i < matchInfo.heros.Count; i++)
                {
                    msg.DHero heroInfo = matchInfo.heros[i].hero;
                    ConfHero heroData = ConfHero.Get(heroInfo.confId);
                    if (heroData.atkSkill > 0)
                        addSkillEffect(heroData.atkSkill);
                    if (heroData.specialSkill > 0)
                        addSkillEffect(heroData.specialSkill);
                    if (heroInfo.talents.Count > 0)
                    {
                        Singleton<TalentModel>.Instance.GetTalentAddition(heroInfo.talents, ref talentEffect, ref talentTwoEffect);
                        if (talentEffect > 0)
                        {
                            addSkillEffect(talentEffect);

                            int bk = talentEffect - 1000;
                            if (bk == 0)//逻辑修改
                                bk = 6;
                            SkillParticalDic[string.Format(BattleConst.TALENT_UI_SN_ONE, bk)] = 1;
                        }
                    }
                    BattleMonsterList.Add((heroData.model));
                }
            }

            NeedLoadAssetsItem teamNeedLoadAssetsItem = new NeedLoadAssetsItem();
            teamNeedLoadAssetsItem.AssetType = AssetType.Spine;
            teamNeedLoadAssetsItem.FileNames = BattleMonsterList;
            Herotemps.Add(teamNeedLoadAssetsItem);
        }

        /// <summary>
        /// Adds the skill effects of every non-null item in the team's item list; an item whose
        /// skill has no config adds nothing.
        /// </summary>
        private void ReadItemEffRes(int teamId)
        {
            List<msg.DItemInfo> itemList = HotSingleton<BattleTeamModel>.Instance.ItemList(teamId);
            for (int i = 0; i < itemList.Count; i++)
            {
                if ( itemList[i] != null)
                {
                    addSkillEffect(ConfItem.Get(itemList[i].sn).skill);
                }
            }
        }

        /// <summary>
        /// Runs after a successful download. It disposes the loader, loads and records the shared
        /// UI prefabs, then creates pools for skill particles, skill spines, unit models and the
        /// default or guide lists, skipping names that already have a pool. After each new pool it
        /// checks the stopwatch, and once time is over it waits for the end of the frame and
        /// restarts it, spreading the work across frames.
        /// </summary>
        private static IEnumerator loadRes(Action<bool> comFun, int levelId = 0)
        {
            StopLoad();
            WaitForEndOfFrame wf = UnityUtil.GetWaitForEndOfFrame();
            for (int i = 0; i < otherResourceList.Count; i++)
            {
                var itemPb = ReplaceAssetManager.LoadGameUiPrefab(otherResourceList[i]);
                if (itemPb != null)
                {
                    // Recorded in the current unload table so that delayUnloadSome can release it.
                    ReplaceAssetManager.AddUnloadAssetItem(m_curunloadTable, itemPb);//UI换引用走新系统
                    ReplaceAssetManager.AddUnloadAssetItem(m_curunloadTable, itemPb);
                }
            }
            stopwatch.ResetAndStart();
            var itor = SkillParticalDic.GetEnumerator();
            while (itor.MoveNext())
            {
                var item = itor.Current;
                if (!PoolManager.SingleTon().IsHasPool(item.Key))
                {
                    // The count recorded by AddEffect, such as waveNum squared for bullets, is
                    // passed along when the pool is created.
                    PoolInstantiater.AddPoolEff(item.Key, item.Value, false);
                    if (stopwatch.CheckTimeOver)
                    {
                        yield return wf;
                        stopwatch.ResetAndStart();
                    }
                }
            }
            // Skill spines are pooled with their AddEffect count too.
            itor = SkillSpineDic.GetEnumerator();
            while (itor.MoveNext())
            {
                var item = itor.Current;
                if (!PoolManager.SingleTon().IsHasPool(item.Key))
                {
                    PoolInstantiater.AddPoolSpineObj(item.Key, item.Value);
                    if (stopwatch.CheckTimeOver)
                    {
                        yield return wf;
                        stopwatch.ResetAndStart();
                    }
                }
            }
            for (int i = 0; i < HotSingleton<BattlePreLoadRes>.Instance.BattleMonsterList.Count; i++)
            {
                string item = HotSingleton<BattlePreLoadRes>.Instance.BattleMonsterList[i];
                if (!PoolManager.SingleTon().IsHasPool(item))
                {
                    // Unit models use the default amount, and a repeated model name is skipped
                    // once its pool exists.
                    PoolInstantiater.AddPoolSpineObj(item);
                    if (stopwatch.CheckTimeOver)
                    {
                        yield return wf;
                        stopwatch.ResetAndStart();
                    }
                }
            }

            // This is the same three-way choice as in GetNeedLoadAssetsItems, so the lists pooled
            // here match the ones downloaded.
            if (levelId == _guide_first_levelId)
            {
                for (int i = 0; i < _guide_resNameArrPartical.Count; i++)
                {
                    string item = _guide_resNameArrPartical[i];
                    if (!PoolManager.SingleTon().IsHasPool(item))
                    {
                        PoolInstantiater.AddPoolEff(item);
                        if (stopwatch.CheckTimeOver)
                        {
                            yield return wf;
                            stopwatch.ResetAndStart();
                        }
                    }
                }
                for (int i = 0; i < _guide_resNameArrSpine.Count; i++)
                {
                    string item = _guide_resNameArrSpine[i];
                    if (!PoolManager.SingleTon().IsHasPool(item))
                    {
                        PoolInstantiater.AddPoolSpineObj(item);
                        if (stopwatch.CheckTimeOver)
                        {
                            yield return wf;
                            stopwatch.ResetAndStart();
                        }
                    }
                }
            }
            else if (_isGuideFirstLoad)//带引导的后续处理
            {
                // Follow-up lists for the battle after the guide level.
                for (int i = 0; i < _guide2_resNameArrPartical.Count; i++)
                {
                    string item = _guide2_resNameArrPartical[i];
                    if (!PoolManager.SingleTon().IsHasPool(item))
                    {
                        PoolInstantiater.AddPoolEff(item);
                        if (stopwatch.CheckTimeOver)
                        {
                            yield return wf;
                            stopwatch.ResetAndStart();
                        }
                    }
                }
                for (int i = 0; i < _guide2_resNameArrSpine.Count; i++)
                {
                    string item = _guide2_resNameArrSpine[i];
                    if (!PoolManager.SingleTon().IsHasPool(item))
                    {
                        PoolInstantiater.AddPoolSpineObj(item);
                        if (stopwatch.CheckTimeOver)
                        {
                            yield return wf;
                            stopwatch.ResetAndStart();
                        }
                    }
                }
                // Clearing the flag ends the guide sequence; the next GetNeedLoadAssetsItems call
                // for a level other than 101 returns the default lists.
                _isGuideFirstLoad = false;
            }
            else
            {
                for (int i = 0; i < resNameArrPartical.Count; i++)
                {
                    string item = resNameArrPartical[i];
                    if (!PoolManager.SingleTon().IsHasPool(item))
                    {
                        // Default particles get two instances each.
                        PoolInstantiater.AddPoolEff(item, 2, false);
                        if (stopwatch.CheckTimeOver)
                        {
                            yield return wf;
                            stopwatch.ResetAndStart();
                        }
                    }
                }
                for (int i = 0; i < resNameArrSpine.Count; i++)
                {
                    string item = resNameArrSpine[i];
                    if (!PoolManager.SingleTon().IsHasPool(item))
                    {
                        PoolInstantiater.AddPoolSpineObj(item);
                        if (stopwatch.CheckTimeOver)
                        {
                            yield return wf;
                            stopwatch.ResetAndStart();
                        }
                    }
                }
            }

            // comFun receives true only when failedFileNames is empty.
            EventHelper.Instance.Do(comFun,loadAssetsAsync.failedFileNames.Count <= 0);
        }

        /// <summary>
        /// Builds the attack card pool. It loads the CommonAttackItem prefab once and records it
        /// for unloading, then collects the default colour card names plus each hero's troop card
        /// in CurBattleTeamId without duplicates. Finally it creates ten hidden instances under
        /// PoolManager, queued for getFreeAttackItem and also listed in attackItemDic_Total, which
        /// ClearResAll uses to destroy them.
        /// </summary>
        public static void preLoadAttackItem()
        {
            if (attackItemDic.Count > 0)
                return;
            attackItemDic.Clear();
            attackItemDic_Total.Clear();

            if (_oriAttackItem == null)
            {
                _oriAttackItem = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/CommonAttackItem"));
                if (_oriAttackItem != null)
                {
                    ReplaceAssetManager.AddUnloadPrefab(m_curunloadTable, _oriAttackItem);
                }
            }

            tempAttackItem.Clear();
            tempAttackItem.AddRange(attackItem);

            List<BattleSHero> heroItems = HotSingleton<BattleTeamModel>.Instance.HeroList(CurBattleTeamId);
            for (int i = 0; i < heroItems.Count; i++)
            {
                BattleSHero heroData = heroItems[i];
                if (heroData != null)
                {
                    // A troop card name is added only once, however many heroes share it.
                    if (!tempAttackItem.Contains(heroData.ConfTroopData.card))
                        tempAttackItem.Add(heroData.ConfTroopData.card);
                }
            }
            ///生成卡牌数量
            int pool_num = 10;
            m_AttackItemQueue.Clear();
            for (int i = 0; i < pool_num; i++)
            {
                CommonAttackItem com = CommonAttackItem.GetByComponent(UnityEngine.Object.Instantiate(_oriAttackItem, PoolManager.instance.transform));
                com.gameObject.SetActive(false);
                // Parked at POOL_VECTOR3 while unused.
                com.rectTransform.position = POOL_VECTOR3;
                m_AttackItemQueue.Enqueue(com);
                attackItemDic_Total.Add(com);
            }
        }

        /// <summary>
        /// Hands out a queued card or, when the queue is empty, a new unparented instance, then
        /// sets its image to str and activates it. New instances join attackItemDic_Total so that
        /// ClearResAll destroys them too, and they join the queue only when returned through
        /// unSpawnAttackItem.
        /// </summary>
        public static CommonAttackItem getFreeAttackItem(string str)
        {
            CommonAttackItem comAttItem = null;
            // The loop body always returns, so at most one item is dequeued per call.
            while (m_AttackItemQueue != null && m_AttackItemQueue.Count > 0)
            {
                comAttItem = m_AttackItemQueue.Dequeue();
                comAttItem.imageRes = str;
                comAttItem.updateImg();
                comAttItem.gameObject.SetActive(true);
                return comAttItem;
            }

            if (_oriAttackItem == null)
            {
                _oriAttackItem = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/CommonAttackItem"));
            }

            comAttItem = CommonAttackItem.GetByComponent(UnityEngine.Object.Instantiate(_oriAttackItem));

            comAttItem.imageRes = str;
            comAttItem.updateImg();
            comAttItem.gameObject.SetActive(true);
            attackItemDic_Total.Add(comAttItem);
            return comAttItem;
        }

        /// <summary>
        /// Hides and parks the card and queues it again; the queue does not check for duplicates,
        /// so each item must be returned only once.
        /// </summary>
        public static void unSpawnAttackItem(CommonAttackItem item)
        {
            m_AttackItemQueue.Enqueue(item);
            item.gameObject.SetActive(false);
            item.rectTransform.localPosition = POOL_VECTOR3;
        }
        /// <summary>
        /// ClearResAll clears these effect pools by name.
        /// </summary>
        public static List<string> shandianLine = new List<string>()
        {
            "effect_battle_lightline_1","effect_battle_lightline_2","effect_battle_lightline_3",
            "effect_battle_lightline_4","effect_battle_lightline_5"
        };

        private static List<string> attackItem = new List<string>()
        {
            "icon_army_red","icon_army_green","icon_army_blue","icon_army_purple","icon_army_gold"
        };

        private static List<string> tempAttackItem = new List<string>();

        /// <summary>
        /// Park position for pooled UI items while they are hidden.
        /// </summary>
        public static Vector3 POOL_VECTOR3 = new Vector3(20000, 20000, 0);
        private static Queue<CommonAttackItem> m_AttackItemQueue = new Queue<CommonAttackItem>();
        private static Dictionary<string, List<CommonAttackItem>> attackItemDic = new Dictionary<string, List<CommonAttackItem>>();
        private static List<CommonAttackItem> attackItemDic_Total = new List<CommonAttackItem>();
        private static GameObject _oriAttackItem = null;

        private static GameObject _MinionItem;
        private static List<GameObject> MinionPoolObj= new List<GameObject>();
        private static List<GameObject> ObserverPoolObj = new List<GameObject>();
        /// <summary>
        /// Takes pooled minions from the front of MinionPoolObj, discarding entries that Unity has
        /// destroyed, and returns the first live one still inactive, as UnSpawnMinionItem left it.
        /// When none is left, it instantiates the MinionObj prefab under PoolManager.instance,
        /// loading and recording the prefab on first use.
        /// </summary>
        public static GameObject getFreeMinionItem()
        {
            GameObject item =null;
            while (MinionPoolObj.Count > 0)
            {
                item = MinionPoolObj[0];
                MinionPoolObj.RemoveAt(0);
                if (item != null)
                {
                    return item;
                }                
            }
            if (_MinionItem == null)
            {
                _MinionItem = ReplaceAssetManager.LoadGameUiPrefab("Battle/MinionObj");
                if (_MinionItem != null)
                {
                    ReplaceAssetManager.AddUnloadAssetItem(m_curunloadTable, _MinionItem);//UI换引用走新系统
                }
            }
            item = UnityEngine.Object.Instantiate(_MinionItem, PoolManager.instance.transform);
            return item;
        }
        /// <summary>
        /// Deactivates the minion and, unless it is already pooled, adds it and moves it under
        /// PoolManager while keeping its local transform values.
        /// </summary>
        public static void UnSpawnMinionItem(GameObject item)
        {
            item.SetActive(false);
            if (!MinionPoolObj.Contains(item))
            {
                MinionPoolObj.Add(item);
                item.transform.SetParent(PoolManager.SingleTon().transform,false);
            }
        }
        /// <summary>
        /// Destroys every damage number in the free lists and in the per-skin totals, which also
        /// hold the ones currently handed out, then empties both dictionaries. Unity carries out
        /// Destroy at the end of the frame.
        /// </summary>
        public static void DestroyDamageUIDic()
        {
            foreach (var item in DamageUIDic)
            {
                var list = item.Value;
                for (int i = 0; i < list.Count; i++)
                {
                    GameObject itemObj = list[i].gameObject;
                    if (itemObj != null)
                        UnityEngine.Object.Destroy(itemObj);
                }
            }
            DamageUIDic.Clear();

            foreach (var item in DamageUIDic_Total)
            {
                var list = item.Value;
                for (int i = 0; i < list.Count; i++)
                {
                    GameObject itemObj = list[i].gameObject;
                    if (itemObj != null)
                        UnityEngine.Object.Destroy(itemObj);
                }
            }
            DamageUIDic_Total.Clear();
        }
        /// <summary>
        /// Runs from the timeout set in ClearResAll. Outside a battle, it unloads every recorded
        /// table, drops the cached prefabs so the next getFree or preload call loads them again,
        /// and destroys the pooled attack, damage and drop instances immediately. The audio batches
        /// are Reset and the Battle window is disposed in either case.
        /// </summary>
        private static void delayUnloadSome()
        {
            if (m_unloadTable != null && !HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                for (int i = 0; i < m_unloadTable.Count; i++)
                {
                    ReplaceAssetManager.UnloadAll(m_unloadTable[i]);
                    m_unloadTable[i] = null;
                }
                m_unloadTable.Clear();

                _oriAttackItem = null;
                _oriDamageUI = null;
                _oriDropItem = null;
                foreach (var item in attackItemDic)
                {
                    foreach (var commonAttackItem in item.Value)
                    {
                        if (commonAttackItem && commonAttackItem.gameObject)
                        {
                            commonAttackItem.Destroy();
                            UnityEngine.Object.DestroyImmediate(commonAttackItem.gameObject);
                        }
                    }
                }
                foreach (var item in DamageUIDic)
                {
                    foreach (var dmgUI in item.Value)
                    {
                        if (dmgUI && dmgUI.gameObject)
                        {
                            UnityEngine.Object.DestroyImmediate(dmgUI.gameObject);
                        }
                    }
                }
                foreach (var item in DropItemList)
                {
                    if (item && item.gameObject)
                    {
                        UnityEngine.Object.DestroyImmediate(item.gameObject);
                    }
                }

                attackItemDic.Clear();
                DamageUIDic.Clear();
                DropItemList.Clear();
            }

            if (_forAudio != null)
            {
                for (int i = 0; i < _forAudio.Count; i++)
                {
                    if (_forAudio[i] != null)
                    {
                        _forAudio[i].Reset();
                    }
                }
                _forAudio.Clear();
            }

            ScreenManager.DisposeWindow(ScreenID.Battle);
            _lastRoutine = null;
        }

        /// <summary>
        /// Free damage number lists per skin key; the _Total version also keeps the handed-out
        /// items so that all of them can be destroyed.
        /// </summary>
        private static Dictionary<string, List<DamageUI>> DamageUIDic = new Dictionary<string, List<DamageUI>>();
        private static Dictionary<string, List<DamageUI>> DamageUIDic_Total = new Dictionary<string, List<DamageUI>>();
        private static GameObject _oriDamageUI = null;
        /// <summary>
        /// Free drop items; the _Total list also keeps the handed-out ones for DestroyDropItemList.
        /// </summary>
        private static List<DropItem> DropItemList = new List<DropItem>();
        private static List<DropItem> DropItemList_Total = new List<DropItem>();
        private static GameObject _oriDropItem;

        /// <summary>
        /// 预加载，减少卡顿
        /// </summary>
        public static void PreLoadDamageUI()
        {
            // A non-empty free pool means this already ran; DamageUIDic_Total is cleared next so
            // that adding the commonSkin key cannot collide.
            if (DamageUIDic.Count > 0)
                return;

            DamageUIDic_Total.Clear();

            if (_oriDamageUI == null)
            {
                _oriDamageUI = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/DamageUI"));
                if (_oriDamageUI != null)
                {
                    ReplaceAssetManager.AddUnloadPrefab(m_curunloadTable, _oriDamageUI);
                }
            }
            List<DamageUI> items = new List<DamageUI>();
            DamageUIDic.Add(DamageUI.commonSkin, items);
            List<DamageUI> items2 = new List<DamageUI>();
            DamageUIDic_Total.Add(DamageUI.commonSkin, items2);
            DamageUI dmg = null;
            // Eight hidden instances are created under PoolManager, each placed in both the free
            // and the total list.
            int poolSize = 8;
            for (int i = 0; i < poolSize; i++)
            {
                dmg = DamageUI.GetByComponent(UnityEngine.Object.Instantiate(_oriDamageUI, PoolManager.SingleTon().transform, false));
                items.Add(dmg);
                items2.Add(dmg);
                dmg.gameObject?.SetActive(false);
                dmg.rectTransform.localPosition = POOL_VECTOR3;
            }
        }

        /// <summary>
        /// Returns a free damage number for skin str, creating the skin's lists on first use and
        /// discarding destroyed entries at the front. When none is free, a new unparented instance
        /// is made, activated and added only to the total list.
        /// </summary>
        public static DamageUI getFreeDamageUIItem(string str)
        {
            List<DamageUI> items = null;
            List<DamageUI> items2 = null;
            if (!DamageUIDic.TryGetValue(str, out items))
            {
                items = new List<DamageUI>();
                DamageUIDic.Add(str, items);
                items2 = new List<DamageUI>();
                DamageUIDic_Total.Add(str, items2);
            }
            DamageUI dmgUI = null;
            while (items.Count > 0)
            {
                dmgUI = items[0];
                items.RemoveAt(0);
                if (dmgUI && dmgUI.gameObject != null)
                {
                    dmgUI.gameObject.SetActive(true);
                    return dmgUI;
                }
            }
            if (_oriDamageUI == null)
            {
                _oriDamageUI = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/DamageUI"));
                if (_oriDamageUI != null)
                {
                    ReplaceAssetManager.AddUnloadPrefab(m_curunloadTable, _oriDamageUI);
                }
            }
            dmgUI = DamageUI.GetByComponent(UnityEngine.Object.Instantiate(_oriDamageUI));
            dmgUI.gameObject?.SetActive(true);
            // Indexes the total dictionary directly, so both dictionaries must carry the same
            // keys; the branch above adds them together.
            DamageUIDic_Total[str].Add(dmgUI);
            return dmgUI;
        }

        /// <summary>
        /// Hides and parks the item and puts it in the commonSkin free list, whatever skin it was
        /// taken under; without that list, the item is only hidden.
        /// </summary>
        public static void unSpawnDamageUIItem(DamageUI item)
        {
            item.gameObject?.SetActive(false);
            item.rectTransform.localPosition = POOL_VECTOR3;
            if (DamageUIDic.ContainsKey(DamageUI.commonSkin))
            {
                DamageUIDic[DamageUI.commonSkin].Add(item);
            }
        }

        /// <summary>
        /// Destroys both free and handed-out drop items, then empties both lists.
        /// </summary>
        public static void DestroyDropItemList()
        {
            for (int i = 0; i < DropItemList.Count; i++)
            {
                GameObject itemObj = DropItemList[i].gameObject;
                if (itemObj != null)
                    UnityEngine.Object.Destroy(itemObj);
            }

            for (int i = 0; i < DropItemList_Total.Count; i++)
            {
                GameObject itemObj = DropItemList_Total[i].gameObject;
                if (itemObj != null)
                    UnityEngine.Object.Destroy(itemObj);
            }
            DropItemList_Total.Clear();
            DropItemList.Clear();
        }

        /// <summary>
        /// Creates ten drop items under PoolManager, with the prefab loaded and recorded once; a
        /// non-empty free list means this already ran.
        /// </summary>
        public static void PreLoadDropBox()
        {

            if (DropItemList.Count > 0)
                return;
            DropItemList.Clear();
            DropItemList_Total.Clear();
            if (_oriDropItem == null)
            {
                _oriDropItem = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/DropItem"));
                if (_oriDropItem != null)
                {
                    ReplaceAssetManager.AddUnloadPrefab(m_curunloadTable, _oriDropItem);
                }
            }
            DropItem item;
            int poolSize = 10;
            for (int i = 0; i < poolSize; i++)
            {
                item = DropItem.GetByComponent(UnityEngine.Object.Instantiate(_oriDropItem, PoolManager.instance.transform, false));
                DropItemList.Add(item);
                DropItemList_Total.Add(item);
            }
        }

        /// <summary>
        /// Takes from the front of the free list first, skipping destroyed entries; otherwise it
        /// makes a new unparented instance that joins only the total list.
        /// </summary>
        public static DropItem GetFreeDropItem()
        {
            DropItem item = null;
            while (DropItemList.Count > 0)
            {
                item = DropItemList[0];
                DropItemList.RemoveAt(0);
                if (item != null)
                {
                    UGUIHelper.SetGameActive(item.gameObject, true);
                    return item;
                }
            }
            if (_oriDropItem == null)
            {
                _oriDropItem = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/DropItem"));
                if (_oriDropItem != null)
                {
                    ReplaceAssetManager.AddUnloadPrefab(m_curunloadTable, _oriDropItem);
                }
            }
            item = DropItem.GetByComponent(UnityEngine.Object.Instantiate(_oriDropItem));
            item.gameObject.SetActive(true);
            DropItemList_Total.Add(item);
            return item;
        }

        /// <summary>
        /// Queues the item again without deactivating it or checking for duplicates.
        /// </summary>
        public static void ReleaseDropItem(DropItem dropItem)
        {
            DropItemList.Add(dropItem);
        }

        /// <summary>
        /// Disposes the current loader, if there is one.
        /// </summary>
        public static void StopLoad()
        {
            loadAssetsAsync?.Dispose();
        }

        /// <summary>
        /// Handle of the delayed unload scheduled by ClearResAll; each preload stops it.
        /// </summary>
        private static Coroutine _c;//延迟针对加载过的资源卸载内存
        /// <summary>
        /// Every unload table since the last delayUnloadSome; all of them are unloaded there
        /// together.
        /// </summary>
        public static List<RecordUnloadAssetsTable> m_unloadTable = new List<RecordUnloadAssetsTable>();			// 载入时profiler额外扣除的内存统计表
        /// <summary>
        /// Table that the prefab loads register with; a preload normally replaces it with a new
        /// one.
        /// </summary>
        public static RecordUnloadAssetsTable m_curunloadTable = new RecordUnloadAssetsTable();	// 当前的载入时profiler额外扣除的内存统计表
        
        /// <summary>
        /// Ends a battle's resources: destroys the damage, drop, attack and minion instances;
        /// clears the pools named in the lightning, default particle, skill particle and default
        /// spine lists; empties the audio names; and calls ClearRes. It then schedules
        /// delayUnloadSome through UnityUtil.SetTimeOut with 30, which does its work only if no
        /// battle is running by then; a preload in between stops it through _c.
        /// </summary>
        public static void ClearResAll(bool unloadUnusedAssets)
        {
            DestroyDamageUIDic();
            DestroyDropItemList();
            foreach (var item in attackItemDic_Total)
            {
                if (item && item.gameObject)
                {
                    UnityEngine.Object.Destroy(item.gameObject);
                }
            }
            attackItemDic_Total.Clear();
            m_AttackItemQueue.Clear();
            for (int i = 0; i < shandianLine.Count; i++)
            {
                string item = shandianLine[i];
                PoolManager.instance.ClearOnePool(item);
            }
            for (int i = 0; i < resNameArrPartical.Count; i++)
            {
                PoolManager.instance.ClearOnePool(resNameArrPartical[i]);
            }
            // SkillParticalDic is walked here, before ClearRes empties it, so that its pools can
            // still be found by name.
            var itor = SkillParticalDic.GetEnumerator();
            while (itor.MoveNext())
            {
                var item = itor.Current;
                PoolManager.instance.ClearOnePool(item.Key);
            }
            for (int i = 0; i < resNameArrSpine.Count; i++)
            {
                PoolManager.instance.ClearOnePool(resNameArrSpine[i]);
            }
            foreach (var item in DamageUIDic)
            {
                foreach (var dmgUI in item.Value)
                {
                    if (dmgUI && dmgUI.gameObject)
                    {
                        dmgUI.transform.SetParent(PoolManager.instance.transform);
                    }
                }
            }
            foreach (var item in DropItemList)
            {
                if (item && item.gameObject)
                {
                    item.transform.SetParent(PoolManager.instance.transform);
                }
            }
            foreach (var item in MinionPoolObj)
            {
                if (item && item.gameObject)
                {
                    UnityEngine.Object.DestroyImmediate(item.gameObject);
                }
            }
            MinionPoolObj.Clear();
            SkillAudioDic.Clear();
            ClearRes(unloadUnusedAssets);
            _c = UnityUtil.SetTimeOut(30, ()=> {
                if (!HotSingleton<BattleManager>.Instance.IsInBattle)
                {
                    delayUnloadSome();
                }
            });
        }

        /// <summary>
        /// Resets and drops the last preload's batches and its unit, spine and particle names,
        /// clears DamageUIManager, sets the target frame rate to 60, and asks Unity to unload
        /// assets that are no longer referenced.
        /// </summary>
        public static void ClearRes(bool unloadUnusedAssets)
        {
            for (int i = 0; i < HotSingleton<BattlePreLoadRes>.Instance.Herotemps.Count; i++)
            {
                if (HotSingleton<BattlePreLoadRes>.Instance.Herotemps[i] != null)
                {
                    HotSingleton<BattlePreLoadRes>.Instance.Herotemps[i].Reset();
                }
            }
            HotSingleton<BattlePreLoadRes>.Instance.Herotemps.Clear();
            HotSingleton<BattlePreLoadRes>.Instance.BattleMonsterList.Clear();
            SkillSpineDic.Clear();
            SkillParticalDic.Clear();
            if (needLoadAssetsItemList != null)
            {
                for (int i = 0; i < needLoadAssetsItemList.Count; i++)
                {
                    if (needLoadAssetsItemList[i] != null)
                    {
                        needLoadAssetsItemList[i].Reset();
                    }
                }
                needLoadAssetsItemList.Clear();
            }
            HotSingleton<DamageUIManager>.Instance.Clear();

            Application.targetFrameRate = 60;

            Resources.UnloadUnusedAssets();
        }

        static Coroutine _lastRoutine = null; 
        #endregion


        /// <summary>
        /// 获取副本资源列表
        /// </summary>
        /// <param name="levelId"></param>
        /// <returns></returns>
        public NeedLoadAssetsItem[] GetNeedLoadAssetsItems(int levelId = 0)
        {
            // Picks the guide, guide follow-up or default effect, spine and audio lists; level 101
            // also gets the Bytes batch and sets the guide flag. A Texture batch with the two
            // common background icons always follows.
            var items = new List<NeedLoadAssetsItem>();
            if (levelId == _guide_first_levelId)
            {
                NeedLoadAssetsItem particalItem = NeedLoadAssetsItem.GetOne();
                particalItem.AssetType = AssetType.Effect;
                particalItem.FileNames = _guide_resNameArrPartical;
                items.Add(particalItem);
                NeedLoadAssetsItem spineItem = NeedLoadAssetsItem.GetOne();
                spineItem.AssetType = AssetType.Spine;
                spineItem.FileNames = _guide_resNameArrSpine;
                items.Add(spineItem);
                NeedLoadAssetsItem audioItem = NeedLoadAssetsItem.GetOne();
                audioItem.AssetType = AssetType.Audio;
                audioItem.FileNames = _guide_resNameAudio;
                items.Add(audioItem);
                NeedLoadAssetsItem txtItem = NeedLoadAssetsItem.GetOne();
                txtItem.AssetType = AssetType.Bytes;
                txtItem.FileNames = resNameArr;
                items.Add(txtItem);
                _isGuideFirstLoad = true;
            }
            else if (_isGuideFirstLoad)//带引导的后续处理
            {
                NeedLoadAssetsItem particalItem = NeedLoadAssetsItem.GetOne();
                particalItem.AssetType = AssetType.Effect;
                particalItem.FileNames = _guide2_resNameArrPartical;
                items.Add(particalItem);
                NeedLoadAssetsItem spineItem = NeedLoadAssetsItem.GetOne();
                spineItem.AssetType = AssetType.Spine;
                spineItem.FileNames = _guide2_resNameArrSpine;
                items.Add(spineItem);
                NeedLoadAssetsItem audioItem = NeedLoadAssetsItem.GetOne();
                audioItem.AssetType = AssetType.Audio;
                audioItem.FileNames = _guide2_resNameAudio;
                items.Add(audioItem);
            }
            else
            {
                NeedLoadAssetsItem particalItem = NeedLoadAssetsItem.GetOne();
                particalItem.AssetType = AssetType.Effect;
                particalItem.FileNames = resNameArrPartical;
                items.Add(particalItem);
                NeedLoadAssetsItem spineItem = NeedLoadAssetsItem.GetOne();
                spineItem.AssetType = AssetType.Spine;
                spineItem.FileNames = resNameArrSpine;
                items.Add(spineItem);
                NeedLoadAssetsItem audioItem = NeedLoadAssetsItem.GetOne();
                audioItem.AssetType = AssetType.Audio;
                audioItem.FileNames = resNameAudio;
                items.Add(audioItem);
            }


            NeedLoadAssetsItem bgItem= NeedLoadAssetsItem.GetOne();
            bgItem.AssetType = AssetType.Texture;
            List<string> mainNames = new List<string>() { IconType.attrBgIconName.ToString(),IconType.commonBg.ToString() };
            // For level ids above 11010000, the player's Mythic Titan active adds its background
            // picture when one is found.
            if(levelId > 11010000)
            {
                HotConfMythicTitanActive jhId = HotSingleton<WorldBossModel>.Instance.GetMyMythicTitanActiveByQuest();
                if (jhId != null)
                {
                    mainNames.Add(jhId.mainBackPicAdd);
                }
            }
            bgItem.FileNames = mainNames;
            items.Add(bgItem);

            return items.ToArray();
        }

        /// <summary>
        /// Queues extra Spine names for the next preLoadRes or preLoadReplayRes, which add them as
        /// one batch and then clear the list; calls made before a preload accumulate.
        /// </summary>
        public static void AttachedRes(List<string> needLoadAssetsItems)
        {
            AttachedNeedLoadAssetsItems.AddRange(needLoadAssetsItems);
        }

        private static List<string> AttachedNeedLoadAssetsItems = new List<string>();

        /// <summary>
        /// Batches of the preload being built; the list is created on the first preload.
        /// </summary>
        private static List<NeedLoadAssetsItem> needLoadAssetsItemList;
        /// <summary>
        /// Audio batches of the recent preloads, Reset by delayUnloadSome.
        /// </summary>
        private static List<NeedLoadAssetsItem> _forAudio = new List<NeedLoadAssetsItem>();


        /// <summary>
        /// Time budget for loadRes; CheckTimeOver decides when the coroutine yields a frame.
        /// </summary>
        static StopwatchItem stopwatch = new StopwatchItem(StopwatchUseType.COROUTINE_LEFT);
    }
}
