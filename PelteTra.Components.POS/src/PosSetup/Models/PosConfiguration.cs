/*
 * Pairs the available database environments with the selected administration. Both start as empty
 * objects rather than null.
 */
namespace PelteTra.Components.POS.PosSetup.Models
{
    public class PosConfiguration
    {
        public DatabaseEnvironmentRoot AvailableDatabaseEnvironments { get; set; } = new DatabaseEnvironmentRoot();

        public Administration SelectedAdministration { get; set; } = new Administration { };
    }
}
