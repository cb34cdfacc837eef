/*
 * Adds confirmation records to the visitor form data, held in two dictionaries keyed by raw phone
 * text or lowercased email address. Each record holds a code id, a confirmed flag and a
 * last-requested time. Add stores a pending code id, Confirm marks the record holding that id, and
 * the confirmed checks read the flag and refresh the timestamp. That timestamp picks the last
 * confirmed contact.
 */
using System.Net.Mail;
using Newtonsoft.Json;
using Bririvo.Common;

namespace Bririvo.Services.Visitors.Abstractions
{
    public class Visitor : VisitorFormData
    {
        /// <summary>
        /// These checkers are not serialized, so after loading from JSON both are null until
        /// assigned again. They are consulted only when the local record is unconfirmed or absent.
        /// </summary>
        [JsonIgnore]
        public PhoneConfirmedDelegate? UserPhoneConfirmedChecker;
        [JsonIgnore]
        public EmailConfirmedDelegate? UserEmailConfirmedChecker;

        public DateTime LastUpdated { get; set; }

        public void AddPhone(PhoneNumber phone, Guid? codeId = null)
        {
            AddConfirmationData(Phones, phone.Raw, codeId);
        }
        public async Task<bool> IsPhoneConfirmedAsync(PhoneNumber phone) 
        {
            var result = IsConfirmed(Phones, phone.Raw);
            if (!result && UserPhoneConfirmedChecker != null) result = await UserPhoneConfirmedChecker.Invoke(phone);
            return result;
        }
        public bool ConfirmPhone(Guid codeId)
        {
            return Confirm(Phones, codeId);
        }
        [JsonIgnore]
        public PhoneNumber? LastConfirmedPhone
        {
            get
            {
                // This takes the confirmed record with the newest LastRequested. If none is
                // confirmed, FirstOrDefault yields a default pair whose Key is null.
                var key = Phones.OrderByDescending(o => o.Value.LastRequested).FirstOrDefault(o => o.Value.IsConfirmed).Key;
                if (key == null) return null;

                PhoneNumber.TryCreate(key, out PhoneNumber? phone);
                return phone;
            }
        }
        public Dictionary<string, VisitorCodeData> Phones { get; } = [];

        public void AddEmail(MailAddress email, Guid? codeId = null)
        {
            // Lowercased so addresses differing only in case share one record, and
            // IsEmailConfirmedAsync lowercases the same way.
            AddConfirmationData(Emails, email.Address.ToLower(), codeId);
        }
        public async Task<bool> IsEmailConfirmedAsync(MailAddress email) 
        {
            var result = IsConfirmed(Emails, email.Address.ToLower());
            if (!result && UserEmailConfirmedChecker != null) result = await UserEmailConfirmedChecker.Invoke(email);
            return result;
        }
        public bool ConfirmEmail(Guid codeId)
        {
            return Confirm(Emails, codeId);
        }
        [JsonIgnore]
        public MailAddress? LastConfirmedEmail
        {
            get
            {
                var key = Emails.OrderByDescending(o => o.Value.LastRequested).FirstOrDefault(o => o.Value.IsConfirmed).Key;
                if (key == null) return null;

                MailAddress.TryCreate(key, out MailAddress? mail);
                return mail;
            }
        }
        public Dictionary<string, VisitorCodeData> Emails { get; } = [];

        private void AddConfirmationData(Dictionary<string, VisitorCodeData> list, string key, Guid? codeId = null)
        {
            var item = list.ContainsKey(key) ? list[key] : new VisitorCodeData();

            // A confirmed record keeps its code id. An unconfirmed one takes any newly supplied
            // id, so only the latest supplied code can confirm it.
            if (item.IsConfirmed == false && codeId != null) item.CodeId = codeId;
            
            list.Remove(key);
            list[key] = item;
        }
        private bool IsConfirmed(Dictionary<string, VisitorCodeData> list, string key) 
        {
            if (!list.ContainsKey(key)) return false;

            // A mere check refreshes the timestamp, so the most recently checked confirmed contact
            // becomes LastConfirmedPhone or LastConfirmedEmail.
            list[key].LastRequested = DateTime.Now;
            return list[key].IsConfirmed;
        }
        private bool Confirm(Dictionary<string, VisitorCodeData> list, Guid codeId)
        {
            // An unknown code id returns false and changes nothing. Otherwise the first record
            // with that id is marked confirmed, and the assignment yields true.
            var keyToConfirm = list.Where(o => o.Value.CodeId == codeId)
                        .Select(o => o.Key)
                        .FirstOrDefault();

            if (keyToConfirm == null)
                return false;

            return list[keyToConfirm].IsConfirmed = true;
        }

        public Guid Id { get; set; } = Guid.NewGuid();
        public DateTime Added { get; set; } = DateTime.Now;

        public delegate Task<bool> PhoneConfirmedDelegate(PhoneNumber phone);
        public delegate Task<bool> EmailConfirmedDelegate(MailAddress email);
    }
}
