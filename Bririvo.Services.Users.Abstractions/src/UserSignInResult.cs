/*
 * Result of a sign-in attempt, where Claims starts as an empty collection instead of null.
 */
namespace Bririvo.Services.Users.Abstractions;

public class UserSignInResult {
  public bool IsSuccess { get; set; }
  public bool IsRequires2FA { get; set; }
  public bool IsLocked { get; set; }
  public UserClaimCollection Claims { get; set; } = new();
}//class
