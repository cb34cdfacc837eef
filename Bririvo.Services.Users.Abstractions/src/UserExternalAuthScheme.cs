/*
 * Identifies an external authentication provider by its id and display name.
 */
namespace Bririvo.Services.Users.Abstractions;

public class UserExternalAuthScheme(string providerId, string providerName) {

  public string ProviderId { get; set; } = providerId;

  public string ProviderName { get; set; } = providerName;

}//class
