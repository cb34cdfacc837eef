/*
 * Stores per-user preferences as strings in a SQLite table and reads them back converted to the
 * requested type. Keys come from GetKey, which uses a configured delegate if one is set and
 * otherwise prefixes the name with the current user's id. Each save or delete broadcasts a
 * UserPreferenceMessage carrying the plain name and the new value (null on delete) through the
 * default WeakReferenceMessenger. Clearing all preferences sends no message. Each call opens its
 * own connection from the configured path.
 */
using CommunityToolkit.Mvvm.Messaging;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using SQLite;

using Bririvo.Services.Users.Mobile.Abstractions;

using Bririvo.Common;
using Bririvo.Common.Extensions;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Users.Mobile.Model;

namespace Bririvo.Services.Users.Mobile
{
    public class UserPreferencesService : IUserPreferencesService
    {
        private readonly UserPreferencesServiceOptions _options;
        private readonly IUserService _userService;
        private readonly ILogger<UserPreferencesService> _logger;

        public UserPreferencesService(
            IOptions<UserPreferencesServiceOptions> options,
            IUserService userService,
            ILogger<UserPreferencesService> logger) 
        { 
            _options = options.Value;
            _userService = userService;
            _logger = logger;

            var db = new SQLiteConnection(_options.PreferenceDatabasePath);

            // If CreateTable throws, the table is dropped and recreated, which discards the saved
            // preferences of every user.
            try
            {
                db.CreateTable<PreferenceItem>();
            }
            catch(Exception ex)
            {
                _logger.LogError(ex, "UserPreferencesService Constructor");

                db.DropTable<PreferenceItem>();
                db.CreateTable<PreferenceItem>();
            }
        }

        public T? GetPreference<T>(string name, T? defaultValue)
        {
            var key = GetKey(name);

            var item = GetDb()
                .Table<PreferenceItem>()
                .Where(o => o.Key == key)
                .FirstOrDefault();

            // A missing row returns defaultValue unconverted. A present row's string is passed
            // through ConvertTo together with the logger.
            return item == null ? defaultValue : item.Value.ConvertTo<T>(_logger);
        }
        public async Task<T?> GetPreferenceAsync<T>(string name, T? defaultValue)
        {
            var key = GetKey(name);

            var item = await GetAsyncDb()
                .Table<PreferenceItem>()
                .Where(o => o.Key == key)
                .FirstOrDefaultAsync()
                .ConfigureAwait(false);

            return item == null ? defaultValue : item.Value.ConvertTo<T>(_logger);
        }
        public async Task DeletePreferenceAsync(string name)
        {
            var key = GetKey(name);

            await GetAsyncDb()
                .Table<PreferenceItem>()
                .Where(o => o.Key == key)
                .DeleteAsync()
                .ConfigureAwait(false);

            // The message is sent even when no row matched the key, so listeners receive null for
            // the name in either case.
            WeakReferenceMessenger.Default.Send(new UserPreferenceMessage(new UserPreferenceMessageData(name, null)));
        }
        public void ClearPreferencesForAllUsers()
        {
            var db = new SQLiteConnection(_options.PreferenceDatabasePath);

            // Dropping and recreating the table removes the rows of all users at once, and no
            // preference message is sent.
            db.DropTable<PreferenceItem>();
            db.CreateTable<PreferenceItem>();
        }
        public async Task SavePreferenceAsync(string name, string? value)
        {
            var key = GetKey(name);

            // A null value means removal: the row is deleted and listeners receive null, so a null
            // is never stored as a value.
            if (value == null)
            {
                await DeletePreferenceAsync(name).ConfigureAwait(false);
                return;
            }

            var db = GetAsyncDb();
            var item = await db
                .Table<PreferenceItem>()
                .Where(o => o.Key == key)
                .FirstOrDefaultAsync()
                .ConfigureAwait(false);

            // An existing row keeps its stored Name and only its value changes. A new row gets
            // both the key and the plain name.
            if (item == null)
            {
                item = new()
                {
                    Key = key,
                    Name = name
                };
            }

            item.Value = value;

            await db.InsertOrReplaceAsync(item).ConfigureAwait(false);

            WeakReferenceMessenger.Default.Send(new UserPreferenceMessage(new UserPreferenceMessageData(name, value)));
        }

        private SQLiteConnection GetDb() => new(_options.PreferenceDatabasePath);
        private SQLiteAsyncConnection GetAsyncDb() => new(_options.PreferenceDatabasePath);
        private string GetKey(string name)
        {
            // The configured delegate decides the key. If the delegate is absent or returns null,
            // the name is prefixed with the user id, for example "7__lang", or "__lang" when
            // nobody is signed in.
            return _options.GetPreferenceKey?.Invoke(name) ?? $"{_userService.User?.Id}__{name}";
        }
    }
}
