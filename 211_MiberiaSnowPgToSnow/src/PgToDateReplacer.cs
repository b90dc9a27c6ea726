/*
 * Rewrites TO_DATE calls that have at least two arguments. A third argument that is a false
 * literal turns the call into TRY_TO_DATE over a string form of the first argument; any other
 * third argument is dropped. The call then goes through a fixed sequence. A non-literal format is
 * flagged and the original node returned; otherwise a RedShift format rewrite from PgToCharUtils
 * is tried. If that does not apply, a format that fails PgToCharUtils' validity checks gets a
 * partial-support note.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.PgToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgToDateReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr,PgToSnowContext>
    {
        private const string ToDate = "TO_DATE";
        private const string TryToDate = "TRY_TO_DATE";
        private const string FormatParameter = "format_string";
        private const int FirstParameter = 0;
        private const int SecondParameter = 1;
        private const int ThirdParameter = 2;
        /// <summary>
        /// Only a call with exactly this many arguments takes the three-argument branch in NewNode;
        /// other counts keep the node as is before the format checks.
        /// </summary>
        private const int MaxParameters = 3;

        protected override object SelectionKey => ToDate;

        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context)
        {
            // HasArgument tests both the count and a null entry. Example: TO_DATE(x) has one
            // argument and is not applicable.
            var firstParamExists = HasArgument(node, 0);
            var secondParamExists = HasArgument(node, 1);
            return FunctionArgumentUtils.GetFunctionName(node).Equals(ToDate, StringComparison.OrdinalIgnoreCase)
                   && firstParamExists
                   && secondParamExists;
        }

        private bool HasArgument(SqlFunctionExpr node, int index)
        {
            return node.ArgumentList.Arguments.Count >= index + 1
                   && node.ArgumentList.Arguments[index] is not null;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            SqlFunctionExpr functionNode;
            // The format is read from the original node before any rewrite and is used only in the
            // partial-support note.
            var format = FunctionArgumentUtils.ExtractLiteralArgument(node, SecondParameter);
            if (node.ArgumentList.Arguments.Count == MaxParameters)
            {
                if (PgAddAndToDateUtils.IsFalseLiteral(node.ArgumentList.Arguments[ThirdParameter]))
                {
                    // PgAddAndToDateUtils turns the first argument into string text, which becomes
                    // a new literal. The original format argument is reused and the false third
                    // argument is dropped.
                    var argumentList = CreateNewArgumentList(PgAddAndToDateUtils.GetArgumentToString(node.ArgumentList.Arguments[0]), node.ArgumentList.Arguments[1]);
                    // The conversion note is attached to the left of the new first argument, not
                    // to the function.
                    EwiProcessor.AddEwiDecoration(argumentList.Arguments[0], ctx, IssueName.ToDateConvertedToTryToDate, CommentPos.Left);

                    //original node is sqlFunctionExpr and the "TRY_TO_DATE" function needs to be replaced.
                    functionNode = Sql.FunctionExpr(
                            Sql.SingleNameExpr(Sql.Ident(TryToDate)),
                            argumentList);
                }
                else
                {
                    // Keeps only the first two arguments, so the rewritten call has two arguments.
                    var argumentList = CreateDefaultArgumentList(node);
                    functionNode = node.Copy(null, argumentList, ctx);
                }
            }
            else
            {
                functionNode = node;
            }

            // Checks the original node's second argument. On a hit, the unmodified node is
            // returned with a left-side PartialFunctionFormatSupport note.
            if (IsSecondArgumentNonLiteral(node))
            {
                functionNode = node;
                EwiProcessor.AddEwiDecoration(functionNode, ctx, IssueName.PartialFunctionFormatSupport, CommentPos.Left, FormatParameter);
                return functionNode;
            }
            // Both branches above leave functionNode with two arguments, so GetLiteralExpr inside
            // this call can read its format. A successful rewrite is returned without the validity
            // check below.
            if (PgToCharUtils.TryTransformRedshiftDateTimeFormat(functionNode, ctx, out var transformed))
            {
                return transformed;
            }
            if (PgToCharUtils.IsInvalidFormat(node))
            {
                // The note goes to the right of the call and carries the unquoted format; the call
                // itself is not changed.
                EwiProcessor.AddEwiDecoration(functionNode, ctx.OriginalNode, ctx, IssueName.FormattingValuePartiallySupported, CommentPos.Right, format.RemoveQuotes());
                return functionNode;
            }
            else
            {
                return functionNode;
            }
        }

        private bool IsSecondArgumentNonLiteral(SqlFunctionExpr node) => !(FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[SecondParameter]) is SqlLiteralExpr);

        /// <summary>
        /// Builds a two-argument list: the new date text as a literal, then the original format
        /// argument as passed.
        /// </summary>
        private static SqlArgumentList CreateNewArgumentList(string newDate, SqlArgumentBase originalArgument)
        {
            return Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(newDate))),
                originalArgument,
            });
        }

        private static SqlArgumentList CreateDefaultArgumentList(SqlFunctionExpr node)
        {
            return Sql.ArgumentList(new List<SqlArgumentBase> { node.ArgumentList.Arguments[FirstParameter], node.ArgumentList.Arguments[SecondParameter] });
        }
    }
}
