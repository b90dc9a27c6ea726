/*
 * Plugs BigQuery FORMAT_TIME into the shared format-to-TO_CHAR conversion of
 * BaseFormatTypeReplacer by supplying the argument positions, the format-mapping provider and the
 * applicability test. The format comes first and the value last. A call qualifies only with
 * exactly two arguments, and then either when its value is typed TIME or when
 * IsFormatArgumentNonLiteral holds.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.BQ.SymbolTable;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQFormatTimeReplacer : BaseFormatTypeReplacer<BQToSnowContext>
{
    private const int ArgumentsListSize = 2;

    protected override object SelectionKey => "FORMAT_TIME";
    protected override string FormatParameter => "format_string";

    protected override bool ValidateFunctionCondition(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        // IsFormatArgumentNonLiteral gives a second way in when the value's type check fails.
        return HasTwoArguments(node)
            && (CheckArgumentDataType(node, ctx) || IsFormatArgumentNonLiteral(node));
    }

    protected override SqlArgumentBase GetFormatArgument(Sequence<SqlArgumentBase, SqlComma> arguments) => arguments.First;
    protected override SqlArgumentBase GetExpressionValueArgument(Sequence<SqlArgumentBase, SqlComma> arguments) => arguments.Last;
    
    protected override IToCharFormatTransformationsInformationProvider GetCharFormatTransformationsInformationProvider()
    {
        return new BQToCharDateFormatInformationProvider();
    }

    protected override bool CheckArgumentDataType(SqlFunctionExpr node, BQToSnowContext context)
    {
        var valueExpression = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.Last);
        // A TIME literal is accepted without asking the type solver.
        if (valueExpression is SqlTimeLiteral)
        {
            return true;
        }

        // Other expressions are typed through the context's symbol resolver, so a column declared
        // TIME also passes.
        var valueExpressionType = BQTypeSolver.Instance.GetType(valueExpression, key => context.SymbolResolver.GetSymbol(key));

        return valueExpressionType == AnsiSql.AST.SqlType.Time;
    }

    private bool HasTwoArguments(SqlFunctionExpr node) => node.ArgumentList.Arguments.Count == ArgumentsListSize;
}
