using System.Globalization;
using System.Text;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Contracts.Licensing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Miberia.Product.Licensing.LicenseModel;

/// <summary>
/// An installed license as the licensing service issues it: its data plus the service's RSA
/// signature over that data (see <see cref="GetSignedData"/>). The bound fingerprint travels as
/// its base64 serialization.
/// </summary>
public class License : ILicenseModel
{
    public long AccumulatedUnits { get; set; }
    public string UnitType { get; set; } = string.Empty;
    public int UnitsPerSolution { get; set; }
    public string GUID { get; set; } = string.Empty;
    public string Product { get; set; } = string.Empty;
    public HashSet<string> Products { get; set; } = [];
    public string OwnerCompany { get; set; } = string.Empty;
    public string OwnerName { get; set; } = string.Empty;
    public string OwnerEmail { get; set; } = string.Empty;
    public string CreatedBy { get; set; } = string.Empty;
    public string CreatedAtComputer { get; set; } = string.Empty;
    public int NotifyDays { get; set; }
    public DateTime EndDate { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime LastExecutionDate { get; set; }
    public DateTime DateIssued { get; set; }
    public ExecutionMode ExecutionMode { get; set; }
    public string OwnerIpAddress { get; set; } = string.Empty;
    public int UnitsLimit { get; set; }
    public HashSet<string> AllowedCustomFeatures { get; set; } = [];
    public int AvailableActivations { get; set; }
    public int TimesDownloaded { get; set; }

    /// <summary>
    /// Base64 of the serialized fingerprint the license is bound to; empty when it is not bound.
    /// </summary>
    public string SerializedFingerprint { get; set; } = string.Empty;

    /// <summary>
    /// The licensing service's signature over <see cref="GetSignedData"/>.
    /// </summary>
    public byte[] Signature { get; set; } = [];

    ISet<string> ILicenseModel.Products => Products;

    ISet<string> ILicenseModel.AllowedCustomFeatures => AllowedCustomFeatures;

    [JsonIgnore]
    public IFingerprint Fingerprint =>
        string.IsNullOrEmpty(SerializedFingerprint) ? null! : Miberia.Fingerprint.Fingerprint.Deserialize(SerializedFingerprint)!;

    /// <summary>
    /// The bytes the signature covers: every license field except the signature and the usage
    /// state kept on this machine (remaining units, last execution date), as a JSON object with the
    /// properties in ordinal order, sets sorted, and dates in round-trip format, either in UTC or in
    /// local time.
    /// </summary>
    public byte[] GetSignedData(bool useUtcForSerialization)
    {
        string Date(DateTime value)
        {
            var converted = useUtcForSerialization ? value.ToUniversalTime() : value.ToLocalTime();
            return converted.ToString("o", CultureInfo.InvariantCulture);
        }

        var data = new SortedDictionary<string, JToken>(StringComparer.Ordinal)
        {
            [nameof(AllowedCustomFeatures)] = new JArray(AllowedCustomFeatures.OrderBy(value => value, StringComparer.Ordinal)),
            [nameof(AvailableActivations)] = AvailableActivations,
            [nameof(CreatedAtComputer)] = CreatedAtComputer,
            [nameof(CreatedBy)] = CreatedBy,
            [nameof(DateIssued)] = Date(DateIssued),
            [nameof(EndDate)] = Date(EndDate),
            [nameof(ExecutionMode)] = ExecutionMode.ToString(),
            [nameof(GUID)] = GUID,
            [nameof(NotifyDays)] = NotifyDays,
            [nameof(OwnerCompany)] = OwnerCompany,
            [nameof(OwnerEmail)] = OwnerEmail,
            [nameof(OwnerIpAddress)] = OwnerIpAddress,
            [nameof(OwnerName)] = OwnerName,
            [nameof(Product)] = Product,
            [nameof(Products)] = new JArray(Products.OrderBy(value => value, StringComparer.Ordinal)),
            [nameof(SerializedFingerprint)] = SerializedFingerprint,
            [nameof(StartDate)] = Date(StartDate),
            [nameof(TimesDownloaded)] = TimesDownloaded,
            [nameof(UnitType)] = UnitType,
            [nameof(UnitsLimit)] = UnitsLimit,
            [nameof(UnitsPerSolution)] = UnitsPerSolution,
        };
        var json = new JObject(data.Select(pair => new JProperty(pair.Key, pair.Value)));
        return Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
    }
}
