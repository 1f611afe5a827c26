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
    public void AddUnloadSprite(string iconType) { if (!Sprites.Contains(iconType)) Sprites.Add(iconType); }
    public void AddUnloadObject(UnityEngine.Object obj) { if (obj != null) Objects.Add(obj); }
    public void UnloadAll() { Sprites.Clear(); Objects.Clear(); }
}

public static partial class ReplaceAssetManager {
    public static Sprite LoadSprite(string iconType, string name) { return Resources.Load<Sprite>(name); }
    public static void LoadSpriteDictionary(string iconType) { }
    public static GameObject LoadPrefab(string path) { return Resources.Load<GameObject>(path); }
    public static GameObject LoadGameUiPrefab(string path) { return Resources.Load<GameObject>(path); }
    public static void AsyncLoadPrefab(string path, Action<GameObject> callback) { callback?.Invoke(LoadPrefab(path)); }
    public static void AsyncLoadAssetItem(string name, Action<LoadAssetItem> callback) {
        var go = LoadPrefab(name);
        callback?.Invoke(new LoadAssetItem { FileName = name, Obj = go, Item = new ItemBase { Obj = go, Name = name } });
    }
    public static void AddUnloadSprite(RecordUnloadAssetsTable table, string iconType) { table?.AddUnloadSprite(iconType); }
    public static void AddUnloadPrefab(RecordUnloadAssetsTable table, UnityEngine.Object obj) { table?.AddUnloadObject(obj); }
    public static void AddUnloadAssetItem(RecordUnloadAssetsTable table, UnityEngine.Object obj) { table?.AddUnloadObject(obj); }
    public static void AddUnloadPoolGameObject(RecordUnloadAssetsTable table, GameObject obj) { table?.AddUnloadObject(obj); }
    public static void UnloadAll(RecordUnloadAssetsTable table) { table?.UnloadAll(); }
}

// Loads named assets as blank placeholders and answers at once.
public partial class AssetItemManagerBase {
    public GameObject GetAssetItem(string name) { return Resources.Load<GameObject>(name); }
    public void LoadOneAssetItemAsync(string name, Action<LoadAssetItem> callback) {
        var go = GetAssetItem(name);
        callback?.Invoke(new LoadAssetItem { FileName = name, Obj = go, Item = new ItemBase { Obj = go, Name = name } });
    }
}
public partial class AssetItemManager_Spine : AssetItemManagerBase { public static readonly AssetItemManager_Spine Instance = new AssetItemManager_Spine(); }
public partial class AssetItemManager_ArtifactSpine : AssetItemManagerBase { public static readonly AssetItemManager_ArtifactSpine Instance = new AssetItemManager_ArtifactSpine(); }
public partial class AssetItemManager_ParticleForUI : AssetItemManagerBase { public static readonly AssetItemManager_ParticleForUI Instance = new AssetItemManager_ParticleForUI(); }
public partial class AssetItemManager_GameUI : AssetItemManagerBase { public static readonly AssetItemManager_GameUI Instance = new AssetItemManager_GameUI(); }
public partial class AssetItemManager_FirstLoad : AssetItemManagerBase {
    public static readonly AssetItemManager_FirstLoad Instance = new AssetItemManager_FirstLoad();
    public Material GrayMaterial = new Material((Shader)null);
}

// Icon atlases by name; a sprite asked for is made blank and kept in its atlas.
public partial class AssetItemManager_IconObjectDictionary : AssetItemManagerBase {
    public static readonly AssetItemManager_IconObjectDictionary Instance = new AssetItemManager_IconObjectDictionary();
    readonly Dictionary<string, Dictionary<string, Sprite>> atlases = new Dictionary<string, Dictionary<string, Sprite>>();
    public Dictionary<string, Sprite> GetIconSpriteDictionary(string iconType) {
        if (!atlases.TryGetValue(iconType, out var d)) atlases[iconType] = d = new Dictionary<string, Sprite>();
        return d;
    }
    public bool IsSpriteInDictionary(string iconType, string name) { return name != null && GetIconSpriteDictionary(iconType).ContainsKey(name); }
    public Sprite GetIconSprite(string iconType, string name, Action<Sprite> callback = null) {
        if (name == null) return null;
        var d = GetIconSpriteDictionary(iconType);
        if (!d.TryGetValue(name, out var s)) d[name] = s = Resources.Load<Sprite>(name);
        callback?.Invoke(s);
        return s;
    }
    public void GetIconSpriteAsync(string iconType, string name, Action<Sprite> callback) { callback?.Invoke(GetIconSprite(iconType, name)); }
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
    public static GameObject GetPoolObject(string name, Vector3 position, bool active = true, bool autoRecycle = false,
        float scale = 1, bool isUI = false, int sortOrder = 0) { return Get(name, position); }
    public static GameObject GetPoolSpineObject(string name, Vector3 position, bool active = true, int sortOrder = 0, float scale = 1) {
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
