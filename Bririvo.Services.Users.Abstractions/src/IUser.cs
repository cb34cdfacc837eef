using System.Net.Mail;
using Bririvo.Common;
namespace Bririvo.Services.Users.Abstractions;

/// <summary>
/// Read-only view of an account; Confirmed members pair contact values with their confirmation
/// flags.
/// </summary>
public interface IUser {

  string Id { get; }

  string? Name { get; }

  MailAddress? Email { get; }

  PhoneNumber? Phone { get; }

  bool IsEmailConfirmed { get; }

  bool IsPhoneConfirmed { get; }

  MailAddress? ConfirmedEmail { get; }

  PhoneNumber? ConfirmedPhone { get; }

  bool HasPassword { get; }

  /// <summary>A value used to compare when need to invalidate sessions</summary>
  string? SecurityStamp { get; }

  List<string> Roles { get; }

  UserClaimCollection Claims { get; }

}//interface
