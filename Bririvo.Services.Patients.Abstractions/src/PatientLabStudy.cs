/*
 * Laboratory study typed to lab parameters, with a cached flag telling whether any parameter has a
 * norm bound.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System.Linq;

	public class PatientLabStudy : PatientStudyBase<PatientLabStudyParameter>
	{
		private bool? _hasNorms;
		public bool HasNorms
		{
			get
			{
				// Cached on first read, so later changes to Parameters are not seen.
				if (!_hasNorms.HasValue)
				{
					_hasNorms = Parameters.Where(o => o.NormMin != null || o.NormMax != null).Any();
				}
				return _hasNorms.Value;
			}
		}
	}
}
