/*
 * Models a branch with its address fields and a set of workplaces, and derives how many standard
 * workplaces are still free.
 */
using System.Collections.Generic;
using Launcher.Core.Contracts;
using System.Collections.ObjectModel;
using System.Linq;
using System;

namespace Launcher.Core.Models
{
    public class CustomerBranch : ICustomerBranch
    {
        public int BranchNumber { get; set; } = 1;

        public string BranchName { get; set; } = "";
        public string BranchAddress { get; set; } = "";
        public string BranchZipCode { get; set; } = "";
        public string BranchCity { get; set; } = "";

        public int BranchWorkplacesCount => Workplaces.Count;
        public int BranchWorkplacesAvailableCount
        {
            get
            {
                // A workplace is free when it is not activated and not mobile. With 3 inactive
                // workplaces, 1 of which has a type containing the mobile marker, this returns 2.
                // The setter ignores assignments.
                var workplacesNotActivated = Workplaces.Where(w => w.IsActivated == false).Count();
                var mobileWorkplacesNotActivated = Workplaces.Where(w => w.IsActivated == false && w.WorkplaceType.Contains(WorkplaceTypeConverter.WorkplaceTypeMobile, StringComparison.OrdinalIgnoreCase)).Count();

                return workplacesNotActivated - mobileWorkplacesNotActivated;
            }
            set
            {
            }
        }

        public ICollection<ICustomerWorkplace> Workplaces { get; set; } = new HashSet<ICustomerWorkplace>();

        public ObservableCollection<ICustomerWorkplace> GetWorkplaces()
        {
            // Returns a copy, so adding to the observable collection does not change Workplaces.
            return new ObservableCollection<ICustomerWorkplace>(Workplaces);
        }
    }
}
