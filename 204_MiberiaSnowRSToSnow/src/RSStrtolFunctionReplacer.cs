/*
 * Rewrites two-argument STRTOL calls. When the base is a literal 10 or 16 and the digit count can
 * be read from the code, the call becomes TO_NUMBER(value, format). The format is a run of 'X' or
 * '9' as long as a literal value, or as long as the integer length given to LEFT, RIGHT or
 * SUBSTRING. Every other shape goes to the deployment-local STRTOL_UDF instead. On that path a
 * CRC32 first argument is rewrapped through RSCrc32Udf.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.RS.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSStrtolFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
    {
        /// <summary>
        /// Function names are matched case-insensitively, so "left" and "Right" also qualify.
        /// </summary>
        private static readonly HashSet<string> LeftAndRightFunctions =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "LEFT", "RIGHT" };

        private const int BASE_BINARY = 2;
        private const int BASE_OCTAL = 8;
        private const int BASE_DECIMAL = 10;
        private const int BASE_HEXADECIMAL = 16;
        private const int LEFT_AND_RIGHT_FUNCTION_ARGUMENT_COUNT = 2;
        private const int SUBSTRING_FUNCTION_ARGUMENT_COUNT = 3;

        /// <summary>
        /// Ties this delegate to calls keyed STRTOL, the same key the hex-prefixed replacer uses.
        /// </summary>
        protected override object SelectionKey => "STRTOL";

        /// <summary>
        /// Uses OverrideAll, while RSStrtolHexPrefixedLiteralReplacer uses Lowest for the same key.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // A missing argument list or argument sequence makes the null-conditional chain yield
            // null, so the call is not applicable. Only exactly two arguments (value, base) pass.
            return node.ArgumentList?.Arguments?.Count == LEFT_AND_RIGHT_FUNCTION_ARGUMENT_COUNT;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            Sequence<SqlArgumentBase, SqlComma> argumenList = node.ArgumentList.Arguments;
            // With exactly two arguments, First is the value and Last is the base. Both are read
            // as SqlArgument.
            var value = ((SqlArgument)argumenList.First).Expr;
            var baseArg = ((SqlArgument)argumenList.Last).Expr as SqlLiteralExpr;
            if (baseArg == null)
            {
                // A base that is not a literal, such as a column or an expression, cannot pick a
                // format, so the UDF handles it.
                return ReplaceStrtolWithUdf(node, ctx);
            }

            // The base may be written quoted or unquoted; a non-numeric base such as a column
            // falls back to the UDF, as does any base other than 10 or 16.
            var baseString = LiteralEmitterUtils.RemoveQuotes(baseArg.Literal.Text);
            if (!int.TryParse(baseString, out int baseValue) ||
                (baseValue != BASE_DECIMAL && baseValue != BASE_HEXADECIMAL))
            {
                return ReplaceStrtolWithUdf(node, ctx);
            }

            if (value is SqlLiteralExpr literalValue)
            {
                // The digit count is the literal's length without quotes. For example,
                // STRTOL('1A2', 16) gives TO_NUMBER('1A2', 'XXX') and STRTOL('123', 10) gives
                // TO_NUMBER('123', '999').
                return ReplaceStrtolWithToNumberWhenLiteral(node, ctx, baseValue,
                   LiteralEmitterUtils.RemoveQuotes(literalValue.Literal.Text).Length);
            }

            if (value is SqlFunctionExpr functionValue)
            {
                // The name is read in qualified form and compared against the bare names LEFT,
                // RIGHT and SUBSTRING.
                string functionName = FunctionArgumentUtils.GetFunctionName(functionValue, NameFormat.Qualified);
                int argumentCount = functionValue.ArgumentList.Arguments.Count;
                bool isLeftOrRightWithTwoArguments =
                    LeftAndRightFunctions.Contains(functionName) && argumentCount == LEFT_AND_RIGHT_FUNCTION_ARGUMENT_COUNT;
                bool isSubstringWithThreeArguments =
                    (functionName.Equals("SUBSTRING", StringComparison.OrdinalIgnoreCase) &&
                     argumentCount == SUBSTRING_FUNCTION_ARGUMENT_COUNT);

                if (!isLeftOrRightWithTwoArguments && !isSubstringWithThreeArguments)
                {
                    return ReplaceStrtolWithUdf(node, ctx);
                }

                // The length operand is the last argument of each accepted shape: the count of
                // LEFT/RIGHT, or the third argument of SUBSTRING.
                SqlArgumentBase operandArgument = isSubstringWithThreeArguments
                    ? functionValue.ArgumentList.Arguments[2]
                    : functionValue.ArgumentList.Arguments[1];

                // The length must be a numeric literal that parses as int. For example,
                // STRTOL(LEFT(col, 4), 16) becomes TO_NUMBER(LEFT(col, 4), 'XXXX'). A column or
                // expression length goes to the UDF.
                if (operandArgument is SqlArgument operandSqlArgument &&
                    operandSqlArgument.Expr is SqlSignedNumericLiteral numericLiteral &&
                    int.TryParse(numericLiteral.Literal.Text, out int length))
                {
                    return ReplaceStrtolWithToNumberWhenFunction(node, ctx, baseValue, length);
                }
                else
                {
                    return ReplaceStrtolWithUdf(node, ctx);
                }
            }
            else
            {
                return ReplaceStrtolWithUdf(node, ctx);
            }
        }

        /// <summary>
        /// Builds a TO_NUMBER format of `length` repeated characters. Base 16 uses 'X' and bases
        /// 10, 8 and 2 use '9', so (16, 3) gives "XXX" and (10, 4) gives "9999". Any other base
        /// falls to 'X'.
        /// </summary>
        private string CreateFormatString(int baseValue, int length)
        {
            char fillingCharacter = baseValue switch
            {
                BASE_HEXADECIMAL => 'X',
                BASE_DECIMAL => '9',
                BASE_OCTAL => '9',
                BASE_BINARY => '9',
                _ => 'X'
            };
            return new string(fillingCharacter, length);
        }

        /// <summary>
        /// Keeps the original value argument as it is, swaps the name to TO_NUMBER and replaces the
        /// base with the format literal. node.Copy builds the result node.
        /// </summary>
        private SqlFunctionExpr ReplaceStrtolWithToNumberWhenLiteral(SqlFunctionExpr node, RSToSnowContext ctx, int baseValue, int length)
        {
            SqlSingleNameExpr toNumberFunctionName = Sql.SingleNameExpr("TO_NUMBER");
            string formatString = CreateFormatString(baseValue, length);
            var arguments = Sql.ArgumentList(new SqlArgumentBase[]
            {
                node.ArgumentList.Arguments.First,
                Sql.Argument(Sql.LiteralExpr(formatString))
            });
            return node.Copy(toNumberFunctionName, arguments, ctx);
        }

        /// <summary>
        /// Builds the same TO_NUMBER shape as the literal case. Here `length` comes from the
        /// LEFT/RIGHT/SUBSTRING length literal, not from the value's text.
        /// </summary>
        private SqlFunctionExpr ReplaceStrtolWithToNumberWhenFunction(SqlFunctionExpr node, RSToSnowContext ctx, int baseValue, int length)
        {
            SqlSingleNameExpr toNumberFunctionName = Sql.SingleNameExpr("TO_NUMBER");
            string formatString = CreateFormatString(baseValue, length);
            var arguments = Sql.ArgumentList(new SqlArgumentBase[]
            {
                node.ArgumentList.Arguments.First,
                Sql.Argument(Sql.LiteralExpr(formatString))
            });
            return node.Copy(toNumberFunctionName, arguments, ctx);

        }

        /// <summary>
        /// Routes the call to STRTOL_UDF through the context's UdfManager, passing the argument
        /// list after any CRC32 rewrap.
        /// </summary>
        private SqlFunctionExpr ReplaceStrtolWithUdf(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            var replacedArgumentList = WrapCrc32ArgumentForStrtolUdf(node.ArgumentList, ctx);
            return ctx.UdfManager.GetDeploymentLocalUdfInvocation(
                node,
                "STRTOL_UDF",
                replacedArgumentList,
                ctx
            );
        }

        /// <summary>
        /// Rewrite rule: STRTOL(CRC32(x), 16) -> STRTOL_UDF(RS_CRC32_UDF(x), 16)
        /// </summary>
        private SqlArgumentList WrapCrc32ArgumentForStrtolUdf(SqlArgumentList argumentList, RSToSnowContext ctx)
        {
            // The argument list is returned unchanged unless its first entry is a plain argument
            // holding a CRC32 or CRC32_UDF call.
            if (argumentList.Arguments.First is not SqlArgument firstArgument)
            {
                return argumentList;
            }

            if (firstArgument.Expr is not SqlFunctionExpr firstFunctionExpr)
            {
                return argumentList;
            }

            string firstFunctionName = FunctionArgumentUtils.GetFunctionName(
                firstFunctionExpr,
                NameFormat.Qualified);
            bool isCrc32Call = firstFunctionName.Equals("CRC32", StringComparison.OrdinalIgnoreCase);
            bool isCrc32UdfCall = firstFunctionName.Equals("CRC32_UDF", StringComparison.OrdinalIgnoreCase);

            if (!isCrc32Call && !isCrc32UdfCall)
            {
                return argumentList;
            }

            // A call already named CRC32_UDF is kept as is. Only a plain CRC32 call is passed to
            // RSCrc32Udf.Invoke.
            SqlFunctionExpr wrappedFirstArgument = isCrc32UdfCall
                ? firstFunctionExpr
                : RSCrc32Udf.Invoke(firstFunctionExpr, ctx);

            // The rebuilt list has just the wrapped value and the original base. This suffices
            // because IsApplicable admitted only two-argument calls.
            return Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(wrappedFirstArgument),
                argumentList.Arguments.Last
            });
        }
    }
}
