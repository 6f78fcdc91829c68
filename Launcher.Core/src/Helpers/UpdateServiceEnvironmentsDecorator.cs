/*
 * Fills gaps in an update service environments response in place. A blank environment name gets a
 * numbered default, and a present license with a blank company name gets a fixed company name. A
 * null response is left untouched.
 */
using TelnoRix.UpdateServiceFrontendProtocol;

namespace Launcher.Core.Helpers
{
    internal class UpdateServiceEnvironmentsDecorator
    {
        internal UpdateServiceEnvironmentsDecorator(EnvironmentsResponse updateServiceEnvironments)
        {
            _updateServiceEnvironments = updateServiceEnvironments;
        }

        private readonly EnvironmentsResponse _updateServiceEnvironments;

        public void Decorate()
        {
            if (_updateServiceEnvironments != null)
            {
                // The counter is 1-based and advances for every environment, named or not, so a
                // blank third entry becomes "Administration 3".
                var index = 1;
                foreach (var environment in _updateServiceEnvironments.Environments)
                {
                    Decorate(environment, index);
                    index++;
                }
            }
        }

        private static void Decorate(TelnoRix.UpdateServiceFrontendProtocol.Environment environment, int index)
        {
            if (string.IsNullOrWhiteSpace(environment.Name))
            {
                environment.Name = $"Administration {index}";
            }

            if (environment.License != null && string.IsNullOrWhiteSpace(environment.License.CompanyName))
            {
                environment.License.CompanyName = "PelteTra";
            }
        }
    }
}
