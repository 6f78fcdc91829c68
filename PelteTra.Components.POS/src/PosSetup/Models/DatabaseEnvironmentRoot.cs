/*
 * Wrapper around the environments read from a configuration file. The list starts empty and is
 * never null.
 */
namespace PelteTra.Components.POS.PosSetup.Models
{
    public class DatabaseEnvironmentRoot
    {
        public List<DatabaseEnvironment> DatabaseEnvironments { get; set; } = new List<DatabaseEnvironment>();
    }
}
