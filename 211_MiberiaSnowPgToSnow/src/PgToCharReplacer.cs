/*
 * Rewrites two-argument TO_CHAR calls, choosing a path by what the first argument is. IsApplicable
 * accepts calls whose first argument resolves to a numeric or datetime type or is an interval
 * literal, or whose format argument is not a literal. NewNode then either flags a non-literal
 * format and keeps the call, or hands the input and format to ConvertToCharFunction. That method
 * sends typed datetime and numeric inputs through FormatTransformer with a matching format
 * provider, and attaches issue decorations to literal inputs it leaves unconverted. The type
 * checks resolve symbols through the context's SymbolResolver.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// The same delegate is registered under four dialect keys, so any change here affects all four
    /// conversions.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgToCharReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, PgToSnowContext>
    {
        /// <summary>
        /// Only calls with exactly this many arguments are handled, and the Arguments[1] lookups
        /// below rely on that.
        /// </summary>
        private const int ArgumentsListSize = 2;
        private const string FormatParameter = "format_string";

        /// <summary>
        /// A resolved first-argument type found in this set routes the call to the date format
        /// provider.
        /// </summary>
        private static HashSet<SqlType> datetimeTypes = new HashSet<SqlType>
        {
           SqlType.Date,
            SqlType.Timestamp,
            SqlType.Timetz,
            SqlType.TimeWithoutTimeZone,
        };

        private static HashSet<SqlType> numericTypes = new HashSet<SqlType>
        {
            SqlType.Int,
            (SqlType)Miberia.Pg.Sql.Ast.PgType.Int2,
            (SqlType)Miberia.Pg.Sql.Ast.PgType.Int4,
            SqlType.Int8,
            SqlType.Byteint,
            SqlType.Bigint,
            SqlType.Bigint,
            SqlType.Numeric,
        };

        /// <summary>
        /// Makes TO_CHAR function nodes the candidates passed to IsApplicable.
        /// </summary>
        protected override object SelectionKey => "TO_CHAR";

        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            // HasTwoArguments runs first, so the later checks that index Arguments[1] only run
            // when a second argument exists. Example: TO_CHAR(col) with one argument is rejected
            // here and left untouched.
            return HasTwoArguments(node) &&
                   (IsFirstArgumentNumericType(node, ctx) || IsFirstArgumentDatetime(node, ctx) || IsFirstArgumentInterval(node) || IsSecondArgumentNonLiteral(node));
        }

        private bool HasTwoArguments(SqlFunctionExpr node)
        {
            return node.ArgumentList.Arguments.Count == ArgumentsListSize;
        }

        private bool IsFirstArgumentNumericType(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            // A unary-plus expression counts as numeric even when its type isn't resolved;
            // otherwise the resolved type must be in PgToCharUtils' numeric set.
            SqlArgument argument = node.ArgumentList.Arguments[0] as SqlArgument;
            return argument?.Expr is SqlPositive || PgToCharUtils.IsFirstArgumentNumericType(node, ctx);
        }

        private bool IsFirstArgumentInterval(SqlFunctionExpr node)
        {
            // The as-cast with the null check makes a first argument that isn't a SqlArgument
            // yield false instead of throwing.
            SqlArgument argument = node.ArgumentList.Arguments.First as SqlArgument;
            return argument != null && argument.Expr is SqlIntervalLiteral;
        }

        private bool IsSecondArgumentNonLiteral(SqlFunctionExpr node)
        {
            // Any non-literal format, such as a column, makes the call applicable whatever the
            // first argument's type.
            return !(FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]) is SqlLiteralExpr);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            // A format known only at run time can't be mapped, so the call is kept as is, with a
            // left-side PartialFunctionFormatSupport note naming the format_string parameter.
            if (IsSecondArgumentNonLiteral(node))
            {
                var functionNode = node;
                EwiProcessor.AddEwiDecoration(functionNode, ctx, IssueName.PartialFunctionFormatSupport, CommentPos.Left, FormatParameter);
                return functionNode;
            }

            // If the first argument isn't a SqlArgument, the node comes back unchanged and
            // undecorated.
            return node.ArgumentList.Arguments.First is SqlArgument sqlArgument
                ? ConvertToCharFunction(node, ctx, sqlArgument)
                : node;
        }

        private SqlExpr ConvertToCharFunction(
            SqlFunctionExpr node,
            PgToSnowContext ctx,
            SqlArgument sqlArgument)
        {
            var inputExpression = sqlArgument.Expr;
            // The checks below run in order, so a resolved datetime or numeric type wins over the
            // literal-shape checks; only inputs with neither type reach the timestamp, interval
            // and default branches.
            var format = PgToCharUtils.ExtractFormat(node);

            // Handle different input types
            if (IsFirstArgumentDatetime(node, ctx))
            {
                var provider = new PgToCharDateFormatInformationProvider();
                return TransformWithProvider(inputExpression, format, ctx, provider);
            }
            else if (IsFirstArgumentNumericType(node, ctx))
            {
                var provider = new PgToCharNumericFormatInformationProvider();
                return TransformWithProvider(inputExpression, format, ctx, provider);
            }
            else if (inputExpression is SqlTimestampLiteral timestampLiteral)
            {
                // A timestamp literal keeps its original format string, so this branch always adds
                // a partial-support note.
                return ProcessTimestampLiteral(node, timestampLiteral, format, ctx);
            }
            else if (inputExpression is SqlIntervalLiteral)
            {
                // Interval literals are left unconverted; the call is flagged and marked as
                // transformed.
                return ProcessIntervalLiteral(node, format, ctx);
            }
            else
            {
                return ProcessDefaultLiteral(node, format, ctx);
            }
        }

        /// <summary>
        /// PgToCharUtils rebuilds the first argument only for a PgTimestampLiteral; either way the
        /// returned node gets a right-side note with the unquoted format.
        /// </summary>
        private SqlFunctionExpr ProcessTimestampLiteral(SqlFunctionExpr node, SqlTimestampLiteral timestampLiteral, string format, PgToSnowContext ctx)
        {
            var timestampNode = PgToCharUtils.TranformSqlTimestampLiteralNode(node, ctx, timestampLiteral);
            AddEwi(timestampNode, IssueName.FormattingValuePartiallySupported, LiteralEmitterUtils.RemoveQuotes(format), ctx);
            return timestampNode;
        }

        private SqlFunctionExpr ProcessIntervalLiteral(SqlFunctionExpr node, string format, PgToSnowContext ctx)
        {
            // The status is set on ctx.OriginalNode rather than on the returned node, and the cast
            // requires that original node to be a SqlFunctionExpr.
            AddEwi(node, IssueName.PartialFunctionConversion, format, ctx);
            ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            return node;
        }

        private SqlFunctionExpr ProcessDefaultLiteral(SqlFunctionExpr node, string format, PgToSnowContext ctx)
        {
            // Catch-all for inputs that don't resolve to datetime or numeric and aren't timestamp
            // or interval literals; the call text is kept and flagged with the unquoted format.
            AddEwi(node, IssueName.FormattingValuePartiallySupported, LiteralEmitterUtils.RemoveQuotes(format), ctx);
            ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            return node;
        }

        private void AddEwi(SqlExpr node, IssueName issueName, string format, PgToSnowContext ctx)
        {
            // Ties the decoration to both the node and ctx.OriginalNode and places it to the right
            // of the node.
            EwiProcessor.AddEwiDecoration(node, ctx.OriginalNode, ctx, issueName, CommentPos.Right, format);
        }

        private SqlExpr TransformWithProvider(
            SqlExpr inputExpression,
            string format,
            PgToSnowContext context,
            IToCharFormatTransformationsInformationProvider provider)
        {
            // The check uses the source format, and the transformation below runs whatever it
            // finds; a hit only adds a right-side note to the transformed expression.
            bool hasUnsupportedFormatElements = FormatTransformer.HasUnsupportedFormatElements(format, provider);
            var toCharExpression = FormatTransformer.TransformFormat(format, inputExpression, provider, context, false, false);

            if (hasUnsupportedFormatElements)
            {
                AddEwi(toCharExpression, IssueName.FormattingValuePartiallySupported, LiteralEmitterUtils.RemoveQuotes(format), context);
            }

            return toCharExpression;
        }

        private bool IsFirstArgumentDatetime(SqlFunctionExpr node, PgToSnowContext context)
        {
            var firstArgument = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First);
            // An expression whose type can't be resolved gives a null type, which makes the check
            // false.
            var type = PgTypeSolver.Instance.GetType(
                firstArgument,
                key => context.SymbolResolver.GetSymbol(key));

            return type != null && datetimeTypes.Contains(type.Value);
        }
    }
}
