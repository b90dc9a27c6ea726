/*
 * ROWIDTOCHAR matches only when the conversion service enables row-id conversion, the call has
 * exactly one argument, and that argument is a converted locator. An argument counts as a
 * converted locator when, after one inner expression is unwrapped, it is the row uid expression
 * itself. It also counts when it carries a locator target table that the registry check says
 * requires one. NewNode swaps only the function name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Replaces Oracle ROWIDTOCHAR calls over converted locator columns with TO_VARCHAR.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraRowIdToCharReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
{
    /// <summary>
    /// Both dependencies arrive through the importing constructor, and EnableRowIdConversion is
    /// checked first on every match.
    /// </summary>
    private readonly OraConversionService conversionService;

    private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

    [ImportingConstructor]
    public OraRowIdToCharReplacer(
        OraConversionService conversionService,
        RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
    {
        this.conversionService = conversionService;
        this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
    }

    protected override object SelectionKey => "ROWIDTOCHAR";

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        if (!this.conversionService.EnableRowIdConversion ||
            node.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        var argument = FunctionArgumentUtils.GetArgumentAt(node, 0);
        // GetArgumentAt may return null, in which case the lookup is skipped and
        // IsConvertedLocatorArgument returns false.
        var argumentExpression = argument == null ? null : FunctionArgumentUtils.GetExpression(argument);
        return IsConvertedLocatorArgument(argumentExpression, context);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("TO_VARCHAR")),
            node.ArgumentList);
    }

    private bool IsConvertedLocatorArgument(SqlExpr expr, OraToSnowContext ctx)
    {
        if (expr == null)
        {
            return false;
        }

        // When GetSingleInnerExpr returns null, the expression itself is tested.
        var unwrappedExpression = expr.GetSingleInnerExpr() ?? expr;
        if (OraRowIdConversionUtils.IsScRowUidExpr(unwrappedExpression))
        {
            return true;
        }

        // The target table is emitted as an SQL name for the registry check, and an expression
        // without that decoration does not match.
        var targetTable = OraDecorations.GetRowIdLocatorTargetTable(unwrappedExpression, ctx.ItemInstance);
        return targetTable != null &&
               OraRowIdConversionUtils.RequiresScRowUid(CommonUtils.EmitSqlName(targetTable), ctx, this.rowIdLocatorTablesRegistry);
    }
}
