/*
 * Builds the default contact list for the mobile app from five phone settings and turns each
 * non-empty one into a titled group. GetDefaultPhoneGroupsAsync first passes all five setting keys
 * to the setting service's caching call. It then reads the keys one by one and hands each
 * collection to AddPhoneGroup, which drops empty ones. The groups always come out in the same
 * order: call center, contract, ambulance, receiving, then personnel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;
using Bririvo.Services.Settings.Mobile.Abstractions;

namespace Bririvo.Services.Settings.Mobile.GALDEVAN
{
    public static class SettingServiceExtensions
    {
        public static async Task<List<TitleGroup>> GetDefaultPhoneGroupsAsync(this ISettingService settings)
        {
            var result = new List<TitleGroup>();

            // All five keys are passed together before any of them is read. The groups below
            // follow their own order, not the order of this array.
            await settings.EnsureSettingsCachedAsync(new[]
            {
                DataConstants.Settings.Contacts_AmbulancePhones,
                DataConstants.Settings.Contacts_CallCenterPhones,
                DataConstants.Settings.Contacts_ContractPhones,
                DataConstants.Settings.Contacts_PersonnelPhones,
                DataConstants.Settings.Contacts_ReceivingPhones
            }).ConfigureAwait(false);

            var phones = await settings.GetPhonesAsync(DataConstants.Settings.Contacts_CallCenterPhones)
                .ConfigureAwait(false);
            AddPhoneGroup(ref result, "Колл-центр", phones);

            phones = await settings.GetPhonesAsync(DataConstants.Settings.Contacts_ContractPhones)
                .ConfigureAwait(false);
            AddPhoneGroup(ref result, "Госпитализация", phones);

            phones = await settings.GetPhonesAsync(DataConstants.Settings.Contacts_AmbulancePhones)
                .ConfigureAwait(false);
            AddPhoneGroup(ref result, "Скорая медицинская помощь", phones);

            phones = await settings.GetPhonesAsync(DataConstants.Settings.Contacts_ReceivingPhones)
                .ConfigureAwait(false);
            AddPhoneGroup(ref result, "Приёмное отделение", phones);

            phones = await settings.GetPhonesAsync(DataConstants.Settings.Contacts_PersonnelPhones)
                .ConfigureAwait(false);
            AddPhoneGroup(ref result, "Отдел кадров", phones);

            return result;
        }

        private static void AddPhoneGroup(ref List<TitleGroup> list, string groupTitle, PhoneNumberCollection phones)
        {
            // A setting with no numbers adds no group, so if all five are empty the method returns
            // an empty list rather than null.
            if (phones.Any())
            {
                var group = new TitleGroup(groupTitle);
                group.AddRange(phones);
                list.Add(group);
            }
        }
    }
}
