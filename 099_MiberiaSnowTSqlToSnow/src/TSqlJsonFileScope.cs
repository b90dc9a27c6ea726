/*
 * Holds the per-view state filled by TSqlJsonFileScopeTracker. It keeps the SELECT body that
 * opened the scope, the view key, and the bulk reads, OPENJSON calls, correlation aliases and
 * strict conversions found beneath that body.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Carries OPENJSON, bulk FileData, and strict casts visible to one selected view.
/// </summary>
public sealed class TSqlJsonFileScope
{
    public TSqlJsonFileScope(SqlSelectBody select, string view)
    {
        Select = select;
        View = view;
        BulkReads = new List<TSqlOpenRowsetBulkFunctionCall>();
        OpenJsonCalls = new List<TSqlOpenJsonCall>();
        // Aliases compare case-insensitively. A strict conversion qualified with a differently
        // cased alias still matches when the scope ends.
        CorrelationNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        StrictConversions = new List<TSqlStrictConversion>();
    }

    public SqlSelectBody Select { get; }

    public string View { get; }

    public List<TSqlOpenRowsetBulkFunctionCall> BulkReads { get; }

    public List<TSqlOpenJsonCall> OpenJsonCalls { get; }

    public HashSet<string> CorrelationNames { get; }

    public List<TSqlStrictConversion> StrictConversions { get; }
}
