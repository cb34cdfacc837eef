/*
 * Keys for UserClaimCollection, one for each claim that UserClaimCollectionExtensions reads, and
 * the trailing comments show each member's implicit numeric value.
 */
namespace Bririvo.Services.Users.Abstractions;

public enum UserClaimType {
  UserId, // 0
  UserName, // 1
  FullName, // 2
  EmployeeId, // 3
  SessionId, // 4
  DeviceId, // 5
  Email, // 6
  Phone, // 7
  IsEmailConfirmed, // 8
  IsPhoneConfirmed, // 9
  HasPassword, // 10
  Roles, // 11
  SecurityStamp, // 12
  TransportSecret, // 13
  StorageSecret, // 14
  ActivityTimeout //15
}//enum
