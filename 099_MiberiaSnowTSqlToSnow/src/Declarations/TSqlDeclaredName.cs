using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Declarations;

/// <summary>
/// The single rule for reading an identifier out of a T-SQL declaration.
/// </summary>
public static class TSqlDeclaredName
{
    /// <summary>
    /// The declared name as a plain identifier, with its delimiters stripped; empty when
    /// there is no name.
    /// </summary>
    public static string Read(ISqlName name)
    {
        // A null name reads as empty rather than throwing.
        var text = name?.GetName(NameFormat.SourceT) ?? string.Empty;

        // The printer may decorate a part; a decorated entry in a map would never match a
        // table reference.
        return CommonUtils.StripIdentifierDelimiters(text);
    }
}
