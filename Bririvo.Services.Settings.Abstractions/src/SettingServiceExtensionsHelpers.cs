/*
 * Parses pipe-separated setting values into typed collections. Phone values become phone-number
 * entries, each with an optional schedule, and appointment values become an id-to-name map. Both
 * methods return an empty result for null or empty input.
 */
using System.Text.RegularExpressions;
using Bririvo.Common;

namespace Bririvo.Services.Settings.Abstractions;

public static class SettingServiceExtensionsHelpers
{
    public static PhoneNumberCollection GetPhoneNumberCollection(string settingValue)
    {
        var phoneNumberCollection = new PhoneNumberCollection();
        if (!string.IsNullOrEmpty(settingValue))
        {
            // The phone group is any run of plus signs followed by exactly 11 digits, and an
            // optional parenthesised tail is the schedule; for example "+12345678901 (9-18)" gives
            // phone "+12345678901" and schedule "9-18". Segments with no match are skipped.
            var regex = new Regex(@"(?<phone>(?:[+]*)\d{11})(?:.*\((?<schedule>.+)\))*");
            var phones = settingValue.Split('|');
            foreach (var phone in phones)
            {
                var match = regex.Match(phone);
                if (match.Success)
                {
                    var phoneNumber = new PhoneNumber(match.Groups["phone"].Value);
                    // Entries whose PhoneNumber reports IsValid as false are left out of the
                    // collection.
                    if (phoneNumber.IsValid)
                    {
                        var scheduleString = match.Groups["schedule"].Value;
                        phoneNumberCollection.Add(new PhoneNumberCollectionItem
                        {
                            PhoneNumber = phoneNumber,
                            Schedule = string.IsNullOrEmpty(scheduleString) ? null : new Schedule(scheduleString)
                        });
                    }
                }
            }
        }
        
        return phoneNumberCollection;
    }

    public static Dictionary<int, string> GetAppointmentServices(string settingValue)
    {
        var services = new Dictionary<int, string>();
        
        if(!string.IsNullOrEmpty(settingValue))
        {
            var serviceNames = settingValue.Split("|");
            foreach (var serviceName in serviceNames)
            {
                // Each entry has the form "id;name", so "3;Consultation" maps 3 to "Consultation";
                // a non-numeric id, a missing ';' or a repeated id throws.
                var serviceNamePair = serviceName.Split(";");
                services.Add(int.Parse(serviceNamePair[0]), serviceNamePair[1]);    
            }
        }

        return services;
    }
}
