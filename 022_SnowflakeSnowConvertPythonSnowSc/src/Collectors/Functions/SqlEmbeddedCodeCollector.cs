/*
 * Inventories embedded SQL passed to SparkSession.sql(String) in Scala code. ShouldCollect
 * resolves each tail call against its SclSimpleExpr search parent and accepts only the names in
 * SupportedSqlFunctions. On a match it also sets ctx.LineForEmbedded. Collect then prints the
 * first argument and scans that argument's descendant nodes for string literals, function calls
 * and interpolation. It stores a SqlEmbeddedUsageInventoryItem holding these flags and the call's
 * position.
 */
#nullable disable
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Functions
{
    [Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SqlEmbeddedCodeCollector : SclCollectorBase<SclTailCallFunction>
    {
        /// <summary>
        /// Matches text that starts, after optional spaces, with one to three quote characters,
        /// then content with no unescaped double quote, then a double quote. Both "SELECT 1" and
        /// """SELECT 1""" match.
        /// </summary>
        private const string StringQuotesPattern = @"^\s*[""']{1,3}((?:[^""\\]|\\.)*)""\s*.*$";
        /// <summary>
        /// Names are compared exactly, including the argument type in parentheses.
        /// </summary>
        private HashSet<string> SupportedSqlFunctions = new HashSet<string>(){"org.apache.spark.sql.SparkSession.sql(scala.String)"};

        protected override void Collect(SclTailCallFunction node, IPySclCollectorContext ctx)
        {
            if (ShouldCollect(node, ctx, out string fullName))
            {
                // Only the first argument is examined. argument is null when that argument is not
                // an SclParArgumentExprs.
                var argument = Enumerable.First(node.Arguments) as SclParArgumentExprs;
                var expression = Snowflake.SnowConvert.SparkSnowCommon.Utils.NodePrinter.Print(argument?.Exprs.Value);
                var descendants = node.Arguments.First?.DescendentCompounds(false).ToList();

                // Without a first argument there are no descendants to inspect, so no item is
                // stored.
                if (descendants == null) return;

                var status = GetParsingStatus(descendants);
                bool hasLiteral = CheckHasLiteral(descendants);
                bool hasFunction = CheckHasFunction(descendants);
                // Interpolation is reported only when no function call is found, so hasFunction
                // and hasInterpolation are never both true.
                bool hasInterpolation = !hasFunction && CheckHasInterpolation(descendants);
                // Every collected call has status EL, so a call counts as single literal static
                // when its argument has a quoted literal matching the pattern and no
                // interpolation.
                bool isSingleLiteralStatic = status == SqlParsingStatus.EL && hasLiteral && !hasInterpolation;

                var inventoryItem = new SqlEmbeddedUsageInventoryItem(
                    element: expression,
                    projectId: ctx.ProjectId,
                    fileId: ctx.GetCurrentFileId(),
                    executionId: ctx.ExecutionId,
                    libraryName: fullName,
                    hasLiteral: hasLiteral,
                    hasFunction: hasFunction,
                    parsingStatus: status,
                    hasInterpolation: hasInterpolation,
                    cellId: ctx.CurrentNotebookCellId,
                    lineNumber: ctx.GetLineNumber(node),
                    columnNumber: ctx.GetColumnNumber(node),
                    sessionId: ctx.SessionId)
                {
                    IsSingleLiteralStatic = isSingleLiteralStatic
                };
                
                ctx.SqlEmbeddedUsageInventoryStorage.AddItem(inventoryItem);
            }
        }

        private bool ShouldCollect(SclTailCallFunction node, IPySclCollectorContext ctx, out string fullName)
        {
            fullName = string.Empty;
            var parent = ctx.SearchContext.Parent as SclSimpleExpr;
            if (parent != null)
            {
                var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, parent);
                bool collect = symbol != null && SupportedSqlFunctions.Contains(symbol.FullName);
                if (collect)
                {
                    // This is set on every accepted call, before its item is built, so it holds
                    // the line of the most recently accepted SQL call.
                    ctx.LineForEmbedded = ctx.GetLineNumber(node);
                    fullName = symbol?.FullName;
                }

                return collect;
            }
            return false;
        }

        /// <summary>
        /// Returns EL for every input without reading the descendants.
        /// </summary>
        private SqlParsingStatus GetParsingStatus(List<Compound> descendants)
        {
            return SqlParsingStatus.EL;
        }

        private bool CheckHasLiteral(List<Compound> descendants)
        {
            // A literal counts only when its raw text matches StringQuotesPattern.
            return descendants.OfType<SclSingleExprLiteral>().Any(x => System.Text.RegularExpressions.Regex.IsMatch(x.Value.Text, StringQuotesPattern));
        }

        private bool CheckHasFunction(List<Compound> descendants)
        {
            return descendants.OfType<SclCallFunctionExpr>().Any();
        }

        private bool CheckHasInterpolation(List<Compound> descendants)
        {
            return descendants.OfType<SclInterpolationItem>().Any() ||
                   descendants.OfType<SclInterpolatedString>().Any();
        }
    }
}
