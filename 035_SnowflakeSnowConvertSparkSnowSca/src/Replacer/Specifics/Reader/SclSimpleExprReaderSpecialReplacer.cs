/*
 * Rewrites a read chain that reads through the Snowflake Spark connector with a query option into
 * a single sql call. ShouldTransform resets three shared flags and then walks the tail calls. A
 * format call whose argument text is the connector name, an option call whose key is query, and a
 * parameterless load each set one flag; the query expression is also stored in the context. Only
 * when all three flags are set does Transform replace the chain with the first name of the
 * original single expression followed by sql(query). The comments from the last tail are carried
 * over, and every other call in the chain, such as extra options, is discarded.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Reader
{
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclSimpleExprReaderSpecialReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
    {
        public override int Priority => 13;

        private const string FormatFunctionFullName = "org.apache.spark.sql.DataFrameReader.format(scala.String)";
        private const string SnowflakeFormat = "net.snowflake.spark.snowflake";
        private const string OptionFunctionFullname = "org.apache.spark.sql.DataFrameReader.option(scala.String,scala.String)";
        private const string QueryConstant = "query";
        private const string LoadFunctionFullname = "org.apache.spark.sql.DataFrameReader.load()";
        private const string SqlConstant = "sql";

        protected override bool ShouldTransform(SclSimpleExpr node, PySclReplacerContext context)
        {
            var symbol = context.SclSymbolResolver.GetSymbol(node.SingleExpr);

            if (symbol is null)
            {
                return false;
            }

            if (!symbol.FullName.Equals("org.apache.spark.sql.SparkSession.read()"))
            {
                return false;
            }

            // ShouldTransform has side effects. Flags from an earlier chain are cleared before
            // this chain is scanned, so a call missing here cannot be hidden by a stale true
            // value.
            ResetFlags(context);
            SetUpFlags(node, context);

            return context.ReaderReplacerFlags.HasSpecialReaderReplacerSnowflakeFormat
                && context.ReaderReplacerFlags.HasSpecialReplacerOptionQuery
                && context.ReaderReplacerFlags.HasSpecialReplacerLoadWithNoParams;
        }

        protected override bool Transform(SclSimpleExpr node, PySclReplacerContext context, SclSimpleExpr originalNode, out SclSimpleExpr result)
        {
            var comment = GetComments(originalNode);
            var newSingleExpr = GenerateSingleExpr(originalNode);
            var newTail = GenerateTailExpr(context, comment);
            var newSimpleExpr = node.Copy(newSingleExpr, newTail);
            result = newSimpleExpr;
            return true;
        }

        private void ResetFlags(IPySclReplacerContext context)
        {
            context.ReaderReplacerFlags.HasSpecialReaderReplacerSnowflakeFormat = false;
            context.ReaderReplacerFlags.HasSpecialReplacerOptionQuery = false;
            context.ReaderReplacerFlags.HasSpecialReplacerLoadWithNoParams = false;
        }

        private void SetUpFlags(SclSimpleExpr node, IPySclReplacerContext context)
        {
            foreach (var tail in node.TailExpr)
            {
                var symbol = context.SclSymbolResolver.GetSymbolWithParent(tail, node);

                if (symbol is null)
                {
                    continue;
                }

                // The cases use full names with argument signatures, so other overloads of option
                // or load set nothing. For example, format(...).option("query", q).load("x") fails
                // the no-parameter load check and is not rewritten by this replacer.
                switch (symbol.FullName)
                {
                    case FormatFunctionFullName:
                        ProcessFormatfunction(tail, context);
                        break;
                    case OptionFunctionFullname:
                        ProcessOptionFunction(tail, context);
                        break;
                    case LoadFunctionFullname:
                        context.ReaderReplacerFlags.HasSpecialReplacerLoadWithNoParams = true;
                        break;
                }
            }
        }

        private SclExpr GetFormatArgumentExpr(SclTailCallFunction node)
        {
            return SclReplacerUtils.GetTailCallFunctionArguments(node).First();
        }

        private void ProcessFormatfunction(SclTailExpr tail, IPySclReplacerContext context)
        {
            var formatValue = SclReplacerUtils.ToString(GetFormatArgumentExpr(tail as SclTailCallFunction));
            // Each format call overwrites this flag, so when a chain has several format calls, the
            // last one decides.
            context.ReaderReplacerFlags.HasSpecialReaderReplacerSnowflakeFormat = formatValue.Equals(SnowflakeFormat);
        }

        private void ProcessOptionFunction(SclTailExpr tail, IPySclReplacerContext context)
        {
            var arguments = SclReplacerUtils.GetTailCallFunctionArguments(tail as SclTailCallFunction);
            var firstParameter = SclReplacerUtils.ToString(arguments[0]);
            // An option call with the query key sets the flag; later option calls do not clear it.
            if (firstParameter.Equals(QueryConstant))
            {
                context.ReaderReplacerFlags.HasSpecialReplacerOptionQuery = true;
                // The query is kept as an expression rather than as text and is passed unchanged
                // into the new sql call. If the chain has several query options, the last value is
                // the one used.
                context.ReaderReplacerFlags.SpecialReplacerQuery = arguments[1];
            }
        }

        private Comments GetComments(SclSimpleExpr node)
        {
            var lastTail = node.TailExpr.Last;
            // Comments attached to the last tail are moved onto the new sql call, so they survive
            // when the whole tail list is replaced.
            return CommentUtils.ToCommentsStruct(CommentUtils.GetNodeComments(ref lastTail));
        }

        private Sequence<SclTailExpr> GenerateTailExpr(IPySclReplacerContext context, Comments comment)
        {
            var parameter = SclReplacerUtils.SclParArgumentExprs(context.ReaderReplacerFlags.SpecialReplacerQuery);
            var newTail = SclReplacerUtils.CreateTailCallFunction(SqlConstant, parameter, true, comment);
            // The new tail list holds only the sql call. The format, option and load calls of the
            // original chain do not appear in the output.
            var tailList = new List<SclTailExpr> { newTail };
            return tailList.ToSeq();
        }

        private SclSingleExpr GenerateSingleExpr(SclSimpleExpr node)
        {
            // The new single expression is a path built only from the first name returned by
            // GetNames. Any other names in the original single expression are not carried over.
            var lastFullName = node.SingleExpr.GetNames().First();
            return SclReplacerUtils.CreateSingleExprPath(lastFullName);
        }
    }
}
