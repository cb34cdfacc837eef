/*
 * Gathers one read-only property per data area, so callers reach every sub-service through a
 * single object. It also offers two helpers that produce image URIs.
 */
namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface IDataService
{
	IAcquiring Acquiring { get; }

	IAppointments Appointments { get; }

	IArticles Articles { get; }

	IAuth Auth { get; }

	ICenters Centers { get; }

	ICheckUps CheckUps { get; }

	IContents Contents { get; }

	IDepartments Departments { get; }

	IDiagnostics Diagnostics { get; }

	IDiseases Diseases { get; }

	IEmployees Employees { get; }

	IEquipments Equipments { get; }

	IImages Images { get; }

	IOperations Operations { get; }

	IOpinions Opinions { get; }

	IPasses Passes { get; }

	IPatients Patients { get; }

	IPrices Prices { get; }

	IPush Push { get; }

	ISettings Settings { get; }

	ITelegram Telegram { get; }

	ITherapies Therapies { get; }

	IUsers Users { get; }

	IVideos Videos { get; }

	IVisitors Visitors { get; }

	/// <summary>
	/// Maps a given image Uri to another Uri.
	/// </summary>
	Uri GetImageUrl(Uri url);

	/// <summary>
	/// Chooses a fallback image Uri from the theme flag alone, without taking an input image.
	/// </summary>
	Uri GetFallbackImageUrl(bool isDarkTheme);
}
