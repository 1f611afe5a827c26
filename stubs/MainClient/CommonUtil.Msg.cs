// Stand-in for the main client's common helpers: the filter that takes rich-text size tags out of
// names typed by players.
using System.Text.RegularExpressions;

public static partial class CommonUtil
{
    /// <summary>Drops size tags, keeping the text they wrap; filterBr also turns each br tag
    /// into a space.</summary>
    public static string FilterFontSizeTag(this string content, bool filterBr = false)
    {
        if (string.IsNullOrEmpty(content))
        {
            return content;
        }
        if (filterBr)
        {
            content = content.Replace("<br>", " ");
        }
        return Regex.Replace(content, @"</?size(=[^>]*)?>", "").Trim();
    }
}
