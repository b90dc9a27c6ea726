using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>Names the export file formats that an unload to a CSV stage file cannot write.</summary>
public static class BteqExportClassifier
{
    /// <summary>
    /// The format variant of an INDICDATA or DIF export, or <see langword="null"/> for REPORT and DATA.
    /// </summary>
    public static string? Classify(TdsExportFile export) =>
        export switch
        {
            TdsExportIndicData => "INDICDATA",
            TdsExportDif => "DIF",
            _ => null,
        };
}
