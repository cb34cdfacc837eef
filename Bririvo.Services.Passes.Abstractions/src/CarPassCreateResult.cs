/*
 * Wraps a single settable pay token string, with no other data or logic.
 */
namespace Bririvo.Services.Passes.Abstractions;

public class CarPassCreateResult
{
	public string PayToken { get; set; }
}
