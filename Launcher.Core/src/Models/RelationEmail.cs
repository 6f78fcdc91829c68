/*
 * Email model whose purpose and address default to empty strings rather than null.
 */
using Launcher.Core.Contracts;
namespace Launcher.Core.Models
{
    public class RelationEmail : IRelationEmail
    {
        public long Id { get; set; }
        public string Purpose { get; set; } = "";
        public string EmailAddress { get; set; } = "";
    }
}
