namespace Miberia.Product.Licensing.LicenseModel;

/// <summary>
/// The licenses installed on this machine and, per product, the key of the active one. Stored
/// encrypted by the profile manager.
/// </summary>
public class Profile
{
    public List<License> Licenses { get; set; } = [];

    public Dictionary<string, string> ActiveLicensesForEachProduct { get; set; } = [];
}
