/*
 * Typed read accessors over UserClaimCollection, each reading one UserClaimType key through
 * GetValue<T>, which returns default when the key is missing or holds null and otherwise converts
 * the stored object. Email, phone and secret claims are read as strings first and then turned into
 * MailAddress, PhoneNumber or byte arrays. The bool getters return false when the claim is
 * missing, because default(bool) is false.
 */
using System.Net.Mail;
using Bririvo.Common;
namespace Bririvo.Services.Users.Abstractions;

public static class UserClaimCollectionExtensions {

  public static string? GetUserId(this UserClaimCollection col) => col.GetValue<string>(UserClaimType.UserId);

  public static string? GetUserName(this UserClaimCollection col) => col.GetValue<string>(UserClaimType.UserName);

  public static string? GetFullName(this UserClaimCollection col) => col.GetValue<string>(UserClaimType.FullName);

  public static string? GetEmail(this UserClaimCollection col) => col.GetValue<string>(UserClaimType.Email);

  /// <summary>
  /// An empty or missing email gives null, while any other text goes to the MailAddress
  /// constructor, which throws FormatException when the text is not a valid address.
  /// </summary>
  public static MailAddress? GetEmailAddress(this UserClaimCollection col) {
    var email = GetEmail(col);
    return string.IsNullOrEmpty(email) ? null : new MailAddress(email);
  }//method

  public static string? GetPhone(this UserClaimCollection col) => col.GetValue<string>(UserClaimType.Phone);

  public static PhoneNumber? GetPhoneNumber(this UserClaimCollection col) {
    var phone = GetPhone(col);
    return string.IsNullOrEmpty(phone) ? null : new PhoneNumber(phone);
  }//method

  public static bool GetIsEmailConfirmed(this UserClaimCollection col)
    => col.GetValue<bool>(UserClaimType.IsEmailConfirmed);

  public static bool GetIsPhoneConfirmed(this UserClaimCollection col)
    => col.GetValue<bool>(UserClaimType.IsPhoneConfirmed);

  public static bool GetHasPassword(this UserClaimCollection col) => col.GetValue<bool>(UserClaimType.HasPassword);

  public static string? GetSecurityStamp(this UserClaimCollection col)
    => col.GetValue<string>(UserClaimType.SecurityStamp);

  /// <summary>
  /// A missing Roles claim gives a new empty list, so callers never get null, but that list is not
  /// stored back in the collection.
  /// </summary>
  public static List<string> GetRoles(this UserClaimCollection col)
    => col.GetValue<List<string>>(UserClaimType.Roles) ?? [];

  public static string? GetTransportSecret(this UserClaimCollection col)
    => col.GetValue<string>(UserClaimType.TransportSecret);

  /// <summary>
  /// The secret is stored as Base64 text, and only null maps to null, so an empty string decodes to
  /// an empty array, while invalid Base64 makes FromBase64String throw FormatException.
  /// </summary>
  public static byte[]? GetTransportSecretBytes(this UserClaimCollection col) {
    var text = GetTransportSecret(col);
    return text == null ? null : Convert.FromBase64String(text);
  }

  public static string? GetStorageSecret(this UserClaimCollection col)
    => col.GetValue<string>(UserClaimType.StorageSecret);

  public static byte[]? GetStorageSecretBytes(this UserClaimCollection col) {
    var text = GetStorageSecret(col);
    return text == null ? null : Convert.FromBase64String(text);
  }

  /// <summary>
  /// Nullable target type here, so a missing claim gives null rather than Guid.Empty.
  /// </summary>
  public static Guid? GetDeviceId(this UserClaimCollection col)
    => col.GetValue<Guid?>(UserClaimType.DeviceId);

  public static Guid? GetSessionId(this UserClaimCollection col)
    => col.GetValue<Guid?>(UserClaimType.SessionId);

  public static Guid? GetEmployeeId(this UserClaimCollection col)
    => col.GetValue<Guid?>(UserClaimType.EmployeeId);

  /// <summary>
  /// A missing claim gives null rather than TimeSpan.Zero because the target type is nullable.
  /// </summary>
  public static TimeSpan? GetActivityTimeout(this UserClaimCollection col)
    => col.GetValue<TimeSpan?>(UserClaimType.ActivityTimeout);

}//static class
