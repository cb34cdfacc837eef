/*
 * Declares the server-side visitor service contract, a theme helper built on it, and a data
 * provider that creates codes, looks them up by id and sends them by phone or email.
 */
using System.Net.Mail;

using Bririvo.Common;
using Bririvo.Services.Visitors.Abstractions;

namespace Bririvo.Services.Visitors.Server.Abstractions;

public interface IVisitorService : IVisitorServiceBase {
    public Visitor Visitor { get; }
    void UpdateVisitor();
    void SaveVisitor();
}

public static class VisitorServiceExtensions {
    public static T GetThemeValue<T>(this IVisitorService service, T light, T dark)
        => service.Visitor.Settings.Theme.GetValueOrDefault() != default ? dark : light;
}

public interface IVisitorServiceDataProvider {
    Task<VisitorCode> AddVisitorCodeAsync(DateTime expire);
    Task<VisitorCode?> GetVisitorCodeAsync(Guid codeId, bool increaseAttempt);

    Task SendPhoneCodeAsync(VisitorCode code, PhoneNumber phone, DateTime expire, string? gateway = null);

    Task SendEmailCodeAsync(VisitorCode code, MailAddress email, DateTime expire);
}
