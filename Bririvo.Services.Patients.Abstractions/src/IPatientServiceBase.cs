/*
 * Contract for marking one patient data category as viewed, optionally refreshing the cache.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System.Threading.Tasks;

	public interface IPatientServiceBase
	{
		Task UpdateDataCategoryViewedAsync(PatientDataCategoryType categoryType, bool refreshCache);
	}
}
