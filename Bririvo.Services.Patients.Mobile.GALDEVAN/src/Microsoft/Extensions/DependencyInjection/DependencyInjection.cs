/*
 * Registers PatientService as the single shared IPatientService and returns a ServiceBuilder for
 * further setup.
 */
using Microsoft.Extensions.DependencyInjection;
using Bririvo.Common.Services;
using Bririvo.Services.Patients.Mobile.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;

// удобно для вызова
namespace Microsoft.Extensions.DependencyInjection
{
    public static partial class DependencyInjection
    {
        public static IServiceBuilder AddPatientService_GALDEVAN(this IServiceCollection services)
        {
            // One instance for the app, so its caches and messenger registration persist.
            services.AddSingleton<IPatientService, PatientService>();

            return new ServiceBuilder(services);
        }
    }
}
