/*
 * Returns true when any comma-separated tag, trimmed and with empty entries dropped, exactly
 * equals a listed tag; e.g. "cat, dog" with ["dog"] gives true.
 */
namespace PelteTra.Components.POS.ExtensionMethods
{
    public static class PixabayTagStringExtensions
    {
        public static bool IncludedTag(this string tagsstring, string[] taglist)
        {
            string[] splittedTags = tagsstring.Split(',', 
                StringSplitOptions.RemoveEmptyEntries
                | StringSplitOptions.TrimEntries
            );

            return taglist.Intersect(splittedTags).Any();
        }
    }
}
