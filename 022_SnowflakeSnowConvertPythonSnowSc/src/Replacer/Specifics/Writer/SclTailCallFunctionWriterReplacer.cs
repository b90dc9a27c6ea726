/*
 * Processes the method chain that follows a resolved `DataFrame.write()` head. `GetComments` walks
 * the tail in order, sorting each element into either a commented entry with optional issue data
 * or a kept entry. Along the way it records arguments of `option` and `save` calls into a
 * dictionary. That dictionary then drives the inherited `GetNewTail`; this class's
 * `AddExtraTailBasedOnOption` hands the `dbtable`/`saveAsTable` pair to the base class.
 * `insertInto` is rewritten to `saveAsTable`, preceded by `mode(SaveMode.Append)` when no `mode`
 * call came earlier. `hasMode` is instance state reset at the start of each `Transform` and set
 * during the walk, so the order of the calls in the chain matters.
 */
using Zenletia.Common.Tools.Composition; 
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using IssueResources = Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources.SclIssueResources;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Writer
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionWriterReplacer : SclReaderWriterReplacer
    {
        private const string WriterOptionNotSupported = "Writer option";
        private const string WriterFormatValueNotSupported = "Writer format value";

        public override int Priority => 5;

        /// <summary>
        /// Set only by a `mode` call met before `insertInto` in the same chain; a later `mode` does
        /// not stop the inserted one.
        /// </summary>
        private bool hasMode;

        protected override bool ShouldTransform(SclSimpleExpr node, IPySclReplacerContext context)
        {
            var symbol = context.SclSymbolResolver.GetSymbol(node.SingleExpr);
            if (symbol == null) return false;
            // Only a head whose symbol name is exactly `DataFrame.write()` qualifies; an
            // unresolved head is skipped.
            return symbol.FullName.Equals("org.apache.spark.sql.DataFrame.write()");
        }

        protected override bool Transform(SclSimpleExpr node, IPySclReplacerContext context, SclSimpleExpr originalNode, out SclSimpleExpr result)
        {
            // Reset first because the field survives between `Transform` calls on the same
            // instance.
            hasMode = false;
            var tail = node.TailExpr.ToList();
            var head = node.SingleExpr;
            var options = new Dictionary<string, SclExpr[]>();
            // `GetComments` fills `options` as a side effect, so it must run before `GetNewTail`
            // reads the dictionary.
            var comments = GetComments(context, tail, options);
            var newTail = GetNewTail(comments, options);
            AddComments(comments, ref newTail, ref head);
            result = node.Copy(head, newTail);
            return true;
        }

        protected override List<SclTailExpr> AddExtraTailBasedOnOption(List<SclTailExpr> tail, Dictionary<string, SclExpr[]> options)
        {
            tail = AddExtraTail(tail, options, "dbtable", "saveAsTable");
            return tail;
        }

        /// <summary>
        /// Handed to the base class; it matches the key `CaptionOptionInformation` receives for
        /// `save` calls.
        /// </summary>
        protected override string GetFormatArgumentKey()
        {
            return "save";
        }

        /// <summary>
        /// Organice Snowflake tail and add comments
        /// </summary>
        private List<(StringBuilder, SclTailExpr)> GetComments(IPySclReplacerContext context, List<SclTailExpr> currentTailList, Dictionary<string, SclExpr[]> options)
        {

            var acc = new List<(StringBuilder, SclTailExpr)>();
            foreach (var tail in currentTailList)
            {
                // Only calls and dot-ids carry a name to switch on; every other tail element is
                // kept with no comment.
                if (tail is SclTailCallFunction || tail is SclTailExprDotId)
                {
                    var name = SclReplacerUtils.GetIdNameFromTailExpr(tail);
                    AccToComment(context, name, acc, tail, options);
                }
                else
                {
                    acc.Add((null, tail));
                }
            }
            return acc;
        }

        private void AccToComment(IPySclReplacerContext context, string name, List<(StringBuilder, SclTailExpr)> acc, SclTailExpr tail, Dictionary<string, SclExpr[]> options)
        {
            switch (name)
            {
                // These writer methods are turned into comments with the default issue data.
                case "bucketBy":
                case "csv":
                case "orc":
                case "jdbc":
                case "json":
                case "text":
                case "options":
                case "parquet":
                case "partitionBy":
                case "sortBy":
                    SclReplacerUtils.AccToComment(context, acc, tail);
                    break;
                case "format":
                    // `format` and `option` record the NotSupported issue code with their own
                    // label text.
                    SclReplacerUtils.AccToComment(context, acc, tail, IssueResources.GetInstance().NotSupportedIssueCode, WriterFormatValueNotSupported);
                    break;
                case "insertInto":
                    AccToCommentInsertIntoCase(acc, tail as SclTailCallFunction);
                    break;
                case "option":
                    SclReplacerUtils.AccToComment(context, acc, tail, IssueResources.GetInstance().NotSupportedIssueCode, WriterOptionNotSupported);
                    // Besides being commented, the option's arguments are stored in `options` for
                    // the later tail rebuild.
                    CaptionOptionInformation(tail, options);

                    break;
                case "save":
                    SclReplacerUtils.AccToComment(context, acc, tail);
                    CaptionOptionInformation(tail, options, "save");
                    break;
                // `mode` stays in the chain and marks that a save mode exists.
                case "mode":
                    hasMode = true;
                    acc.Add((null, tail));
                    break;
                default:
                    acc.Add((null, tail));
                    break;
            }
        }

        private void AccToCommentInsertIntoCase(List<(StringBuilder, SclTailExpr)> acc, SclTailCallFunction insertIntoFunct)
        {
            // The `insertInto` arguments are reused unchanged as the `saveAsTable` arguments.
            var tailCall = SclReplacerUtils.CreateTailCallFunction("saveAsTable", insertIntoFunct.Arguments.FirstOrDefault());
            // Example: `write.insertInto("t")` becomes
            // `write.mode(SaveMode.Append).saveAsTable("t")`, while
            // `write.mode(x).insertInto("t")` becomes `write.mode(x).saveAsTable("t")`.
            if (!hasMode)
            {
                var expr = SclReplacerUtils
                    .CreateSimpleExpr(SclReplacerUtils.CreateSingleExprPath("SaveMode", "Append"));
                var saveMode = SclReplacerUtils.ToExpr(expr);
                var modeExpr = SclEmit.Instance
                    .ParArgumentExprs(SclEmit.Instance.Exprs(new SclExpr[] { saveMode }));
                var mode = SclReplacerUtils.CreateTailCallFunction("mode", modeExpr);
                acc.Add((null, mode));
            }
            // Added after any inserted mode, so the rebuilt chain sets the mode before
            // `saveAsTable`.
            acc.Add((null, tailCall));
        }
    }
}
