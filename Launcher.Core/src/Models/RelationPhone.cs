/*
 * Phone model whose purpose and number default to empty strings rather than null.
 */
using Launcher.Core.Contracts;
namespace Launcher.Core.Models
{
    public class RelationPhone : IRelationPhone
    {
        public long Id { get; set; }
        public string Purpose { get; set; } = "";
        public string PhoneNumber { get; set; } = "";
    }
}
