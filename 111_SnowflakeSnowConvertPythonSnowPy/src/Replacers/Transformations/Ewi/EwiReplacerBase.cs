/*
 * Attaches EWI (issue) messages to converted Python code. Replacers derived from the generic base
 * accept a node only when its resolved symbol comes from pyspark, or from pandas while pandas
 * conversion is enabled, and that symbol carries an issue or a non-blank EWI code. For such a node
 * they record the messages from the original node's symbols and leave the node unchanged. The two
 * statement-level replacers flush the issue comments that ctx.IssueManager holds for the original
 * statement and place them before it.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Ewi
{
    /// <summary>
    /// Base class for all EwiReplacers that handles the filtering of valid nodes and the common traversal logic.
    /// </summary>
    public abstract class EwiReplacerBase<TNode> : PyReplacerBase<TNode, TNode>
        where TNode: class, IPyCompound
    {
        public override int Priority => 20;
        public override bool ShouldTransform(TNode node, IPySclReplacerContext ctx)
        {
            // GetSymbol is overridable, so a subclass can choose how its node type is resolved to
            // a symbol before this filter runs.
            var symbol = GetSymbol(node, ctx);
            // A pandas symbol passes only while EnablePandasConversionManager.IsActive is true;
            // with it inactive, a pandas symbol returns false here, just like one from any other
            // package.
            if (!symbol.IsTargetApiPackage("pyspark"))
            {
                if (!symbol.IsTargetApiPackage("pandas") || !EnablePandasConversionManager.IsActive)
                {
                    return false;
                }
            }

            // An issue on the symbol is enough to transform, without checking the conversion
            // status at all.
            if (symbol.GetIssue(ctx) is not null)
            {
                return true;
            }
            // Without an issue, the node counts only if the conversion status recorded for the
            // symbol has a non-blank EWI code.
            var conversionStatusItem = ctx.GetConversionStatusItem(symbol);
            return !String.IsNullOrWhiteSpace(conversionStatusItem.EWICode);
        }

        public override bool Transform(TNode node, IPySclReplacerContext ctx, TNode originalNode, out TNode result)
        {
            // Track the EWI messages from ISymbol issues
            GetEwiMessagesFromNodeSymbols(originalNode, ctx);
            // The output node is the input node, so this step only records messages and never
            // changes the tree.
            result = node;
            return true;
        }
    }

    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PySmallStatEwiReplacer : PyReplacerBase<PySmallStat, PySmallStat>
    {
        public override int Priority => 20;

        public override bool ShouldTransform(PySmallStat node, IPySclReplacerContext ctx)
        {
            // Star expressions and imports get no flushed comments here; every other small
            // statement does.
            return node is not PyStarExprs and not PyImport;
        }

        public override bool Transform(PySmallStat node, IPySclReplacerContext ctx, PySmallStat originalNode, out PySmallStat result)
        {
            // The flush is keyed on originalNode, and the result is attached before the node even
            // when the flush returned nothing.
            var flushedComments = ctx.IssueManager.FlushIssueComments(originalNode);
            result = CommentUtils.AddCommentsToNode(CommentUtils.CommentLocation.Before, node, flushedComments) as PySmallStat;
            return true;
        }
    }

    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyStatEwiReplacer : PyReplacerBase<PyStat, PyStat>
    {
        public override int Priority => 20;

        public override bool ShouldTransform(PyStat node, IPySclReplacerContext ctx)
        {
            return true;
        }

        public override bool Transform(PyStat node, IPySclReplacerContext ctx, PyStat originalNode, out PyStat result)
        {
            // Null children are removed first, so the comments are attached to the cleaned
            // statement.
            result = node.RemoveNullNodesIfNeeded();
            var flushedComments = ctx.IssueManager.FlushIssueComments(originalNode);
            // The statement is only rebuilt when there is at least one comment to add.
            if (flushedComments.Any())
            {
                result = CommentUtils.AddCommentsToNode(CommentUtils.CommentLocation.Before, result, flushedComments) as PyStat;
            }
            return true;
        }
    }
}
