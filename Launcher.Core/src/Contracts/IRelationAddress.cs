/*
 * Postal address contract for a relation: an id, an array of purposes, and the name, street, house
 * number, postal code, city and country.
 */
namespace Launcher.Core.Contracts
{
    public interface IRelationAddress
    {
        long Id { get; set; }
        string[] Purposes { get; set; }
        string Name { get; set; }
        string Address { get; set; }
        string HouseNumber { get; set; }
        string PostalCode { get; set; }
        string City { get; set; }
        string Country { get; set; }
    }
}
