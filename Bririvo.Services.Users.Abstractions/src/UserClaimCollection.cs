using Microsoft.Extensions.Logging;
using Bririvo.Common.Extensions;

namespace Bririvo.Services.Users.Abstractions;

/// <summary>
/// Claims keyed by type, so a collection holds at most one value per claim type; values may be
/// null.
/// </summary>
public class UserClaimCollection : Dictionary<UserClaimType, object> {

  /// <summary>Copy all claims from another UserClaims.</summary>
  public void AddRange(UserClaimCollection claims) {
    // Existing keys are overwritten by the incoming value rather than throwing on duplicates.
    foreach (var claim in claims)
      this[claim.Key] = claim.Value!;
  }//method

  /// <summary> Returns claim value. This method will throw an exception if a claim for the claimType does not exist.
  /// To avoid exceptions use GetValue&lt;T&gt; method.
  /// </summary>
  public object GetValue(UserClaimType claimType) => this[claimType];

  /// <summary>Returns a converted claim value or default (null) if claim does not exist for the specified type.</summary>
  public T? GetValue<T>(UserClaimType claimType) {
    // A missing key and a stored null both yield default.
    var val = ContainsKey(claimType) ? this[claimType] : null;
    return val == null ? default : val.ConvertTo<T>();
  }//method

  /// <summary>Returns true if a claim of the specified type exists and it has a non-null value.</summary>
  public bool HasClaim(UserClaimType claimType) => TryGetValue(claimType, out var value) && value != null;

}//class
