using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Decides from a callee's recorded row delivery whether it returns no rows, following the
/// callees it forwards to, and whether it delivers a single result set.
/// </summary>
public static class TSqlCalleeRowDeliveryAnalyzer
{
    // Beyond this many visited procedures the callee is treated as returning rows.
    private const int MaximumProceduresVisited = 64;

    /// <summary>
    /// Whether the callee and, transitively, every procedure it forwards to by name return no rows.
    /// A forwarded callee that cannot be resolved or lives in another database counts as returning rows.
    /// </summary>
    /// <param name="resolveName">
    /// Resolves a forwarded callee name to its procedure symbol.
    /// </param>
    public static bool IsRowFree(
        IProcedureSymbol callee,
        Func<string, IProcedureSymbol?> resolveName,
        IdentifierNameComparer names)
    {
        // Only T-SQL procedure symbols carry row delivery data; any other symbol counts as
        // returning rows.
        if (callee is not ITSqlProcedureSymbol delivery)
        {
            return false;
        }
        // Identities are canonicalized with the name comparer so that differently spelled
        // references to one procedure are visited only once, which also stops call cycles.
        var visited = new HashSet<ProcedureIdentity>();
        var pending = new Stack<ITSqlProcedureSymbol>();
        pending.Push(delivery);
        while (pending.Count > 0)
        {
            var procedure = pending.Pop();
            // An already visited procedure is skipped rather than failing the check, so a cycle of
            // row-free procedures still counts as row-free.
            if (!visited.Add(Identity(procedure, names)))
            {
                continue;
            }
            // The limit check comes after adding, so the 65th distinct procedure makes the result
            // false.
            if (visited.Count > MaximumProceduresVisited || procedure.RowDelivery is not TSqlProcedureRowDelivery.None)
            {
                return false;
            }
            foreach (var forwarded in procedure.ForwardedCalleeNames)
            {
                // A forwarded callee that cannot be resolved, or that lives in another database
                // than the forwarding procedure, ends the check with false at once.
                if (resolveName(forwarded) is not ITSqlProcedureSymbol target
                    || !names.Equals(target.DatabaseName, procedure.DatabaseName))
                {
                    return false;
                }
                pending.Push(target);
            }
        }
        // Reached only when every reachable procedure delivers no rows.
        return true;
    }

    /// <summary>Whether the callee delivers exactly one result set to its caller.</summary>
    public static bool ReturnsSingleResultSet(IProcedureSymbol callee)
        => callee is ITSqlProcedureSymbol { RowDelivery: TSqlProcedureRowDelivery.SingleResultSet };

    private static ProcedureIdentity Identity(ITSqlProcedureSymbol procedure, IdentifierNameComparer names)
        => new(
            names.Canonicalize(procedure.DatabaseName),
            names.Canonicalize(procedure.SchemaName),
            names.Canonicalize(procedure.ObjectName));

    private readonly record struct ProcedureIdentity(string Database, string Schema, string Name);
}
