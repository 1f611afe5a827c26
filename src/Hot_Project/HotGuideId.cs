/*
 * Holds guide identifiers as integer constants. Each constant's name repeats its own value, so the
 * name and the number must be kept in step.
 */
namespace Hot_Project
{
    /// <summary>
    /// 引导ID
    /// </summary>
    public class HotGuideId
    {
        public const int Guide_1250001 = 1250001;
        public const int Guide_1260001 = 1260001;
        public const int Guide_1270001 = 1270001;
        public const int Guide_1270002 = 1270002;
        public const int Guide_1270003 = 1270003;
        public const int Guide_1270004 = 1270004;
        public const int Guide_1270005 = 1270005;
        public const int Guide_1290001 = 1290001;
    }
}
