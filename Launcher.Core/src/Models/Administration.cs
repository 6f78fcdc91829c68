/*
 * Models an administration entry whose name and description fall back to "<default name> <index>"
 * when empty and the index is positive. For example, default "Administration" with index 2 gives
 * "Administration 2".
 */
using Launcher.Core.Contracts;
using System;

namespace Launcher.Core.Models
{
    public class Administration : IAdministration
    {
        private readonly string _defaultName;
        private readonly int _index;
        public long CloudEnvironmentId { get; set; }

        public Guid? ConfigId { get; set; } = Guid.Empty;

        private string name = string.Empty;

        private string description = string.Empty;

        public Administration(string defaultName, int index)
        {
            _defaultName = defaultName;
            _index = index;
        }

        public string Name
        {
            get
            {
                // The fallback is written into the field, so later reads return it. Setting the
                // name back to empty lets it be rebuilt, and an index of 0 or less leaves it
                // empty.
                if (string.IsNullOrEmpty(name) && _index > 0)
                {
                    name = $"{_defaultName} {_index}";
                }
                return name;
            }

            set => name = value;
        }

        public string Description
        {
            get
            {
                if (string.IsNullOrEmpty(description) && _index > 0)
                {
                    description = $"{_defaultName} {_index}";
                }

                return description;
            }
            set => description = value;
        }

        public Version InstalledVersion { get; set; }

        public Version AvailableVersion { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Counts as empty when no config id is set, and this includes the Guid.Empty default.
        /// </summary>
        public bool IsEmpty => !ConfigId.HasValue || ConfigId == Guid.Empty;
    }
}
