/*
 * Rewrites three-argument ROUND calls, whose third argument picks rounding when zero and
 * truncation otherwise. Both output forms drop the third argument and keep the first two. A
 * numeric literal third argument is settled at conversion time. Any other third argument produces
 * an IFF that tests it against zero at run time.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using ExtendedAstDelegate = Miberia.Snow.TSqlToSnow.TSqlSingleReplaceAstDelegate<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Handle <c>ROUND</c> T-SQL function:
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlRoundFunctionReplacer : ExtendedAstDelegate
{
    private const string RoundFunctionName = "ROUND";
    private const int ThreeArguments = 3;

    public override PriorityLevel SCPriority { get; } = PriorityLevel.High;

    protected override object SelectionKey { get; } = RoundFunctionName;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Two-argument ROUND is left as it is; only the three-argument form is rewritten.
        return node.ArgumentList.Arguments.Count == ThreeArguments;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Firstly we get the arguments
        SqlArgumentBase firstArgument = FunctionArgumentUtils.GetArgumentAt(node, 0);
        SqlArgumentBase secondArgument = FunctionArgumentUtils.GetArgumentAt(node, 1);
        SqlArgumentBase thirdArgument = FunctionArgumentUtils.GetArgumentAt(node, 2);

        // The same two-argument list serves every result form below.
        List<SqlArgumentBase> argumentList = [firstArgument, secondArgument];
        SqlArgumentList rebuiltArgumentList = Sql.ArgumentList(argumentList);

        // For example, `ROUND(1.25, 1, 1)` becomes `TRUNC(1.25, 1)`, and `ROUND(1.25, 1, 0)`
        // becomes `ROUND(1.25, 1)`.
        if (thirdArgument is SqlArgument { Expr: SqlSignedNumericLiteral numericLiteral })
        {
            // The zero case is matched on the literal's text "0"; any other text takes the TRUNC
            // form.
            if (numericLiteral.Literal.Text.Equals("0"))
            {
                return node.Copy(null, rebuiltArgumentList, ctx);
            }

            return node.Copy(Sql.SingleNameExpr((SqlIdent)"TRUNC"), rebuiltArgumentList, ctx);
        }

        // For a non-literal flag, `ROUND(x, 1, @f)` becomes `IFF(@f = 0, ROUND(x, 1), TRUNC(x,
        // 1))`.
        SqlFunctionExpr trueNode = node.Copy(null, rebuiltArgumentList, null);
        SqlFunctionExpr falseNode = node.Copy(Sql.SingleNameExpr((SqlIdent)"TRUNC"), rebuiltArgumentList, ctx);
        // This cast assumes the third argument is a plain SqlArgument carrying an expression.
        SqlEql newCondition = Sql.Eql(((SqlArgument)thirdArgument).Expr,
            Sql.SignedNumericLiteral(Sql.Literal(0)));

        List<SqlArgumentBase> iffArgumentsList =
        [
            Sql.Argument(newCondition),
            Sql.Argument(trueNode),
            Sql.Argument(falseNode)
        ];

        return node.Copy(Sql.SingleNameExpr((SqlIdent)"IFF"), Sql.ArgumentList(iffArgumentsList), ctx);
    }
}
