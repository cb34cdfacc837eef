/*
 * Options giving the SQLite file path that the behavior service opens.
 */
namespace Bririvo.Services.Users.Mobile
{
    public class UserBehaviorServiceOptions
    {
        public string? BehaviorDatabasePath { get; set; }
    }
}
