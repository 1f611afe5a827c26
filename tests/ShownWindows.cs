using TMPro;
using UnityEngine;

// A shown window's root, and a button pressed or a text read on it by path.
static class ShownWindows {
    public static GameObject Root(int id) { return ((UIView)WindowManager.GetWindow(id)).ViewRoot; }

    public static void Click(int id, string path) { Root(id).transform.Find(path).GetComponent<GameButton>().Click(); }

    public static string Text(int id, string path) { return Root(id).transform.Find(path).GetComponent<TextMeshProUGUI>().text; }
}
