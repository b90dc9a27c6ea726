/*
 * Plain holder for a warning code with its element, category, deprecated version and short and
 * general descriptions. It is filled either through property setters or through the six-argument
 * constructor.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public class Ewi
{
    /// <summary>
    /// Starts every text field except Element at an empty string; Element stays null until it is
    /// set.
    /// </summary>
    public Ewi()
    {
        EwiCode = string.Empty;
        Category = string.Empty;
        DeprecatedVersion = string.Empty;
        ShortDescription = string.Empty;
        GeneralDescription = string.Empty;

    }

    public Ewi(string ewiCode, string element, string category, string deprecatedVersion, string shortDescription, string generalDescription)
    {
        EwiCode = ewiCode;
        Element = element;
        Category = category;
        DeprecatedVersion = deprecatedVersion;
        ShortDescription = shortDescription;
        GeneralDescription = generalDescription;
    }

    public string EwiCode { get; set; }
    public string Element { get; set; }
    public string Category { get; set; }
    public string DeprecatedVersion { get; set; }
    public string ShortDescription { get; set; }
    public string GeneralDescription { get; set; }
}
