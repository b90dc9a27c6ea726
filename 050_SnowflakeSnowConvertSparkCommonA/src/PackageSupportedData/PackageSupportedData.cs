/*
 * Holds a set of supported package names, which is empty when given null, and tells whether a
 * package is covered by it.
 */
namespace Snowflake.SnowConvert.SparkCommon.Assessment.PackageSupportedData;

public class PackageSupportedData
{
    private readonly HashSet<string> supportedPackages;

    public PackageSupportedData(List<string>? supportedPackages)
    {
        if (supportedPackages != null)
        {
            this.supportedPackages = new HashSet<string>(supportedPackages);
        }
        else
        {
            this.supportedPackages = new HashSet<string>();
        }

    }

    /// <summary>
    /// A name without a dot must equal an entry. A dotted name matches when it starts with an entry
    /// plus a dot, so entry "a" covers "a.b".
    /// </summary>
    public bool IsPackageSupported(string package)
    {
        if (!package.Contains('.'))
        {
            return supportedPackages.Any(a => package == a);
        }

        return supportedPackages.Any(a => package.StartsWith(a + "."));
    }

    public List<string> GetSupportedPackages()
    {
        return supportedPackages.ToList();
    }
}
