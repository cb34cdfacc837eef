using Bririvo.Services.Visitors.Abstractions;

namespace Bririvo.Services.Visitors.Mobile.Abstractions;

/// <summary>
/// The visitor profile of this app, loaded once and saved when changed.
/// </summary>
public interface IVisitorService : IVisitorServiceBase
{
    Task<Visitor?> GetVisitorAsync();
    Task UpdateVisitorAsync();
    Task SaveVisitorAsync();
}
