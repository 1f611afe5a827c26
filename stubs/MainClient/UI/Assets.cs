// Stand-in for the main client's asset loading: atlases, prefabs, pools and unload records.
// Art is missing here, so every sprite or prefab loads as a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

// A loaded asset as the asset managers hand it over.
public partial class LoadAssetItem {
    public string FileName;
    public UnityEngine.Object Obj;
    public ItemBase Item;
}
public partial class ItemBase { public UnityEngine.Object Obj; public string Name; }

// What a window loaded, so that closing it can release it again.
public partial class RecordUnloadAssetsTable {
    public readonly List<string> Sprites = new List<string>();
    public readonly List<UnityEngine.Object> Objects = new List<UnityEngine.Object>();
    public void AddUnloadSprite(string atlas) { if (!Sprites.Contains(atlas)) Sprites.Add(atlas); }
    public void AddUnloadSprite(IconType iconType) { AddUnloadSprite(iconType.ToString()); }
    public void AddUnloadAssetItem(UnityEngine.Object obj) { if (obj != null) Objects.Add(obj); }
    public void AddUnloadPrefab(UnityEngine.Object obj) { AddUnloadAssetItem(obj); }
    public void AddUnloadPoolGameObject(GameObject obj) { AddUnloadAssetItem(obj); }
    public void UnloadAll() { Sprites.Clear(); Objects.Clear(); }
}

// Calls made once a load ends; the stand-in loads at once and makes none.
public enum AssetLoadedEvents { None, Nothing, OnlyInvokeNotification }
// A loaded atlas of sprites.
public partial class ObjectDictionary { public readonly Dictionary<string, Sprite> Sprites = new Dictionary<string, Sprite>(); }

// Loads named assets as blank placeholders and answers at once.
public partial class AssetItemManagerBase<T> {
    public GameObject GetAssetItem(string name) { return Resources.Load<GameObject>(name); }
    public void LoadOneAssetItemAsync(string name, Action<LoadAssetItem> callback, AssetLoadedEvents events = default) {
        var go = GetAssetItem(name);
        callback?.Invoke(new LoadAssetItem { FileName = name, Obj = go, Item = new ItemBase { Obj = go, Name = name } });
    }
}
public partial class AssetItemManager_Spine : AssetItemManagerBase<GameObject> { public static readonly AssetItemManager_Spine Instance = new AssetItemManager_Spine(); }
public partial class AssetItemManager_ArtifactSpine : AssetItemManagerBase<GameObject> { public static readonly AssetItemManager_ArtifactSpine Instance = new AssetItemManager_ArtifactSpine(); }
public partial class AssetItemManager_ParticleForUI : AssetItemManagerBase<GameObject> { public static readonly AssetItemManager_ParticleForUI Instance = new AssetItemManager_ParticleForUI(); }
public partial class AssetItemManager_GameUI : AssetItemManagerBase<GameObject> { public static readonly AssetItemManager_GameUI Instance = new AssetItemManager_GameUI(); }
public partial class AssetItemManager_FirstLoad : AssetItemManagerBase<GameObject> {
    public static readonly AssetItemManager_FirstLoad Instance = new AssetItemManager_FirstLoad();
    public Material GrayMaterial = new Material((Shader)null);
}

// Icon atlases by name; a sprite asked for is made blank and kept in its atlas.
public partial class AssetItemManager_IconObjectDictionary : AssetItemManagerBase<ObjectDictionary> {
    public static readonly AssetItemManager_IconObjectDictionary Instance = new AssetItemManager_IconObjectDictionary();
    readonly Dictionary<string, ObjectDictionary> atlases = new Dictionary<string, ObjectDictionary>();
    public ObjectDictionary GetIconSpriteDictionary(string iconType) {
        if (!atlases.TryGetValue(iconType, out var d)) atlases[iconType] = d = new ObjectDictionary();
        return d;
    }
    public ObjectDictionary GetIconSpriteDictionary(IconType iconType) { return GetIconSpriteDictionary(iconType.ToString()); }
    public bool IsSpriteInDictionary(IconType iconType, string name) { return name != null && GetIconSpriteDictionary(iconType).Sprites.ContainsKey(name); }
    public Sprite GetIconSprite(string iconType, string name, RecordUnloadAssetsTable unload = null) {
        if (name == null) return null;
        var d = GetIconSpriteDictionary(iconType).Sprites;
        if (!d.TryGetValue(name, out var s)) d[name] = s = Resources.Load<Sprite>(name);
        unload?.AddUnloadSprite(iconType);
        return s;
    }
    public Sprite GetIconSprite(IconType iconType, string name, RecordUnloadAssetsTable unload = null) { return GetIconSprite(iconType.ToString(), name, unload); }
    public void GetIconSpriteAsync(IconType iconType, string name, Action<Sprite> callback) { callback?.Invoke(GetIconSprite(iconType, name)); }
    public void GetIconSpriteAsync(UnityEngine.UI.Image image, string atlas, string name) { if (image != null) image.sprite = GetIconSprite(atlas, name); }
    public void GetIconSpriteAsync(UnityEngine.UI.Image image, IconType iconType, string name) { GetIconSpriteAsync(image, iconType.ToString(), name); }
    public Sprite GetIconSprite(AssetType type, string name) { return GetIconSprite(type.ToString(), name); }
}

// Pooled effect and spine objects: a pool hands out blank objects and takes them back.
public static partial class PoolInstantiater {
    static readonly Dictionary<string, Stack<GameObject>> pools = new Dictionary<string, Stack<GameObject>>();
    static GameObject Get(string name, Vector3 position) {
        GameObject go = pools.TryGetValue(name, out var pool) && pool.Count > 0 ? pool.Pop() : Resources.Load<GameObject>(name);
        go.name = name;
        go.transform.position = position;
        go.SetActive(true);
        return go;
    }
    public static GameObject GetPoolObject(string name, Vector3 position = default, bool active = true, bool autoRecycle = false,
        float scale = 1, bool isUI = false, int sortOrder = 0) { return Get(name, position); }
    public static GameObject GetPoolSpineObject(string name, Vector3 position = default, bool active = true, int sortOrder = 0, float scale = 1) {
        return Get(name, position);
    }
    public static void UnSpawn(GameObject go) {
        if (go == null) return;
        go.SetActive(false);
        if (!pools.TryGetValue(go.name, out var pool)) pools[go.name] = pool = new Stack<GameObject>();
        if (!pool.Contains(go)) pool.Push(go);
    }
    public static void AddPoolSpineObj(GameObject go) { UnSpawn(go); }
    public static void AddPoolEff(GameObject go) { UnSpawn(go); }
}

// Paths of UI prefabs and battle effects.
public static partial class ResourcePath {
    public static string GetUIPrefabPath(string name) { return "UI/" + name; }
    public static string GetEffectForBattlePath(string name) { return "Effect/Battle/" + name; }
}

public static partial class AssetResourceManager {
    public static GameObject SyncLoadPrefab(string path) { return Resources.Load<GameObject>(path); }
    public static void AsyncLoadPrefab(string path, Action<GameObject> callback) { callback?.Invoke(SyncLoadPrefab(path)); }
}
