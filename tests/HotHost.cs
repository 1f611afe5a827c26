using System.Reflection;

// Calls hot.hotApp's private static start methods by name, as the host does.
static class HotHost {
    public static object Call(string name) {
        return typeof(hot.hotApp).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
    }
}
