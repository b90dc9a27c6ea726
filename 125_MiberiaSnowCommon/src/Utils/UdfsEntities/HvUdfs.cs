namespace Miberia.Snow.Common.Utils.UdfsEntities;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Utils;

/// <summary>
/// UdfHelpers for Hive.
/// </summary>
[Export(typeof(LanguageUdf))]
public class HvUdfs : LanguageUdf
{
    /// <summary>
    /// Gets the language.
    /// </summary>
    /// <value>
    /// The language.
    /// </value>
    public override string Language => "Hive";

    /// <summary>
    /// Gets the helpers.
    /// </summary>
    /// <value>
    /// The helpers.
    /// </value>
    public override List<UdfHelper> Helpers { get; } = new List<UdfHelper>(2)
    {
        new UdfHelper("CONCAT_WS_UDF", "CONCAT_WS_UDF.sql", SourceLanguage.Hive, true),
        new UdfHelper("ARRAY_INSERT_UDF", "ARRAY_INSERT_UDF.sql", SourceLanguage.Hive, true),
    };
}
