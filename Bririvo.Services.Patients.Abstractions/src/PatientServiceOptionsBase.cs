/*
 * Base settings for a patient service: cache lifetimes for each kind of data, and a callback that
 * builds a download link for an epicrise file.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;


	public abstract class PatientServiceOptionsBase
	{
		/// <summary>
		/// A public field rather than a property, so it stays null unless the host assigns it.
		/// </summary>
		public GetEpicriseDownloadUriDelegate GetEpicriseDownloadUri;

		public TimeSpan AcquiringCacheDuration { get; set; }
		public TimeSpan ContractCacheDuration { get; set; }
		public TimeSpan DataCacheDuration { get; set; }
		public TimeSpan PaymentsCacheDuration { get; set; }

		public delegate Uri GetEpicriseDownloadUriDelegate(PatientEpicrise epicrise, string fileName);
	}
}
