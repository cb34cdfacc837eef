/*
 * Record of a numeric visitor code with its identifier, attempt count and expiry time.
 */
namespace Bririvo.Services.Visitors.Server.Abstractions;

public class VisitorCode {
    public Guid Id { get; set; }
    public int Code { get; set; }
    public int Attempts { get; set; }
    public DateTime Expire { get; set; }
}
