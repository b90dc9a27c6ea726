/*
 * Rewrites T-SQL TRY_CONVERT and TRY_CAST calls into Snowflake forms. IsApplicable checks the
 * argument shape of each spelling, and NewNode reads the same shape back with unchecked casts, so
 * the two must stay in step. A numeric source going to a datetime target is classified first.
 * Otherwise TransformOrKeep either keeps the node or hands off to TransformFunction, which maps
 * the target type to a conversion call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Converts a <c>TRY_CONVERT</c>/<c>TRY_CAST</c> call into Snowflake conversion
    /// functions. String, variant and geography targets map to their <c>TO_*</c>
    /// function; other targets become a <c>TRY_CAST</c> over <c>TO_VARCHAR</c>.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlTryConvertCastFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        private const string TryConvert = "TRY_CONVERT";
        private const string TryCast = "TRY_CAST";

        /// <summary>
        /// Keys are compared case-insensitively, so a target named varchar maps the same way as
        /// VARCHAR.
        /// </summary>
        private static readonly Dictionary<string, string> FunctionMapping = new(StringComparer.OrdinalIgnoreCase)
        {
            { "VARCHAR", "TO_VARCHAR" },
            { "CHAR", "TO_CHAR" },
            { "VARIANT", "TO_VARIANT" },
            { "GEOGRAPHY", "TO_GEOGRAPHY" },
        };


        protected override object[] GetSelectionKeys()
        {
            return [TryConvert, TryCast];
        }

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Any name node other than TSqlSingleNameExpr is rejected, which NewNode's cast of
            // node.Name relies on.
            if (node.Name is not TSqlSingleNameExpr funcName)
            {
                return false;
            }

            var name = funcName.GetName();
            if (name.Equals(TryConvert, StringComparison.OrdinalIgnoreCase))
            {
                // TRY_CONVERT(type, value[, style]) needs at least two arguments with the data
                // type first; extra arguments pass this check, but only the first two are read.
                return node.ArgumentList.Arguments.Count >= 2 &&
                       node.ArgumentList.Arguments.First is TSqlDataTypeArgument &&
                       node.ArgumentList.Arguments[1] is SqlArgument;
            }

            if (name.Equals(TryCast, StringComparison.OrdinalIgnoreCase))
            {
                // TRY_CAST(value AS type) arrives as one composite argument whose first
                // post-argument carries the target type.
                return node.ArgumentList.Arguments.First is SqlCompositeArgument composite &&
                       composite.PostArguments.First is TSqlAsDataTypePostArgument &&
                       composite.Argument!.Value is SqlArgument;
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var funcName = (TSqlSingleNameExpr)node.Name;
            var isTryConvert = funcName.GetName().Equals(TryConvert, StringComparison.OrdinalIgnoreCase);
            SqlDataType typeTarget;
            SqlArgument expr;
            int sourceOperandIndex;

            if (isTryConvert)
            {
                var aux = (TSqlDataTypeArgument)node.ArgumentList.Arguments.First;
                var innerArg = (SqlArgument)node.ArgumentList.Arguments[1];
                typeTarget = aux.DataType;
                expr = innerArg;
                sourceOperandIndex = 1;
            }
            else
            {
                var aux = (SqlCompositeArgument)node.ArgumentList.Arguments.First;
                var dataType = (TSqlAsDataTypePostArgument)aux.PostArguments.First;
                var innerArg = (SqlArgument)aux.Argument!.Value;
                typeTarget = dataType.Type;
                expr = innerArg;
                sourceOperandIndex = 0;
            }

            // The index gives the value's position in the original call: 1 after TRY_CONVERT's
            // type argument, 0 for TRY_CAST's only argument.
            var sourceOperand = TSqlNumericToDatetimeConversion.GetSourceOperand(ctx, sourceOperandIndex);
            if (sourceOperand is not null &&
                TSqlNumericToDatetimeConversion.IsDatetimeTarget(typeTarget) &&
                TSqlNumericToDatetimeConversion.TryClassify(sourceOperand, expr, ctx, out var transformed, out var ewiName))
            {
                // With no issue to report, the classified value is emitted as a literal inside a
                // Snowflake TRY_CAST to the same target.
                if (ewiName is null)
                {
                    return SfEmit.Instance.TryCastFunction(Sql.Argument(Sql.LiteralExpr(transformed)), typeTarget);
                }

                // Otherwise the usual rewrite is built and decorated with the issue the classifier
                // returned.
                var replacement = TransformOrKeep(isTryConvert, node, typeTarget, expr, ctx, funcName);
                EwiProcessor.AddEwiDecoration(replacement, ctx, ewiName.Value, default(CommentPos));
                return replacement;
            }

            return TransformOrKeep(isTryConvert, node, typeTarget, expr, ctx, funcName);
        }

        private SqlExpr TransformOrKeep(
            bool isTryConvert,
            SqlFunctionExpr node,
            SqlDataType typeTarget,
            SqlArgument expr,
            TSqlToSnowContext ctx,
            TSqlSingleNameExpr name)
        {
            // The operand's type is resolved through the context's symbol resolver and is null
            // when it cannot be determined.
            var exprType = TSqlTypeSolver.Instance.GetType(expr, key => ctx.SymbolResolver.GetSymbol(key));

            // A TRY_CAST over a value already typed as a string is returned unchanged; TRY_CONVERT
            // always goes on to TransformFunction.
            if (!isTryConvert && exprType != null && exprType.Value.IsString())
            {
                return node;
            }

            return TransformFunction(typeTarget, expr, exprType, ctx, name.GetName());
        }

        private SqlExpr TransformFunction(
            SqlDataType typeTarget,
            SqlArgument expr,
            SqlSymbolType exprType,
            TSqlToSnowContext ctx,
            string funcName)
        {
            // Mapped targets become a one-argument TO_* call, e.g. TRY_CONVERT(VARCHAR, x) gives
            // TO_VARCHAR(x), so any style argument is dropped.
            if (FunctionMapping.ContainsKey(typeTarget.GetName()))
            {
                FunctionMapping.TryGetValue(typeTarget.GetName(), out var targetType);

                return
                    Sql.FunctionExpr(
                        TSql.SingleNameExpr(targetType),
                        Sql.ArgumentList([expr])
                    );

            }

            // A variant source gets a direct TRY_CAST to the target without passing through text.
            if (exprType is { Value: SqlType.VariantType })
            {
                return SfEmit.Instance.TryCastFunction(expr, typeTarget);
            }

            // Every other case casts the text form: TRY_CAST(x AS INT) becomes
            // TRY_CAST(TO_VARCHAR(x) AS INT).
            const string functionSnowFlake = "TO_VARCHAR";
            List<SqlArgumentBase> arguments = [expr];
            var toCharFunction = Sql.FunctionExpr(Sql.SingleNameExpr(functionSnowFlake), Sql.ArgumentList(arguments));
            var toCharArgument = Sql.CompositeArgument(null, Sql.Argument(toCharFunction), new ISqlPostArgument[] { TSql.AsDataTypePostArgument(typeTarget) });

            return Sql.FunctionExpr(Sql.SingleNameExpr(TryCast), Sql.ArgumentList([toCharArgument]));
        }
    }
}
