using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Single source of truth for the <c>sp_executesql</c>-parameter binding
/// scope.
/// <p/>
/// <b>Reach</b> (<see cref="MayRunString"/>, <see cref="FindStatementParameters"/>):
/// whether the current node may run a dynamic string, and which parameter
/// declarations apply to a variable.
/// <p/>
/// <b>Declaration</b> (<see cref="MarkEnclosingScopes"/>): the routine bodies
/// and batches enclosing an <c>sp_executesql</c> that declares parameters
/// are marked as parameterized scopes.
/// </summary>
public static class TSqlParameterizedSpExecuteSqlScope
{
    /// <summary>
    /// Whether the context's current node may run a string. Yes when it is
    /// embedded in a procedural block, when no routine body or batch encloses
    /// it, or when the nearest enclosing routine body (else batch) is marked
    /// as a parameterized <c>sp_executesql</c> scope.
    /// </summary>
    public static bool MayRunString(TSqlToSnowContext context)
    {
        // Inside a procedural block the string may always run, so parameter handling stays
        // enabled.
        if (context.IsEmbeddedInProceduralBlock)
        {
            return true;
        }

        var parents = context.GetParents();
        // The nearest routine body wins over any batch; the batch is consulted only when no
        // routine body encloses the node.
        ICompound scope = parents.FirstOfType<TSqlRoutineBody>(context)
                          ?? (ICompound)parents.FirstOfType<TSqlsBatch>(context);
        // With no enclosing scope the answer is yes rather than no.
        return scope == null
               || TSqlDecorations.IsParameterizedSpExecuteSqlScope(scope, context.ItemInstance);
    }

    /// <summary>
    /// Returns the parameter declarations recorded for the variable on the
    /// outermost enclosing batch, or null outside procedural objects and
    /// dynamic SQL strings, when no definition is recorded, or when the
    /// batch's untracked writes are unknown or include the variable.
    /// </summary>
    public static TSqlExecutedStringParameters FindStatementParameters(
        string variable, TSqlToSnowContext context)
    {
        if (!context.IsInsideProceduralObject && !context.IsInsideDynamicSqlStringBlock)
        {
            return null;
        }

        // Definitions are keyed without the sigil, so @p and :p look up the same entry.
        var name = variable.TrimStart('@', ':');
        var parents = context.GetParents();
        // Parameter definitions are recorded on the outermost batch.
        var authoring = parents.OutermostBatch();
        var definitionText = authoring is null
            ? null
            : TSqlDecorations.GetStatementVariableParameterDefinitions(authoring, context.ItemInstance);
        if (definitionText is null
            || !definitionText.TryGetValue(name, out var definition)
            || TSqlDecorations.GetUntrackedWriteVariables(authoring, context.ItemInstance) is not { } untracked
            || untracked.Contains(name))
        {
            // A variable written where the definition pass cannot see it
            // is not resolved.
            return null;
        }

        return new TSqlExecutedStringParameters(
            TSqlSpExecuteSqlNativeLowering.ParseDeclarations(definition));
    }

    public static TSqlsBatch OutermostBatch(this ArrayList<Compound>.Array parents)
    {
        // Parents are scanned from the end, so the last batch in the list is taken as the
        // outermost one.
        for (var index = parents.Count - 1; index >= 0; index--)
        {
            if (parents[index] is TSqlsBatch candidate)
            {
                return candidate;
            }
        }

        return null;
    }

    /// <summary>
    /// When the execute declares parameters, marks the enclosing routine
    /// bodies and batches as parameterized <c>sp_executesql</c> scopes, in
    /// parent order, stopping at the first scope that is already marked.
    /// </summary>
    public static void MarkEnclosingScopes(
        SqlExecute execute, ArrayList<Compound>.Array parents, IDecorable instance)
    {
        if (!DeclaresParameters(execute))
        {
            // Without declarations there is nothing to mark.
            return;
        }

        foreach (var scope in parents)
        {
            if (scope is not (TSqlRoutineBody or TSqlsBatch))
            {
                continue;
            }
            if (TSqlDecorations.IsParameterizedSpExecuteSqlScope(scope, instance))
            {
                // Stopping at the first marked scope relies on every scope beyond it having been
                // marked by the same walk earlier.
                break;
            }

            TSqlDecorations.MarkParameterizedSpExecuteSqlScope(scope, instance);
        }
    }

    private static bool DeclaresParameters(SqlExecute execute)
        => execute.ExecuteBody is TSqlExecuteSpExecSqlBody body
            && body.Parameters is { Count: >= 2 };
}
