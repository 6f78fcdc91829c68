namespace Launcher.Core.Models
{
    public enum MasterOrSlaveConfigurationType
    {
        Unknown,

        /// <summary>
        /// First in sales group is master, its lanmemex-Q configuration is always available for the other (slave) workplaces
        /// </summary>
        Master,
        
        /// <summary>
        /// Workplace within a sales group that is configured as slave, its lanmemex-Q configuration is equal to the master lanmemex-Q configuration,
        /// The CustomerWorkplace is the master and contains the lanmemex-Q configuration.
        /// </summary>
        Slave
    }
}
