/*
 * Holds an id, name, notes and collections of addresses, phone numbers and email addresses, all
 * starting empty. SupportPhoneNumber is derived lazily from the phone numbers.
 */
using System.Collections;
using Launcher.Core.Contracts;

namespace Launcher.Core.Models;

    public class Relation : IRelation
    {
        public long Id { get; set; }
        public string Name { get; set; } = "";
        public string Notes { get; set; } = "";

        public ICollection<IRelationAddress> Addresses { get; set; } = new List<IRelationAddress>();
        public ICollection<IRelationPhone> PhoneNumbers { get; set; } = new List<IRelationPhone>();
        public ICollection<IRelationEmail> EmailAddresses { get; set; } = new List<IRelationEmail>();

        private string? supportPhoneNumber;

        public const string PHONE_PURPOSE_SUPPORT = "SUPPORT";

        public string SupportPhoneNumber 
        {
            get
            {
                // On first read, the phone list is scanned in order, and the first number whose
                // upper-cased Purpose contains "SUPPORT" wins; for example, "Support line"
                // matches. The result, or "" when nothing matches, is cached. Phones added later
                // are not seen unless null is assigned through the setter.
                if(supportPhoneNumber==null)
                    {
                    foreach (var ph in this.PhoneNumbers)
                    {
                        if (ph.Purpose.ToUpper().Contains(PHONE_PURPOSE_SUPPORT))
                        {
                            supportPhoneNumber = ph.PhoneNumber.ToString();
                            break;
                        }
                    }
                    if(supportPhoneNumber == null) { supportPhoneNumber = ""; }
                }
                return supportPhoneNumber;
            }
            set
            {
                supportPhoneNumber = value;
            }
        }

    }
