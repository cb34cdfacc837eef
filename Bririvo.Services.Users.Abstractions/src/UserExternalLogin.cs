/*
 * Adds the user's key at the provider to the inherited provider id and name.
 */
namespace Bririvo.Services.Users.Abstractions;

public class UserExternalLogin(string providerId, string providerKey, string providerName)
  : UserExternalAuthScheme(providerId, providerName) {

  public string? ProviderKey { get; set; } = providerKey;

}//class
