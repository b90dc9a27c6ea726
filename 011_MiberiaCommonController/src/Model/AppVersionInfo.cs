/*
 * Carries version strings for the app, the SQL conversion core and the generic scanner, which the
 * constructor requires. It also carries Python and Scala conversion core versions, which are
 * optional and stay null unless passed. Every property keeps a public setter, so values can change
 * after construction.
 */
namespace Miberia.Common.Controller.Model;

/// <summary>
/// Represents the versions of the different things.
/// </summary>
[Serializable]
[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
public class AppVersionInfo
{
    public string AppVersion { get; set; }
    public string SqlConversionCoreVersion { get; set; }
    public string GenericScannerVersion { get; set; }
    public string? PythonConversionCoreVersion { get; set; }
    public string? ScalaConversionCoreVersion { get; set; }

    public AppVersionInfo(string appVersion, string sqlConversionCoreVersion, string genericScannerVersion, string? pythonConversionCoreVersion = null, string? scalaConversionCoreVersion = null)
    {
        AppVersion = appVersion;
        SqlConversionCoreVersion = sqlConversionCoreVersion;
        GenericScannerVersion = genericScannerVersion;
        PythonConversionCoreVersion = pythonConversionCoreVersion;
        ScalaConversionCoreVersion = scalaConversionCoreVersion;
    }
}
