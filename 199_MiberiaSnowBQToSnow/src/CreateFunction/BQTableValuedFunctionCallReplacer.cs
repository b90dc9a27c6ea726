/*
 * Rewrites BigQuery table-valued function calls for Snowflake and is exported for composition
 * under the "BQ->Snow" key. The injected common replacer decides whether a node applies and builds
 * the final call. This class only supplies the adjusted argument list, with a null second
 * argument. Any argument whose parameter is declared with the any type is wrapped in TO_VARIANT,
 * so Snowflake receives a VARIANT value there.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow.CreateFunction;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQTableValuedFunctionCallReplacer : SingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableValuedFunctionCall, BQToSnowContext>
{
    readonly TableValuedFunctionCallCommonReplacer CommonReplacer;

    [ImportingConstructor]
    public BQTableValuedFunctionCallReplacer(TableValuedFunctionCallCommonReplacer commonReplacer)
    {
        CommonReplacer = commonReplacer;
    }

    protected override bool IsApplicable(SqlTableValuedFunctionCall node, BQToSnowContext context) =>
        CommonReplacer.IsApplicable(node, context);

    protected override SqlTableValuedFunctionCall NewNode(SqlTableValuedFunctionCall node, BQToSnowContext ctx) =>
        CommonReplacer.EmitSfTableValuedFunctionCall(node, null, ProcessAnyTypeArguments(node, ctx));

    SqlArgumentList ProcessAnyTypeArguments(SqlTableValuedFunctionCall node, BQToSnowContext ctx)
    {
        var parameterList = SymbolUtils.GetFunctionParameterSymbols(ctx, node);
        // When no parameter has the any type, the original argument list is returned unchanged and
        // no new nodes are built.
        if (!parameterList.Any(column => column.Type == SqlType.AnyType))
        {
            return node.ArgumentList;
        }

        // Zip pairs arguments with parameters by position and stops at the shorter of the two
        // sequences. For example, with parameters (INT64, ANY) the call f(1, x) becomes f(1,
        // TO_VARIANT(x)).
        var args = node.ArgumentList.Arguments
            .Zip(parameterList, (argument, parameter) =>
                parameter.Type != SqlType.AnyType
                    ? argument
                    : EmitToVariantFunction(argument))
            .ToList();

        return Sql
            .ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(args));
    }

    SqlArgumentBase EmitToVariantFunction(SqlArgumentBase argument)
    {
        // Wraps the argument node itself as the single argument of a TO_VARIANT call, then wraps
        // that call back into an argument node.
        var arg = Sql
            .FunctionExpr(
                Sql.SingleNameExpr("TO_VARIANT"),
                Sql
                    .ArgumentList(new List<SqlArgumentBase> { argument }));
        return Sql
            .Argument(arg);
    }
}
