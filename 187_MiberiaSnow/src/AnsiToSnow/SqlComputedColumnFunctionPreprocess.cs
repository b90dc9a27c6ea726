using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Detects <see cref="SqlFunctionExpr"/>(inside <see cref="SqlColumnDefinition"/> computed columns) nodes with non deterministic value or user defined
/// and flags the column as unsupported.
/// <para>
/// <b>Why functions are non-deterministic in this context</b>
/// </para>
/// <para>
/// In Teradata, when a function with the same name in <c>CREATE FUNCTION</c> is used
/// as the generation expression of a computed column, Teradata evaluates the expression
/// once for the table and treats the result as <b>deterministic</b>.
/// That makes the computed column freezeable per row.
/// </para>
/// <para>
/// In Snowflake this behavior is different. Snowflake might or might not treat udfs
/// as explicitly state that these expressions are <b>deterministic</b>.
/// Because they can not be established as such, their computed-column generation expressions
/// cannot retain the semantics of per-row frozen expression evaluation in a persisted generation expression.
/// </para>
/// <para>
/// <b>Result:</b> A computed column that uses a non-deterministic built-in function or a user defined function
/// cannot be faithfully reproduced in Snowflake and is therefore flagged as unsupported.
/// </para>
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlComputedColumnFunctionPreprocess :
    BaseSearchAstDelegate<SqlFunctionExpr, PreProcessContext>
{
    /// <summary>
    /// The non-deterministic check runs before the user-defined check, so a built-in function that
    /// matches both is reported only with the datetime reason.
    /// </summary>
    protected override void Visit(SqlFunctionExpr node, PreProcessContext ctx)
    {
        var state = ctx.ComputedColumn;
        if (!state.IsInsideComputedColumn)
        {
            return;
        }

        if (state.PendingUnsupportedReasons.Count > 0)
        {
            return;
        }

        // Stop here so that a second reason is never added for the same node.
        if (IsNonDeterministicFunction(node, ctx, state))
        {
            return;
        }

        IsUserDefinedFunction(node, ctx, state);
    }

    protected virtual bool IsNonDeterministicFunction(SqlFunctionExpr node, PreProcessContext ctx, ComputedColumnPreProcessState state)
    {
        // A name that resolves to no symbol, or to a symbol that is not a scalar function, fails
        // this check and falls through to the user-defined check.
        var symbol = ctx.SymbolResolver.GetSymbol<IFunctionSymbol>(node.GetName());
        if (symbol is IScalarFunction scalarFunction && symbol.IsBuiltInElement && !scalarFunction.IsDeterministic)
        {
            // Every non-deterministic built-in function is reported with the datetime reason, not
            // only datetime functions.
            state.PendingUnsupportedReasons.Add(UnsupportedComputedColumnReason.NonDeterministicFunction);
            return true;
        }
        return false;
    }

    protected virtual bool IsUserDefinedFunction(SqlFunctionExpr node, PreProcessContext ctx, ComputedColumnPreProcessState state)
    {
        // The out value is discarded; only whether the function is user-defined matters here.
        if (!ctx.TypeSolver.IsUserDefinedFunction(node, key => ctx.SymbolResolver.GetSymbol(key), out _))
        {
            return false;
        }

        state.PendingUnsupportedReasons.Add(UnsupportedComputedColumnReason.UnsupportedExpression);
        return true;
    }
}
