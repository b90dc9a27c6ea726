/*
 * Holds one table level of a nested FOR XML AUTO document: its element key, source table, assigned
 * columns, join correlation, pairing column and ordering. TSqlForXmlAutoNestedMatcher fills these
 * in.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

public sealed class TSqlForXmlAutoNestedLevel
{
    internal TSqlForXmlAutoNestedLevel(string elementKey, SqlTableOrQueryFactor table)
    {
        ElementKey = elementKey;
        Table = table;
    }

    internal List<KeyValuePair<string, SqlExpr>> Columns { get; } = new();

    internal string ElementKey { get; }

    internal SqlTableOrQueryFactor Table { get; }

    /// <summary>
    /// Select-list position of this level's first column, set when that column is assigned.
    /// </summary>
    internal int FirstColumnIndex { get; set; }

    internal SqlExpr? Correlation { get; init; }

    internal SqlExpr? PairedWhenNotNull { get; set; }

    internal bool RequiresChildRows { get; set; }

    internal SqlOrderBy? OrderBy { get; set; }
}
