using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Decorations carrying the query-history lookup aliases generated for an <c>EXEC</c> that wraps a
/// constant SELECT string, so the EXEC lowering can reuse the recovered SQL text names.
/// </summary>
public static class TSqlExecSqlTextApplyDecorations
{
    /// <summary>
    /// These three keys make up one group; the setter writes all three together.
    /// </summary>
    private const long RequestsAliasKey = 639650440000000001L;
    private const long TextAliasKey = 639650440000000002L;
    private const long QueryHistoryViewKey = 639650440000000003L;

    /// <summary>
    /// Marks the <c>sql_text</c> subquery with the request and text aliases the lowering joins and
    /// projects, plus the fully qualified query-history view it reads.
    /// </summary>
    public static void SetExecSqlTextQueryHistoryLookup(this ICompound node, IDecorable instance, string requestsAlias, string textAlias, string queryHistoryView)
    {
        node.SetDecoration(instance, RequestsAliasKey, requestsAlias);
        node.SetDecoration(instance, TextAliasKey, textAlias);
        node.SetDecoration(instance, QueryHistoryViewKey, queryHistoryView);
    }

    /// <summary>
    /// Tries to read back the request and text aliases and the fully qualified query-history view a previously
    /// marked <c>sql_text</c> subquery recorded.
    /// </summary>
    public static bool TryGetExecSqlTextQueryHistoryLookup(this ICompound node, IDecorable instance, out string requestsAlias, out string textAlias, out string queryHistoryView)
    {
        // A null stored value is read as empty, so the check below never sees a null.
        requestsAlias = node.GetDecoration(instance, RequestsAliasKey, string.Empty) ?? string.Empty;
        textAlias = node.GetDecoration(instance, TextAliasKey, string.Empty) ?? string.Empty;
        queryHistoryView = node.GetDecoration(instance, QueryHistoryViewKey, string.Empty) ?? string.Empty;
        // All three names must be present; one missing value makes the whole lookup unusable, and
        // the outputs keep whatever partial values were read.
        return requestsAlias.Length > 0 && textAlias.Length > 0 && queryHistoryView.Length > 0;
    }
}
