/*
 * Adds Snowflake upload steps for the run nodes found in a script's statements. Each run node is
 * resolved against the item instance, and the output paths of resolved runs are gathered without
 * duplicates. If at least one path is found, a CREATE STAGE IF NOT EXISTS for sc_run_stage is
 * appended first. After it comes one PUT per path into that stage. Each PUT is emitted commented
 * out, with a not-supported issue attached. If there are no run nodes or no usable paths, the
 * builder is left untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Lineage;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(ITdsRunInformationCollector))]
    public sealed class TdsRunInformationCollector : ITdsRunInformationCollector
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;
        private static readonly SfsEmit Sfs = SfsEmit.Instance;

        /// <summary>
        /// Option names and values for every generated PUT: AUTO_COMPRESS = FALSE and OVERWRITE =
        /// TRUE.
        /// </summary>
        private const string PutAutoCompressOption = "AUTO_COMPRESS";
        private const string PutOverwriteOption = "OVERWRITE";
        private const string PutBooleanFalse = "FALSE";
        private const string PutBooleanTrue = "TRUE";

        /// <summary>
        /// Only reads stats to find run nodes; all generated statements are appended to
        /// statsBuilder after whatever it already holds.
        /// </summary>
        public void Collect(
            Sequence<IScriptStat> stats,
            ISequenceBuilder<IScriptStat> statsBuilder,
            T12ScriptsToSnowTransformerContext ctx)
        {
            List<TdsRun> runNodes = TdsRunResolver.ExtractRunNodes(stats);
            if (runNodes.Count == 0)
            {
                return;
            }

            // Paths are compared ignoring case, so "/out/A.dat" and "/out/a.dat" produce a single
            // PUT.
            HashSet<string> outputFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (TdsRun node in runNodes)
            {
                // Only runs whose resolution kind is Resolved and that carry a non-empty output
                // path contribute a file; every other resolution is skipped silently.
                TdsRunResolution resolution = TdsRunDecorations.GetTdsRunResolution(node, ctx.ItemInstance).Value;
                if (resolution.Kind == TdsRunResolutionKind.Resolved && !string.IsNullOrEmpty(resolution.OutputPutPath))
                {
                    outputFiles.Add(resolution.OutputPutPath);
                }
            }

            if (outputFiles.Count == 0)
            {
                return;
            }

            // The stage is added once and before any PUT, because every PUT targets @sc_run_stage.
            AddRunStage(statsBuilder);

            foreach (string fileName in outputFiles)
            {
                // PUTs come out in the set's enumeration order, not run order. Each issue is tied
                // to the first run node, whichever run produced the path.
                AddPutStatement(fileName, statsBuilder, ctx, runNodes.First());
            }
        }

        private void AddRunStage(ISequenceBuilder<IScriptStat> statsBuilder)
        {
            SqlSimpleName stageName = Sql.SimpleName(Sql.Ident("sc_run_stage", default));
            SfCreateStage createStage = Sf.CreateStage(
                stageName,
                null,
                false,
                Sql.IfNotExists(true, default),
                null,
                default);
            var stat = Sfs.StatWithTermination(createStage, true, default);
            statsBuilder.Add(stat);
        }

        private void AddPutStatement(
            string fileName,
            ISequenceBuilder<IScriptStat> statsBuilder,
            T12ScriptsToSnowTransformerContext ctx,
            TdsRun originalNode)
        {
            List<SfPutOption> options = new List<SfPutOption>
            {
                Sf.NameExprPutOption(Sql.NameExprValue(Sql.SimpleName((SqlIdent)PutAutoCompressOption), true, Sql.SingleNameExpr((SqlIdent)PutBooleanFalse), default)),
                Sf.NameExprPutOption(Sql.NameExprValue(Sql.SimpleName((SqlIdent)PutOverwriteOption), true, Sql.SingleNameExpr((SqlIdent)PutBooleanTrue), default))
            };

            SfPut put = Sf.Put(Sf.FileUri((SqlIdent)("file://" + fileName)), Sf.AtName((SqlIdent)"@sc_run_stage"), options, default);

            // The PUT is emitted commented out with a not-supported issue attached, so it is not
            // run as written; the issue stands above the comment, not inside it.
            ISqlStatement commentedPut = NodeCommentsUtils.CommentOutSqlNodeWithEwiAsQuery(put, originalNode, ctx, IssueName.NotSupportedFunctionOrNaming, "PUT");

            var stat = Sfs.StatWithTermination(Sf.Stat(commentedPut, true), false, default);
            statsBuilder.Add(stat);
        }
    }
}
