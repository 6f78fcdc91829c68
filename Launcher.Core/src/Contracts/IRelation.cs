/*
 * Relation contract with id, name and notes, collections of addresses, phone numbers and email
 * addresses, and a read-only support phone number.
 */
using System.Collections.Generic;
namespace Launcher.Core.Contracts
{
    public interface IRelation
    {
        long Id { get; set; }
        string Name { get; set; }
        string Notes { get; set; }
        ICollection<IRelationAddress> Addresses { get; set; }
        ICollection<IRelationPhone> PhoneNumbers { get; set; }
        ICollection<IRelationEmail> EmailAddresses { get; set; }
        string SupportPhoneNumber { get; }
    }
}
