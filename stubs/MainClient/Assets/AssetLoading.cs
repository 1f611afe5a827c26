// Stand-in for the main client's asset download and preload services. The art is not here: every
// asset counts as present, so a preload succeeds at once and nothing needs downloading.
using System;
using System.Collections.Generic;

public enum ProgressItemStatus { None, Running, Successed, Failed, Completed }

public class ProgressItemBase
{
    public ProgressItemStatus Status;
    public float Progress;
    public Action<ProgressItemBase> OnStatusChange;
    public Action<ProgressItemBase> OnProgressChange;
}

/// <summary>A list of files of one kind to load before a battle; kept in a pool.</summary>
public class NeedLoadAssetsItem
{
    public AssetType AssetType;
    public List<string> FileNames = new List<string>();

    public static NeedLoadAssetsItem GetOne() { return new NeedLoadAssetsItem(); }

    /// <summary>Empties the item for its next use.</summary>
    public void Reset() { FileNames.Clear(); }
}

public class ProgressItem_LoadAssetsAsync : ProgressItemBase
{
    public List<string> failedFileNames = new List<string>();
    private readonly NeedLoadAssetsItem[] items;
    private readonly Action<int, int> onDownloadProgress;

    public ProgressItem_LoadAssetsAsync(NeedLoadAssetsItem[] items, Action<int, int> onDownloadProgress)
    {
        this.items = items;
        this.onDownloadProgress = onDownloadProgress;
    }

    /// <summary>Loads every file at once: progress goes to 1 and the status to Successed.</summary>
    public void Start()
    {
        int count = 0;
        foreach (NeedLoadAssetsItem item in items)
            if (item != null && item.FileNames != null) count += item.FileNames.Count;
        onDownloadProgress?.Invoke(count, count);
        Progress = 1f;
        OnProgressChange?.Invoke(this);
        Status = ProgressItemStatus.Successed;
        OnStatusChange?.Invoke(this);
    }

    /// <summary>Stops the load; a load here is already over when Start returns.</summary>
    public void Dispose() { }
}

public class RemoteResourcesManager
{
    public class DownLoadRequest
    {
        public Dictionary<string, DownLoadRequest> m_fileToDownLoad = new Dictionary<string, DownLoadRequest>();
        public bool isDone = true;
    }

    public bool NeedDownLoad(string resName) { return false; }

    public DownLoadRequest DownLoadFile(string pathName, string extension, Type type) { return new DownLoadRequest(); }
}

public class GameUpdateManager
{
    public enum HttpMethodEnum { GET, POST }

    public class VersionSetting
    {
        public string excelDataVersion;
        public string assetVersion;
    }

    /// <summary>The version file the host compares against: versions of the data and assets.</summary>
    public class VMSData
    {
        public VersionSetting versionSetting;

        public bool CheckValid() { return versionSetting != null; }
    }

    public static VMSData VmsData;
}

/// <summary>Runs work queued for the background thread; here it runs at once on the caller.</summary>
public class BackgroundTasks
{
    public void Add(Action action) { action?.Invoke(); }
}
