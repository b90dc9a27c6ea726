/*
 * Builds the Snowflake rewrite for the BigQuery CODE_POINTS_TO_STRING call, reached when the base
 * replacer matches a function expression by SelectionKey. NewNode takes the first argument from a
 * copy of the original argument list and assembles three nested pieces: a CHR over the lambda
 * value, a CONCAT of the accumulator with that character, and a REDUCE that folds the code points
 * starting from an empty character value. The lambda parameter names are shared constants, so the
 * declared parameters and their uses inside the body always match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Replaces the BigQuery function <c>CODE_POINTS_TO_STRING(codepoints)</c>
    /// with a Snowflake equivalent based on <c>REDUCE</c> + <c>CHR</c> + <c>CONCAT</c>.
    ///
    /// BigQuery example:
    /// <code>
    /// CODE_POINTS_TO_STRING([72, 101, 108, 108, 111])
    /// </code>
    ///
    /// Generated Snowflake code:
    /// <code>
    /// REDUCE([72, 101, 108, 108, 111], '', (acc, val) -> CONCAT(acc, CHR(val)))
    /// </code>
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQCodePointsToStringReplacer
        : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// Shared Snowflake-specific node factory, used here only to build the arrow lambda that
        /// the ANSI Sql factory does not produce.
        /// </summary>
        private static readonly Miberia.SnowFlake.Sql.Ast.SfEmit Sf
            = Miberia.SnowFlake.Sql.Ast.SfEmit.Instance;

        /// <summary>
        /// Both constants are used in the lambda's parameter list and in its body, so renaming one
        /// keeps the declaration and the reference together.
        /// </summary>
        private const string AccumulatorParameter = "acc";
        private const string ValueParameter = "val";

        protected override object SelectionKey => "CODE_POINTS_TO_STRING";

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // The code-point argument is taken from this copy, not from node itself, before it is
            // placed in the new REDUCE call.
            SqlArgumentList arguments = node.ArgumentList.Copy(null, ctx);
            // With no arguments there is nothing to fold, so null is returned instead of a
            // replacement.
            if (arguments == null || arguments.Arguments.Count < 1) return null;

            // Only the first argument is used; any further arguments are dropped from the
            // generated REDUCE.
            SqlArgumentBase codePointsArg = arguments.Arguments[0];
            // The seed is the literal '' cast to the character type rather than a bare literal, so
            // REDUCE starts from a typed empty string.
            SqlCastSpecification initialValue = Sql.CastSpecification(
                Sql.CastOperand(Sql.LiteralExpr(Sql.Literal("''", LiteralKind.String))),
                Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Character))));

            // Turns each code point into one character; for example, val = 72 gives 'H'.
            SqlFunctionExpr joinFn = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"CHR"),
                Sql.ArgumentList(new List<SqlArgumentBase>() {
                    Sql.Argument(Sql.SingleNameExpr((SqlIdent)ValueParameter))
                }));

            // Appends that character to the running result, so [72, 105] goes '' to 'H' to 'Hi'.
            SqlFunctionExpr concatFn = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"CONCAT"),
                Sql.ArgumentList(new List<SqlArgumentBase>() {
                    Sql.Argument(Sql.SingleNameExpr((SqlIdent)AccumulatorParameter)),
                    Sql.Argument(joinFn)
                }));

            // Arrow lambda (acc, val) -> CONCAT(acc, CHR(val)); the two names are joined by commas
            // as built by Sequence.Create.
            SfLambdaExpression lambdaExpr = Sf.LambdaArrowExpression(
                Sequence.Create<SqlExpr, SqlComma>(
                    new List<SqlExpr>() {
                        Sql.SingleNameExpr((SqlIdent)AccumulatorParameter),
                        Sql.SingleNameExpr((SqlIdent)ValueParameter)
                    },
                    null,
                    false),
                concatFn);

            // Argument order matters: array first, then seed, then lambda, matching REDUCE(array,
            // initial, lambda).
            SqlFunctionExpr reduceFn = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"REDUCE"),
                Sql.ArgumentList(new List<SqlArgumentBase>() {
                    codePointsArg,
                    Sql.Argument(initialValue),
                    Sql.Argument(lambdaExpr)
                }));

            return reduceFn;
        }
    }
}
