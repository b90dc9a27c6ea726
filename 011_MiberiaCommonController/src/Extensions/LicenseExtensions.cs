/*
 * Turns a license model into label-to-text pairs for display. GetSummary flattens them into one
 * indented, newline-separated string. The license key, owner name, email and company appear only
 * when sensitive output is requested. Otherwise only the key's last four characters are shown.
 * GetSummary always asks for the non-sensitive form.
 */
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller.Licensing;

namespace Miberia.Common.Controller.Extensions;

public static class LicenseExtensions
{
    public static Dictionary<string, string> GetFriendlyRestrictions(this ILicenseModel licenseModel,
        bool includeSensitiveInformation = false)
    {
        // A NullLicenseModel yields no rows at all, so its placeholder dates, zero limits and
        // empty key never reach the output.
        if (licenseModel is NullLicenseModel) return new Dictionary<string, string>();
        var restrictionsDictionary = new Dictionary<string, string>();

        if (includeSensitiveInformation)
        {
            restrictionsDictionary["License key"] = licenseModel.GUID;
            restrictionsDictionary["Owner name"] = licenseModel.OwnerName;
            restrictionsDictionary["Owner email"] = licenseModel.OwnerEmail;
            restrictionsDictionary["Owner company"] = licenseModel.OwnerCompany;
        }
        else
        {
            // Masks the key. For a key "ABCD-1234-WXYZ" this gives "WXYZ"; a key of four
            // characters or fewer is shown whole.
            restrictionsDictionary["License key ends with"] = licenseModel.GUID.Length > 4
                ? licenseModel.GUID[^4..]
                : licenseModel.GUID;
        }
        // In a custom format string, "/" is replaced by the current culture's date separator, so
        // the output can read 2024.01.31 instead of 2024/01/31.
        restrictionsDictionary["Start date"] = licenseModel.StartDate.ToString("yyyy/MM/dd");
        restrictionsDictionary["Expiration date"] = licenseModel.EndDate.ToString("yyyy/MM/dd");
        restrictionsDictionary["Execution mode"] = licenseModel.ExecutionMode.ToString();
        // A UnitsLimit of -1 leaves out both the "Remaining units" row and the "Units Limit" row.
        // Any other value, including 0, shows both.
        if (licenseModel.UnitsLimit != -1)
        {
            restrictionsDictionary["Remaining units"] = licenseModel.AccumulatedUnits.ToString();
        }
        restrictionsDictionary["Unit type"] = licenseModel.UnitType;
        restrictionsDictionary["Created by"] = licenseModel.CreatedBy;
        if (licenseModel.UnitsLimit != -1)
        {
            restrictionsDictionary["Units Limit"] = licenseModel.UnitsLimit.ToString();
        }

        // The difference is not clamped. For example, 5 activations with 2 downloads shows 3, and
        // more downloads than activations shows a negative number.
        restrictionsDictionary["Remaining activations"] =
            (licenseModel.AvailableActivations - licenseModel.TimesDownloaded).ToString();
        restrictionsDictionary["Products"] = string.Join(", ", licenseModel.Products);
        return restrictionsDictionary;
    }

    public static string GetSummary(this ILicenseModel licenseModel)
    {
        // A null model gives an empty string. A NullLicenseModel also ends up empty, because it
        // produces no restriction rows.
        if (licenseModel == null) return string.Empty;
        var stringBuilder = new System.Text.StringBuilder();

        foreach (var restriction in licenseModel.GetFriendlyRestrictions())
        {
            stringBuilder.Append($"\n\t{restriction.Key}: {restriction.Value}");
        }

        return stringBuilder.ToString();
    }
}
