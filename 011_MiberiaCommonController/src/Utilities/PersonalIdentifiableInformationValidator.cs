using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller.Licensing;

namespace Miberia.Common.Controller.Utilities;

/// <summary>
/// Keeps personal and secret data out of logs and telemetry: tells which parameter names carry
/// such data, and gives a copy of a license without its owner's details.
/// </summary>
public static class PersonalIdentifiableInformationValidator
{
    public const string AnonymizedValue = "Anonymized";

    /// <summary>Parts of parameter names (any case) that mark personal or secret values.</summary>
    private static readonly string[] SensitiveNameParts =
    {
        "email", "ownername", "username", "company", "computername", "machinename", "ipaddress",
        "password", "passcode", "token", "secret", "licensekey", "encryptionkey", "privatekey",
    };

    public static bool FieldIsPersonalIdentifiableInformation(string fieldName)
    {
        if (string.IsNullOrEmpty(fieldName))
        {
            return false;
        }

        var normalized = fieldName.Replace("_", string.Empty).Replace("-", string.Empty).Replace(" ", string.Empty);
        return SensitiveNameParts.Any(part => normalized.Contains(part, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The license with owner name, email, company, creator, computer and IP address replaced by
    /// <see cref="AnonymizedValue"/>; every other value is the license's own.
    /// </summary>
    public static ILicenseModel AnonymizeLicenseModel(ILicenseModel licenseModel)
    {
        if (licenseModel == null || licenseModel is NullLicenseModel)
        {
            return licenseModel;
        }

        return new AnonymizedLicenseModel(licenseModel);
    }

    private sealed class AnonymizedLicenseModel : ILicenseModel
    {
        private readonly ILicenseModel inner;

        public AnonymizedLicenseModel(ILicenseModel inner)
        {
            this.inner = inner;
        }

        public long AccumulatedUnits => inner.AccumulatedUnits;
        public string UnitType => inner.UnitType;
        public int UnitsPerSolution => inner.UnitsPerSolution;
        public string GUID => inner.GUID;
        public string Product => inner.Product;
        public ISet<string> Products => inner.Products;
        public string OwnerCompany => Anonymize(inner.OwnerCompany);
        public string OwnerName => Anonymize(inner.OwnerName);
        public string OwnerEmail => Anonymize(inner.OwnerEmail);
        public string CreatedBy => Anonymize(inner.CreatedBy);
        public string CreatedAtComputer => Anonymize(inner.CreatedAtComputer);
        public int NotifyDays => inner.NotifyDays;
        public DateTime EndDate => inner.EndDate;
        public DateTime StartDate => inner.StartDate;
        public DateTime LastExecutionDate => inner.LastExecutionDate;
        public DateTime DateIssued => inner.DateIssued;
        public IFingerprint Fingerprint => inner.Fingerprint;
        public ExecutionMode ExecutionMode => inner.ExecutionMode;
        public string OwnerIpAddress => Anonymize(inner.OwnerIpAddress);
        public int UnitsLimit => inner.UnitsLimit;
        public ISet<string> AllowedCustomFeatures => inner.AllowedCustomFeatures;
        public int AvailableActivations => inner.AvailableActivations;
        public int TimesDownloaded => inner.TimesDownloaded;

        private static string Anonymize(string value) => string.IsNullOrEmpty(value) ? value : AnonymizedValue;
    }
}
