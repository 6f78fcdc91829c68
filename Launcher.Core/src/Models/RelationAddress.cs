/*
 * Plain address model implementing IRelationAddress; each text property starts as an empty string
 * and Purposes as an empty array, so a new instance holds no nulls.
 */
using System;
using Launcher.Core.Contracts;
namespace Launcher.Core.Models
{
    public class RelationAddress : IRelationAddress
    {
        public long Id { get; set; }
        public string[] Purposes { get; set; } = Array.Empty<string>();
        public string Name { get; set; } = "";
        public string Address { get; set; } = "";
        public string HouseNumber { get; set; } = "";
        public string PostalCode { get; set; } = "";
        public string City { get; set; } = "";
        public string Country { get; set; } = "";
    }
}
