/*
 * Models a dealer whose support phone number is taken lazily from its relation on the first read,
 * if no number was set.
 */
using Launcher.Core.Contracts;


namespace Launcher.Core.Models
{
    public class Dealer : IDealer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public IRelation Relation { get; set; }

        private string supportPhoneNumber;

        public string SupportPhoneNumber
        {
            get
            {
                // The looked-up value is cached, so a Relation assigned after the first read is
                // ignored until the number is set to null again. Without a relation, an empty
                // string is cached.
                if (supportPhoneNumber == null)
                {
                    if (Relation != null)
                    {
                        supportPhoneNumber = Relation.SupportPhoneNumber;
                    }
                    else
                    {
                        supportPhoneNumber = string.Empty;
                    }
                }

                return supportPhoneNumber;
            }

            set => supportPhoneNumber = value;
        }
    }
}
