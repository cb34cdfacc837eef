/*
 * Lab result parameter with a unit, textual norm bounds and a signed pathology index. Deviation
 * flags and a cached display string for the norm range are derived from these values.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;
	using Bririvo.Common.Extensions;
	using Newtonsoft.Json;

	public class PatientLabStudyParameter : PatientStudyParameter
	{
		private string _normString;
		private bool _normStringCreated = false;

		public string GroupName { get; set; }
		public string Unit { get; set; }
		public string NormMin { get; set; }
		public string NormMax { get; set; }
		public decimal PathologyIndex { get; set; }

		[JsonIgnore]
		public bool PathologyIndexIsHigh => PathologyIndex > 1;
		[JsonIgnore]
		public bool PathologyIndexIsLow => PathologyIndex < -1;
		[JsonIgnore]
		public bool IsDeviation => PathologyIndexIsHigh || PathologyIndexIsLow;
		[JsonIgnore]
		public string NormString
		{
			get
			{
				if (!_normStringCreated)
				{
					// Dots become commas before parsing, so whether a bound counts as numeric
					// depends on the current culture's decimal separator; a null bound is parsed
					// as the word "null" and so is never numeric.
					bool normMinIsValueNumber = decimal.TryParse(NormMin != null ? NormMin.Replace(".", ",") : "null", out _);
					bool normMaxIsValueNumber = decimal.TryParse(NormMax != null ? NormMax.Replace(".", ",") : "null", out _);

					// When both bounds are present, they are joined with a hyphen whether or not
					// they are numeric.
					if (NormMin != null && NormMax != null)
					{
						_normString = NormMin.Capitalize(false) + "-" + NormMax.Capitalize(false);
					}
					else if (NormMin != null && normMinIsValueNumber && NormMax == null)
					{
						_normString = "От " + NormMin;
					}
					else if (NormMin != null && normMinIsValueNumber)
					{
						_normString = "От " + NormMin;
					}
					else if (NormMax != null && normMaxIsValueNumber)
					{
						_normString = "До " + NormMax;
					}
					else if (NormMin != null || NormMax != null)
					{
						_normString = (NormMin ?? NormMax).Capitalize(false).Replace("|", Environment.NewLine);
					}
					// Set even when both bounds are null, so the null result is cached too.
					_normStringCreated = true;
				}

				return _normString;
			}
		}
	}
}
