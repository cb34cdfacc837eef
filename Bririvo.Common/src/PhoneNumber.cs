/*
 * Parses free-form phone text as a +7 number. The digits are extracted, and 10 or 11 of them are
 * normalized to +7 followed by the last ten, split into a three-digit regional code and a
 * seven-digit number. Any other input is kept as given, with IsValid false and the parts left
 * null, and every formatting method then returns that raw text. The readable and anonymized forms
 * are built from the parts, and TryCreate hands back only valid numbers.
 */
using System;
using System.Text.RegularExpressions;

namespace Bririvo.Common
{
    public class PhoneNumber
    {
        public PhoneNumber(string? phone)
        {
            // Null or empty input leaves every property null and IsValid false, so ToString
            // returns null.
            if (string.IsNullOrEmpty(phone))
                return;

            var digitsOnly = Regex.Replace(phone, "[^\\d]+", "");
            if (digitsOnly.Length == 10 || digitsOnly.Length == 11)
            {
                // With 11 digits the first is dropped whatever it is. For example, "8 (900)
                // 123-45-67" gives digits 89001234567 and raw 9001234567. That yields Raw
                // +79001234567, RegionalCode 900, Number 1234567 and NumberSplitted 123-45-67.
                var raw = digitsOnly.Substring(digitsOnly.Length - 10, 10);
                Raw = "+7" + raw;
                CountryCode = "+7";
                RegionalCode = raw.Substring(0, 3);
                Number = raw[3..];
                NumberSplitted = Regex.Replace(Number, @"(\d{3})(\d{2})(\d{2})", "$1-$2-$3");
                IsValid = true;
            }
            else
            {
                Raw = phone;
                IsValid = false;
            }
        }

        public string Raw { get; }

        public string CountryCode { get; }

        public string RegionalCode { get; }

        public string Number { get; }

        public string NumberSplitted { get; }

        public bool IsValid { get; }

        /// <summary>
        /// True for valid numbers whose regional code begins with 9, such as +79001234567.
        /// </summary>
        public bool IsSmsAvailable => IsValid && Raw.StartsWith("+79");

        public override string ToString()
        {
            return Raw;
        }

        /// <summary>
        /// For example "+7 (900) 123-45-67", or "8 (900) 123-45-67" with replaceTo8.
        /// </summary>
        public string ToReadableString(bool replaceTo8 = false)
        {
            if (!IsValid)
                return Raw;
            return $"{(replaceTo8 ? "8" : CountryCode)} ({RegionalCode}) {NumberSplitted}";
        }

        /// <summary>
        /// The countryCode variable is reused as the result. HideFirstDigits gives "+7 (900)
        /// XXX-45-67" and HideLastDigits gives "+7 (900) 123-45-XX"; any other style value returns
        /// Raw.
        /// </summary>
        public string ToAnonymizedString(PhoneNumberAnonymizationStyle style = PhoneNumberAnonymizationStyle.HideFirstDigits)
        {
            if (!IsValid)
                return Raw;

            var countryCode = CountryCode;
            var numbers = NumberSplitted.Split('-');

            switch (style)
            {
                case PhoneNumberAnonymizationStyle.HideRegionalCode:
                    countryCode = countryCode + " (XXX) " + NumberSplitted;
                    break;

                case PhoneNumberAnonymizationStyle.HideFirstDigits:
                    countryCode = $"{countryCode} ({RegionalCode}) XXX-{numbers[1]}-{numbers[2]}";
                    break;

                case PhoneNumberAnonymizationStyle.HideMiddleDigits:
                    countryCode = $"{countryCode} ({RegionalCode}) {numbers[0]}-XX-{numbers[2]}";
                    break;

                case PhoneNumberAnonymizationStyle.HideLastDigits:
                    countryCode = $"{countryCode} ({RegionalCode}) {numbers[0]}-{numbers[1]}-XX";
                    break;

                default:
                    countryCode = Raw;
                    break;
            }

            return countryCode;
        }

        /// <summary>
        /// phoneNumber stays null whenever false is returned, including for invalid text.
        /// </summary>
        public static bool TryCreate(string? phone, out PhoneNumber? phoneNumber)
        {
            phoneNumber = default;
            if (string.IsNullOrEmpty(phone))
                return false;

            var value = new PhoneNumber(phone);
            if (value.IsValid)
            {
                phoneNumber = value;
                return true;
            }

            return false;
        }
    }
}
