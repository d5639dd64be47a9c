/*
 * Maps service interface names to constructors and gives callers a new instance on every request.
 * The static constructor fills the table once, before first use, and GetService looks entries up
 * by the requested type's simple name.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Symelix.NFP.App.Factories
{
    public static class ServiceFactory
    {
        private static Dictionary<string, Func<IServiceContract>> _services = null;

        static ServiceFactory()
        {
            _services = new Dictionary<string, Func<IServiceContract>>();
            _services.Add("IUserService", () => new UserService());
            _services.Add("IDonationService", () => new DonationService());
            _services.Add("IDomainService", () => new DomainService());
            _services.Add("IPhilanthropicOrganizationService", () => new PhilanthropicOrganizationService());
            _services.Add("IActivitiesService", () => new ActivitiesService());
            _services.Add("ISettingsService", () => new SettingsService());
        }

        public static T GetService<T>() where T : IServiceContract
        {
            var service_name = typeof(T).Name;
            // For example, GetService<IUserService>() builds a new UserService, while an
            // unregistered name yields a default pair whose null Value makes the result null.
            return (T)_services.FirstOrDefault(s => s.Key == service_name).Value?.Invoke();
        }
    }
}
