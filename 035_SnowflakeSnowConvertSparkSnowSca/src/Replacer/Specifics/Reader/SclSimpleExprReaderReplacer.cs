/*
 * Handles a Spark read chain that starts at SparkSession.read(), for example
 * read.format(...).option(...).load(...). Before the chain's children are handled, it scans the
 * tail calls for the read format and for a load call, and stores both in the shared replacer
 * context. The format and load tail-call replacers read those values from the context. Transform
 * rebuilds the tail list without the null placeholder that the format replacer substitutes for a
 * format call it has handled. AfterChildren then resets the shared flags to defaults, so the next
 * read chain starts without stale values.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Reader
{
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclSimpleExprReaderReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
    {
        public override int Priority => 6;

        protected override bool ShouldTransform(SclSimpleExpr node, PySclReplacerContext context)
        {
            // The match is on the exact full name, including the empty argument list, so only the
            // parameterless read() qualifies. An unresolved symbol means no match.
            var symbol = context.SclSymbolResolver.GetSymbol(node.SingleExpr);
            if (symbol is null)
            {
                return false;
            }

            return symbol.FullName.Equals("org.apache.spark.sql.SparkSession.read()");
        }

        protected override void BeforeChildren(SclSimpleExpr node, PySclReplacerContext ctx)
        {
            ctx.ReadFormat = GetFormatValue(node, ctx);
            ctx.ReaderReplacerFlags.HasLoadFunction = HasLoadFunction(node, ctx);
            // Unknown from GetFormatValue means no format call and no format-named reader function
            // was found. In that case the format replacer checks the literal argument of its own
            // call instead of this value.
            ctx.ReaderReplacerFlags.IsFormatUndefined = ctx.ReadFormat.Equals(ReaderWriterFormat.Unknown);
        }

        protected override bool Transform(SclSimpleExpr node, PySclReplacerContext context, SclSimpleExpr originalNode, out SclSimpleExpr result)
        {
            var tailList = node.TailExpr.ToList();
            IList<SclTailExpr> tailListModified = GeneratesNewTail(tailList);
            result = node.Copy(null, tailListModified.ToSeq());
            return true;
        }

        protected override void AfterChildren(SclSimpleExpr node, PySclReplacerContext ctx)
        {
            // Resetting here keeps one chain's format and flags from leaking into the next chain
            // that the tail-call replacers inspect.
            ctx.ReadFormat = ReaderWriterFormat.Unknown;
            ctx.ReaderReplacerFlags.IsFormatUndefined = true;
            ctx.ReaderReplacerFlags.HasLoadFunction = false;
            ctx.ReaderReplacerFlags.IsFormatParameterSupported = false;
        }

        private IList<SclTailExpr> GeneratesNewTail(IList<SclTailExpr> tailList)
        {
            var tailListModified = new List<SclTailExpr>();

            foreach (var tail in tailList)
            {
                if (tail is SclTailCallFunction func)
                {
                    // Only the placeholder itself is dropped. Every other tail keeps its place and
                    // order, including calls that were left in place with an issue recorded.
                    if (!SclNullNodeUtils.TailCallFunctionNullNode.Equals(func))
                    {
                        tailListModified.Add(tail);
                    }
                }
                else
                {
                    tailListModified.Add(tail);
                }
            }

            return tailListModified;
        }

        private ReaderWriterFormat GetFormatValue(SclSimpleExpr node, IPySclReplacerContext ctx)
        {
            ReaderWriterFormat format = ReaderWriterFormat.Unknown;

            // The first tail that resolves to either kind of format call decides the result.
            // Because of the break, any later format call in the same chain is ignored.
            foreach (var tail in node.TailExpr.ToList())
            {
                var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(tail, node);

                if (symbol == null)
                {
                    continue;
                }

                var fullname = symbol.FullName.RemoveArguments();
                var repositoryName = symbol.Name.RemoveArguments();

                if (fullname.Equals("org.apache.spark.sql.DataFrameReader.format"))
                {
                    // The format comes from the literal first argument. GetArgLiteral yields null
                    // when that argument is not a literal, and Parse receives it as is.
                    format = ReaderWriterFormatUtils.Parse(SclArgsResolver.GetArgLiteral(tail as SclTailCallFunction, 0));
                    break;
                }

                else if (SclReaderWriterConstants.ReaderWriterFormatFunctions.Contains(fullname))
                {
                    // For a reader function named after a format, the symbol's own name without
                    // arguments is parsed as the format.
                    format = ReaderWriterFormatUtils.Parse(repositoryName);
                    break;
                }
            }

            return format;
        }

        private bool HasLoadFunction(SclSimpleExpr node, IPySclReplacerContext ctx)
        {
            foreach (var tail in node.TailExpr)
            {
                var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(tail, node);

                // Because arguments are stripped before comparing, load(), load(String) and
                // load(Seq) all count as a load call.
                if (symbol is not null && symbol.FullName.RemoveArguments().Equals("org.apache.spark.sql.DataFrameReader.load"))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
