using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Decorates each SQL expression inside a multi-statement table function
/// with its resolved <see cref="SqlSymbolType"/>, the scope path of the
/// symbol resolver and, for divisions, whether the division is integer-typed.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public sealed class TSqlTableFunctionInScopeTypePreProcess
    : BaseSearchAstDelegate<SqlExpr, TSqlPreProcessContext>
{
    private static readonly TSqlMappings Mappings = new();

    protected override bool IsApplicable(SqlExpr node, TSqlPreProcessContext ctx)
    {
        // Only expressions whose nearest enclosing function is a multi-statement table function
        // are decorated.
        return ctx.IsInsideFunction
                && ctx.GetParents().FirstOfType<SqlCreateFunction>(ctx) is { } function
                && TSqlTableFunctionBodyShape.IsMultiStatementTableFunction(function);
    }

    protected override void EnterNodeLogic(SqlExpr node, TSqlPreProcessContext ctx)
    {
        // Resolved with the function-scope configuration.
        Func<ISymbolKey, ISymbol> symbolResolver =
            TSqlDerivedColumnSymbolResolver.Create(ctx, TSqlTypeSolver.Instance);
        // A null type leaves the source-type decoration set to null rather than skipped.
        SqlSymbolType sqlSymbolType = TSqlTypeSolver.Instance.GetType(node, symbolResolver, null, true);

        TSqlDecorations.SetTableFunctionSourceType(node, ctx.ItemInstance, sqlSymbolType?.Value);

        // The scope path is recorded only when one can be captured from the current resolver.
        string scopePath = TSqlTableFunctionScopePath.Capture(ctx.SymbolResolver);
        if (scopePath != null)
        {
            TSqlDecorations.SetTableFunctionScopePath(node, ctx.ItemInstance, scopePath);
        }

        // Records whether a division has integer-typed operands.
        if (node is SqlDiv division)
        {
            // Recorded for every division, true or false, so later stages can tell integer-typed
            // divisions apart from those that were never examined.
            bool integerDivision = TSqlIntegerDivisionUtils.IsIntegerTypedDivision(division, ctx, Mappings);
            TSqlDecorations.SetTableFunctionIntegerDivision(division, ctx.ItemInstance, integerDivision);
        }

        base.EnterNodeLogic(node, ctx);
    }
}
