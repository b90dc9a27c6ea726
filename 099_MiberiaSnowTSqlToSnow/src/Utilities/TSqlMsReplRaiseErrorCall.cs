/*
 * Recognizes executions of the built-in sys.sp_MSreplraiserror procedure and rewrites them as
 * calls to a SP_MSREPLRAISERROR helper routine. RecordMappableCall runs on the original node and
 * maps each argument to a signature position. It stores those positions as a decoration.
 * IsConvertible later requires that decoration and rejects executions under SELECT INTO or INSERT
 * ... EXEC. TryCreateCall reads the positions back and puts the converted argument values into
 * signature order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
///    <para>
///        Applies the SQL Server MS Repl RAISE ERROR surface for sys.sp_MSreplraiserror. Accepted procedure executions retain integer parameter indexes so conversion can rebuild named or partly named argument lists in the canonical signature order.
///    </para> 
/// </summary>
public static class TSqlMsReplRaiseErrorCall
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    ///    <para>
    ///        Marks a recognized built-in call for later mapped-call conversion.
    ///    </para> 
    /// </summary>
    public static void RecordMappableCall(SqlExecute node, IAnsiSymbolResolver? symbolResolver, IDecorable? instance)
    {
        // An execution with a return-status variable, a WITH clause or a procedure number is left
        // unrecorded, so it never reaches the helper conversion.
        if (node.ExecuteBody is not TSqlExecuteBody execute ||
            execute is { ReturnStatusName.HasValue: true } or { WithClause.HasValue: true } or { ModuleName.Number.HasValue: true })
        {
            return;
        }

        var nameParts = TSqlBuiltInProcedureSignatures.SystemProcedureNameParts(execute.ModuleName.Name);
        // Every test must pass before positions are stored: a decoration target must exist, the
        // name must match, and the resolver must report a built-in procedure for the dot-joined
        // name. The arguments must also map. A null resolver fails the symbol test.
        if (instance is null ||
            !TSqlMsReplRaiseErrorSignature.IsProcedureName(nameParts) ||
            symbolResolver?.GetSymbol<IProcedureSymbol>(string.Join('.', nameParts)) is not { IsBuiltInElement: true } ||
            !TryMapArguments(execute.Parameters, out var parameterIndexes))
        {
            return;
        }

        TSqlMsReplRaiseErrorDecorations.SetMsReplRaiseErrorParameterIndexes(node, instance, parameterIndexes);
    }

    /// <summary>
    ///    <para>
    ///        Verifies that an executable procedure statement has the exact parameter-index record required by the strict conversion path.
    ///    </para> 
    /// </summary>
    public static bool IsConvertible(SqlExecute node, TSqlToSnowContext context)
    {
        return context is
        {
            IsSelectIntoExecute: false,
            Parent: not TSqlInsertIntoExecute,
        } && TSqlMsReplRaiseErrorDecorations.TryGetMsReplRaiseErrorParameterIndexes(node, context.ItemInstance, out _);
    }

    /// <summary>
    ///    <para>
    ///        Creates a SP_MSREPLRAISERROR(errorid, param1, param2, param3) helper call, filling skipped named parameters with NULL.
    ///    </para> 
    /// </summary>
    public static bool TryCreateCall(
        SqlExecute original,
        SqlExecute converted,
        TSqlToSnowContext context,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlCall? call)
    {
        call = null;

        // Positions come from the original node and values from the converted one, paired by
        // index. Their three counts must agree, or no call is made.
        if (original.ExecuteBody is not TSqlExecuteBody originalExecute ||
            converted.ExecuteBody is not TSqlExecuteBody convertedExecute ||
            !TSqlMsReplRaiseErrorDecorations.TryGetMsReplRaiseErrorParameterIndexes(original, context.ItemInstance, out var parameterIndexes) ||
            parameterIndexes.Count != originalExecute.Parameters.Count ||
            parameterIndexes.Count != convertedExecute.Parameters.Count)
        {
            return false;
        }

        var maxParameterIndex = -1;
        // There is one slot per signature parameter. maxParameterIndex tracks the highest position
        // supplied, so trailing parameters that were never given are left out rather than passed
        // as NULL.
        var orderedValues = new SqlExpr?[TSqlMsReplRaiseErrorSignature.ParameterNames.Length];

        for (var parameterOrder = 0; parameterOrder < parameterIndexes.Count; parameterOrder++)
        {
            if (convertedExecute.Parameters[parameterOrder] is not TSqlExecuteProcedureArg argument)
            {
                return false;
            }

            var parameterIndex = parameterIndexes[parameterOrder];
            // For EXEC sp_MSreplraiserror 5, @param2 = 'x' the positions are [0, 2]. The slots
            // become [5, null, 'x', null] and maxParameterIndex becomes 2.
            orderedValues[parameterIndex] = argument.Value;
            if (parameterIndex > maxParameterIndex)
            {
                maxParameterIndex = parameterIndex;
            }
        }

        var arguments = new List<SqlArgumentBase>();
        for (var parameterIndex = 0; parameterIndex <= maxParameterIndex; parameterIndex++)
        {
            // Gaps below the highest supplied position become NULL literals, so the example above
            // emits (5, NULL, 'x').
            var value = orderedValues[parameterIndex] ?? Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
            arguments.Add(Sql.Argument(value));
        }

        const string functionFullName = "PUBLIC.SP_MSREPLRAISERROR";
        // Registers the helper with the UDF manager when there is one; without a manager the call
        // is still built.
        context.UdfManager?.AddUDF(
            TSqlMsReplRaiseErrorSignature.HelperName,
            context);

        var raiseErrorName = Sql.DotName(
            Sql.SimpleName("PUBLIC"),
            Sql.SimpleName(TSqlMsReplRaiseErrorSignature.HelperName));
        var raiseError = Sql.Call(Sql.RoutineInvocation(raiseErrorName, Sql.ArgumentList(arguments)));
        // The UDF manager may replace the call expression. A missing manager or a null result
        // falls back to the plain PUBLIC call.
        call = context.UdfManager?.AddSnowScriptUdfIfRequired(raiseError, functionFullName, context) ?? raiseError;
        return true;
    }

    private static bool TryMapArguments(
        Zenletia.Common.AST.Sequence<TSqlExecuteArg> arguments,
        out List<int> parameterIndexes)
    {
        // Positions are added in argument order. When any check fails, the partly filled list goes
        // back with false.
        parameterIndexes = new List<int>(arguments.Count);
        var parametersSeen = new bool[TSqlMsReplRaiseErrorSignature.ParameterNames.Length];
        var namedArgumentSeen = false;

        for (var argumentIndex = 0; argumentIndex < arguments.Count; argumentIndex++)
        {
            // An OUTPUT argument, a DEFAULT keyword value or a non-procedure argument makes the
            // whole execution unmappable.
            if (arguments[argumentIndex] is not TSqlExecuteProcedureArg argument ||
                argument is { Output.HasValue: true } ||
                TSqlExecuteProcedureUtilities.IsDefaultKeywordArgument(argument.Value))
            {
                return false;
            }

            int parameterIndex;
            if (argument.Name.HasValue)
            {
                namedArgumentSeen = true;
                // A named argument is matched without regard to case against the signature. An
                // unknown name yields NotFound.
                parameterIndex = TSqlMsReplRaiseErrorSignature.IndexOfParameter(argument.Name.Value.GetName(NameFormat.Up));
            }
            else
            {
                // A positional argument after any named one is rejected, as T-SQL requires
                // positional arguments to come first.
                if (namedArgumentSeen)
                {
                    return false;
                }

                // A positional argument takes its own index, so a fifth positional argument gets
                // 4, which is outside the four-slot signature and is rejected below.
                parameterIndex = argumentIndex;
            }

            // This also rejects a parameter supplied twice, such as a positional first argument
            // followed by @errorid = 1.
            if (parameterIndex == TSqlMsReplRaiseErrorSignature.NotFound ||
                parameterIndex >= parametersSeen.Length ||
                parametersSeen[parameterIndex])
            {
                return false;
            }

            parametersSeen[parameterIndex] = true;
            parameterIndexes.Add(parameterIndex);
        }

        // Mapping succeeds only when @errorid at position 0 was supplied, so an empty argument
        // list fails.
        return parametersSeen[0];
    }
}
