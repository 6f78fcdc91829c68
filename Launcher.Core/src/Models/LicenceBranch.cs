/*
 * Describes one branch of a license: its numbers and name, workplace and mobile-workplace limits,
 * validity dates, issue counters and status flags. Nullable dates and flags allow an unset value.
 * Workplaces has no initial value, so it stays null until assigned.
 */
namespace Launcher.Core.Models;

public class LicenceBranch
{
    public string LicenseNumber { get; set; }

    public int Number { get; set; }

    public string Name { get; set; }

    public int WorkplaceCount { get; set; }

    public DateTime StartingDate { get; set; }

    public DateTime ExpirationDate { get; set; }

    public int IssueCount { get; set; }

    public int IssueMaximum { get; set; }

    public DateTime? TerminationDate { get; set; }

    public bool? RenewAutomatically { get; set; }

    public bool Blocked { get; set; }

    public bool Weekendsupport { get; set; }

    public bool? RentedLicense { get; set; }

    public int MaximumMobileWorkplaces { get; set; }

    public bool NonPayedLicense { get; set; }

    public ICollection<LicenceWorkplace> Workplaces { get; set; }
}
