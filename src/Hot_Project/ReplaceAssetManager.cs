/*
 * Gives callers one static entry point for loading prefabs, sprites, icon asset items and game UI
 * prefabs, each call forwarding directly to AssetResourceManager or an asset item manager
 * singleton. The second half registers loaded assets, sprite atlases and pooled objects with a
 * RecordUnloadAssetsTable so they can later be released together through UnloadAll. Every table
 * helper accepts a null table and then does nothing, so callers that don't track unloading can
 * pass null throughout.
 */
using UnityEngine;
using System;

namespace Hot_Project
{
	public static class ReplaceAssetManager
	{
        public static GameObject LoadPrefab(string path)
        {
            return AssetResourceManager.SyncLoadPrefab(path);
        }

        public static void AsyncLoadPrefab(string path, Action<GameObject> callBack)
        {
            AssetResourceManager.AsyncLoadPrefab(path, callBack);
        }

        public static Sprite LoadSprite(string iconType, string path)
        {
            // Passes a null table, so the sprite is not recorded for later unloading; use the
            // three-argument overload to record it.
            return AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(iconType, path, null);
        }
        public static Sprite LoadSprite(IconType iconType, string path)
        {
            return AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(iconType, path, null);
        }
        public static Sprite LoadSprite(IconType iconType, string path, RecordUnloadAssetsTable unloadAssetsTable)
        {
            return AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(iconType, path, unloadAssetsTable);
        }
        /// <summary>
        /// The cast makes the call bind to the LoadOneAssetItemAsync on
        /// AssetItemManagerBase&lt;ObjectDictionary&gt;, and default(AssetLoadedEvents) supplies
        /// empty load events.
        /// </summary>
        public static void AsyncLoadAssetItem(string path, Action<LoadAssetItem> callBack)
        {
            ((AssetItemManagerBase<ObjectDictionary>)AssetItemManager_IconObjectDictionary.Instance).LoadOneAssetItemAsync(path, callBack, default(AssetLoadedEvents));
        }
        public static void LoadSpriteDictionary(IconType iconType)
        {
            // The returned dictionary is discarded, so this is called only for the loading it
            // triggers.
            AssetItemManager_IconObjectDictionary.Instance.GetIconSpriteDictionary(iconType);
        }

        public static GameObject LoadGameUiPrefab(string path)
        {
            // The cast binds GetAssetItem to the AssetItemManagerBase<GameObject> version and
            // returns its result unchanged.
            return ((AssetItemManagerBase<GameObject>)AssetItemManager_GameUI.Instance).GetAssetItem(path);
        }
        public static void AddUnloadSprite(RecordUnloadAssetsTable needUnload, IconType iconType)
        {
            // A null table means the caller isn't tracking unloads, so registration is skipped
            // rather than throwing.
            if (needUnload == null)
                return;
            needUnload.AddUnloadSprite(iconType);
        }
        public static void AddUnloadAssetItem(RecordUnloadAssetsTable needUnload, UnityEngine.Object o)
        {
            if (needUnload == null)
                return;
            needUnload.AddUnloadAssetItem(o);
        }
        public static void AddUnloadPrefab(RecordUnloadAssetsTable needUnload, UnityEngine.Object o)
        {
            if (needUnload == null)
                return;
            needUnload.AddUnloadPrefab(o);
        }
        public static void AddUnloadSprite(RecordUnloadAssetsTable needUnload, string atlas)
        {
            if (needUnload == null)
                return;

            needUnload.AddUnloadSprite(atlas);

        }

        public static void AddUnloadPoolGameObject(RecordUnloadAssetsTable needUnload, GameObject o)
        {
            if (needUnload == null)
                return;
            needUnload.AddUnloadPoolGameObject(o);
        }

        public static void UnloadAll(RecordUnloadAssetsTable needUnload)
        {
            // Releasing through a null table is a no-op, which matches how the Add helpers treat
            // null.
            if(needUnload == null)
                 return;
            needUnload.UnloadAll();
        }
    }
}
