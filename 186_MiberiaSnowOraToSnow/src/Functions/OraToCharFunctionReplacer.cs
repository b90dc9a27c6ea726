/*
 * Handles TO_CHAR calls whose data type argument, format argument or NLS parameter has no direct
 * equivalent. IsApplicable picks out such calls. Replace then has AddArgsOrWarnings collect the
 * arguments that can be kept, add issue decorations to the call and record a migration status on
 * the original node. If the first argument is unsupported or nothing was kept, the decorated call
 * is returned as it is. Otherwise a new TO_CHAR call is built with only the kept arguments and
 * given the old call's decorations.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Functions
{
    public static class OraToCharFunctionReplacer
    {
        private const string ToChar = "TO_CHAR";

        /// <summary>
        /// Checked against the text of the second argument's first token; the next list is checked
        /// only when the first argument is a signed numeric literal.
        /// </summary>
        private static string[] notSupportedFormatValues = { "L", "U", "V", "PR", "RN", "C" };
        private static string[] notSupportedDataTypeValues = { "F", "D" };

        public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            var isApplicable = false;
            if (node.Name is SqlSingleNameExpr singleNameExpr)
            {
                isApplicable = singleNameExpr.GetName().Equals(ToChar, StringComparison.OrdinalIgnoreCase)
                                && (HasUnsupportedDataTypeParam(node)
                                || HasUnsupportedFormatParam(node)
                                || OraNlsParameterUtils.NodeHasNlsParam(node));
            }
            return isApplicable;
        }

        public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            SqlEmit sqlEmit = SqlEmit.Instance;
            List<SqlArgumentBase> functionArgs = new List<SqlArgumentBase>();

            bool isApplicable = AddArgsOrWarnings(node, ctx, functionArgs);

            SqlFunctionExpr result;
            // An unsupported data type leaves the first argument out of functionArgs, so the call
            // is kept whole instead of being rebuilt with a shifted argument list.
            if (functionArgs.Count == 0 | isApplicable)
            {
                result = node;
            }
            else
            {
                // Only the first two arguments can be collected. For example, TO_CHAR(x, 'fmt',
                // 'nls') with only the NLS parameter flagged becomes TO_CHAR(x, 'fmt').
                result = sqlEmit.FunctionExpr(node.Name, sqlEmit.ArgumentList(functionArgs));
                // Copies the issue decorations that AddArgsOrWarnings put on the old node, which
                // would otherwise be lost with it.
                ctx.CurrentItem.SourceBuilder.CopyDecorations(result, node);
            }

            return result;
        }

        private static bool AddArgsOrWarnings(SqlFunctionExpr node, OraToSnowContext ctx, List<SqlArgumentBase> functionArgs)
        {
            var nodeArguments = node.ArgumentList.Arguments;

            bool isUnsupportedDataType = HasUnsupportedDataTypeParam(node);
            // The same list is used for both checks, so when the data type and the format are both
            // unsupported, the format issue carries the node name, WITH DATA TYPE … and WITH
            // FORMAT … together.
            List<string> commentParams = new List<string>() { node.GetNodeName() };
            FunctionMigrationStatus functionMigrationStatus = FunctionMigrationStatus.Transformation;
            if (isUnsupportedDataType)
            {
                commentParams.Add($"WITH DATA TYPE {nodeArguments[0].GetStart().Text}");
                ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.TransformationNotAvailable, CommentPos.Start, commentParams.ToArray());
                functionMigrationStatus = FunctionMigrationStatus.Pending;
            }
            else
            {
                functionArgs.Add(nodeArguments[0]);
            }

            if (nodeArguments.Count > 1)
            {
                if (HasUnsupportedFormatParam(node))
                {
                    commentParams.Add($"WITH FORMAT {nodeArguments[1].GetStart().Text}");
                    ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.TransformationNotAvailable, CommentPos.Start, commentParams.ToArray());
                    functionMigrationStatus = FunctionMigrationStatus.Pending;
                }
                else
                {
                    functionArgs.Add(nodeArguments[1]);
                }
            }

            if (OraNlsParameterUtils.NodeHasNlsParam(node))
            {
                // Reads the third argument's text whenever the NLS check passes. That argument is
                // never added to functionArgs, so it is dropped from a rebuilt call.
                ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NLSParameterNotSupported, CommentPos.Start, nodeArguments[2].GetStart().Text);
                functionMigrationStatus = FunctionMigrationStatus.Pending;
            }

            // The cast throws if the original node is some other type; a null original skips the
            // status update.
            SqlFunctionExpr original = (SqlFunctionExpr)ctx.OriginalNode;
            if (original != null)
            {
                // The status is Transformation unless some check above set it to Pending.
                AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance, functionMigrationStatus);
            }

            // Only the data type result is returned, so format and NLS problems still let Replace
            // rebuild the call.
            return isUnsupportedDataType;
        }

        private static bool HasUnsupportedFormatParam(SqlFunctionExpr node)
        {
            var nodeArguments = node.ArgumentList.Arguments;

            bool hasUnsupportedFormatParam = false;
            if (nodeArguments.Count > 1)
            {
                hasUnsupportedFormatParam = OraToSnowFunctionUtils.IsInvalidFunctionParameterValue(nodeArguments[1].GetStart().Text, notSupportedFormatValues);
            }

            return hasUnsupportedFormatParam;
        }

        private static bool HasUnsupportedDataTypeParam(SqlFunctionExpr node)
        {
            bool result = false;

            // The direct cast assumes the first argument is a SqlArgument; only a signed numeric
            // literal is compared with the data type list.
            if (((SqlArgument)node.ArgumentList.Arguments[0]).Expr is SqlSignedNumericLiteral dataTypeParamLiteral)
            {
                result = OraToSnowFunctionUtils.IsInvalidFunctionParameterValue(dataTypeParamLiteral.GetStart().Text, notSupportedDataTypeValues);
            }

            return result;
        }
    }
}
