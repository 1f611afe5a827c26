// Stand-in for the main client's view base: a view that names its own layout in its constructor.
using UnityEngine;

public partial class UIView
{
    /// <summary>Takes the layout at path as this view's root (a blank placeholder here).</summary>
    public void Load(string path)
    {
        LayoutPath = path;
        ViewRoot = new GameObject(path) { placeholder = true };
    }
}
