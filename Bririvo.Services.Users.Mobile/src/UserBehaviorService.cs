/*
 * Records, for each user, the date on which a named behavior last happened, in a SQLite table at
 * the configured path. Each key is prefixed with the current user's id, so the same behavior name
 * is tracked separately for every user. Every call opens a fresh connection from the options path,
 * and the constructor creates the BehaviorItem table that the other methods query.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using SQLite;

using Bririvo.Services.Users.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.Model;

namespace Bririvo.Services.Users.Mobile
{
    public class UserBehaviorService : IUserBehaviorService
    {
        private readonly UserBehaviorServiceOptions _options;
        private readonly IUserService _userService;
        private readonly ILogger<UserBehaviorService> _logger;

        public UserBehaviorService(
            IOptions<UserBehaviorServiceOptions> options,
            IUserService userService,
            ILogger<UserBehaviorService> logger)
        {
            _options = options.Value;
            _userService = userService;
            _logger = logger;

            var db = GetDb();

            // If CreateTable throws, the table is dropped and recreated. Any stored rows are lost
            // and the service starts with an empty table.
            try
            {
                db.CreateTable<BehaviorItem>();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "UserBehaviorService Constructor");

                db.DropTable<BehaviorItem>();
                db.CreateTable<BehaviorItem>();
            }
        }

        public bool ContainsBehavior(string key)
        {
            key = GetKey(key);

            return GetDb().Table<BehaviorItem>().Any(o => o.Key == key);
        }
        public async Task<DateTime?> GetBehaviorDateAsync(string key)
        {
            key = GetKey(key);

            return (await GetAsyncDb()
                .Table<BehaviorItem>()
                .Where(o => o.Key == key)
                .FirstOrDefaultAsync()
                .ConfigureAwait(false))?.Date;
        }
        public async Task SetBehaviorDateAsync(string key, DateTime date)
        {
            key = GetKey(key);

            var db = GetAsyncDb();
            var item = await db.Table<BehaviorItem>()
                .Where(o => o.Key == key)
                .FirstOrDefaultAsync()
                .ConfigureAwait(false);

            if (item == null)
            {
                item = new BehaviorItem
                {
                    Key = key
                };
            }
            
            item.Date = date;

            // InsertOrReplace matches on the Key primary key, so an existing row is overwritten
            // and a missing one is inserted.
            await db.InsertOrReplaceAsync(item).ConfigureAwait(false);
        }

        private SQLiteAsyncConnection GetAsyncDb() => new(_options.BehaviorDatabasePath);
        private SQLiteConnection GetDb() => new(_options.BehaviorDatabasePath);

        /// <summary>
        /// With user id 42 and key "intro", the stored key is "42__intro". With no user signed in,
        /// the id interpolates as empty and the key becomes "__intro", which every signed-out
        /// session shares.
        /// </summary>
        private string GetKey(string key) => $"{_userService.User?.Id}__{key}";
    }
}
