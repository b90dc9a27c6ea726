using System;
using System.Collections.Frozen;
using System.Collections.Generic;

using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static class ApplyTableFunctionHelper
{
    // Built-in rowset functions admitted by their source name, with the expected argument count.
    private static readonly FrozenDictionary<string, int> AdmittedBuiltInCalls =
        new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            ["STRING_SPLIT"] = 2
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Determines whether a table-valued-function invocation can be safely emitted as a
    /// per-row LATERAL expression whose arguments may reference outer columns of the
    /// surrounding APPLY scope.
    /// </summary>
    /// <param name="tableReference">
    /// The right-hand side of the APPLY. Only a
    /// <see cref="SqlTableValuedFunctionCall"/> is examined; every other kind of
    /// table reference returns <see langword="false"/>.
    /// </param>
    /// <param name="sourceTableReference">
    /// The original SQL Server invocation the decision is based on.
    /// </param>
    /// <param name="context">
    /// The current transformation context, used for its item instance and its SymbolResolver.
    /// </param>
    /// <param name="applyKind">The kind of APPLY being translated.</param>
    /// <returns>
    /// <see langword="true"/> for lowered OPENJSON shreds and admitted built-in calls
    /// under APPLY, and for calls that resolve to an inline table-valued function;
    /// <see langword="false"/> for calls carrying a table hint, for unresolved calls and
    /// for any other kind of table reference.
    /// </returns>
    public static bool IsPerRowEvaluableTableFunction(
        SqlTableReference tableReference,
        SqlTableReference sourceTableReference,
        TSqlToSnowContext context,
        CrossOrOuter applyKind)
    {
        // A null context is treated as a call that cannot be evaluated per row.
        if (tableReference is not SqlTableValuedFunctionCall tvf || context == null)
        {
            return false;
        }

        // The inverse AST rewrites may temporarily change the TVF name. Keep the
        // decision tied to the original SQL Server invocation.
        if (sourceTableReference is not SqlTableValuedFunctionCall sourceCall)
        {
            return false;
        }

        // OPENJSON shreds and admitted built-ins are accepted only for CROSS APPLY; OUTER APPLY
        // must resolve as an inline TVF.
        if (applyKind == CrossOrOuter.Cross)
        {
            // These shreds are accepted before the table-hint check, so a hint on them does not
            // cause rejection.
            if (TSqlOpenJsonShredDecorations.IsLoweredOpenJsonShred(sourceCall, context.ItemInstance)
                || TSqlOpenJsonWithSchemaShredDecorations.IsLoweredOpenJsonWithSchemaShred(sourceCall, context.ItemInstance))
            {
                return true;
            }
        }

        // A WITH-table-hint is table-reference syntax rather than part of the invocation;
        // the hint has no table-function equivalent and must not be preserved.
        if (sourceCall.GetOption<TSqlWithTableHintClause>() != null)
        {
            return false;
        }

        // Checked after the table-hint test, so a hinted built-in call is still rejected.
        if (applyKind == CrossOrOuter.Cross
            && IsRenamedOntoAdmittedBuiltIn(sourceCall))
        {
            return true;
        }

        // Only resolved inline TVFs guarantee a table-shaped result that can be evaluated per row.
        var resolvedTvf = context.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.ITableValuedFunction>(sourceCall);
        // Multi-statement TVFs and unresolved names both fail this test and return false.
        return resolvedTvf is Miberia.AnsiSql.SymbolTable.InlineTableValuedFunction;
    }

    // Admits a built-in rowset function by its source name and argument count.
    private static bool IsRenamedOntoAdmittedBuiltIn(SqlTableValuedFunctionCall sourceCall)
    {
        // The Normal name format is used for the lookup, so the comparison is case-insensitive
        // through the dictionary comparer.
        var name = sourceCall.Name?.GetName(NameFormat.Normal);
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        if (!AdmittedBuiltInCalls.TryGetValue(name, out var expectedArguments))
        {
            return false;
        }

        // A null argument list yields a null count, which never equals the expected number, e.g.
        // STRING_SPLIT(s) with one argument fails.
        return sourceCall.ArgumentList?.Arguments?.Count == expectedArguments;
    }
}
