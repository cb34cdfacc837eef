/*
 * Nested classes hold error-code constants; Prices.Unavailable equals its own name.
 */
namespace Bririvo.Site.Api.Abstractions;

public class ApiConstants
{
    public class ErrorCodes
    {
        public class Prices
        {
            public const string Unavailable = nameof(Unavailable);
        }
    }
}
