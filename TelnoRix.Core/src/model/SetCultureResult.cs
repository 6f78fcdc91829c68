/*
 * Outcome of a culture change: a success flag, the resulting culture name and a description, with
 * the strings defaulting to empty.
 */
namespace TelnoRix.Core.model
{
    public class SetCultureResult
    {
        public bool Success { get; set; }
        public string UpdateServiceCultureInfoName { get; set; } = "";
        public string ResultDescription { get; set; } = "";
    }
}
