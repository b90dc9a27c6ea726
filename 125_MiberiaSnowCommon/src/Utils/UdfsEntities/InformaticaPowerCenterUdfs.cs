namespace Miberia.Snow.Common.Utils.UdfsEntities;

using System.Collections.Generic;
using System.ComponentModel.Composition;

/// <summary>
/// UdfHelpers for InformaticaPowerCenter.
/// </summary>
[Export(typeof(LanguageUdf))]
public class InformaticaPowerCenterUdfs : LanguageUdf
{
    /// <summary>
    /// Gets the language.
    /// </summary>
    /// <value>
    /// The language.
    /// </value>
    public override string Language { get; }

    /// <summary>
    /// Gets the helpers.
    /// </summary>
    /// <value>
    /// The helpers.
    /// </value>
    public override List<UdfHelper> Helpers { get; }

    /// <summary>
    /// Language and Helpers are get-only properties, so they are assigned once here rather than
    /// with expression bodies or initializers.
    /// </summary>
    public InformaticaPowerCenterUdfs()
    {
        this.Language = "InformaticaPowerCenter";
        this.Helpers = new List<UdfHelper>(1)
        {
            new UdfHelper("CRC32_UDF", "CRC32_UDF.sql", SourceLanguage.InformaticaPowerCenter, true),
        };
    }
}
