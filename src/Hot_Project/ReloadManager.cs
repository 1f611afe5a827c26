/*
 * ClearData has an empty body, so calling it changes no state.
 */
namespace Hot_Project
{
    public static class ReloadManager
    {
        public static void ClearData()
        {
        }
    }
}
