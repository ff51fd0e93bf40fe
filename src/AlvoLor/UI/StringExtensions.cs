/*
 * Turns each literal backslash-n pair into a real newline character.
 */
namespace AlvoLor.UI
{
    public static class StringExtensions
    {
        public static string ToRichText(this string text)
        {
            return text.Replace("\\n", "\n");
        }
    }
}
