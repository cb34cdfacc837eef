// Stands in for Syncfusion.Licensing.SyncfusionLicenseProvider: it keeps the key it is given; it checks no key
// and unlocks nothing.
namespace Syncfusion.Licensing;

public static class SyncfusionLicenseProvider
{
    internal static string? LicenseKey { get; private set; }

    public static void RegisterLicense(string licenseKey) => LicenseKey = licenseKey;
}
