/*
 * Request payload carrying a license key, an installation ID and a random seed.
 */
namespace Miberia.Product.Licensing.Manager.DTOs;

public class LicenseDownloadRequest
{
    public string LicenseKey { get; set; }
    public string InstallationId { get; set; }
    public string RandomSeed { get; set; }
}
