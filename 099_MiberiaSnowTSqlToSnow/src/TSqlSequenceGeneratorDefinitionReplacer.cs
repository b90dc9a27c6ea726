/*
 * Converts a sequence definition into a CREATE SEQUENCE node, passing per-definition state through
 * the context. BeforeChildren gives the context a fresh SequenceTransformationInfo, which
 * TSqlSequenceGeneratorOptionRemoveReplacer fills with MIN/MAX values and the names of unsupported
 * options as it drops them. NewNode then reads that state to add a START WITH when none remains.
 * It overrides START and INCREMENT BY with folded values recorded for the original node, attaches
 * an issue listing the unsupported options, and clears the state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSequenceGeneratorDefinitionReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlSequenceGeneratorDefinition, SfCreateSequence>
    {
        protected override void BeforeChildren(SqlSequenceGeneratorDefinition node, TSqlToSnowContext ctx)
        {
            // Must be set before the option children are replaced, because the option remover
            // writes into this object without a null check.
            ctx.SequenceTransformationInfo = new TSqlSequenceTransformationInfo();
        }

        protected override SfCreateSequence NewNode(SqlSequenceGeneratorDefinition node, TSqlToSnowContext ctx)
        {
            var tagComment = this.ObjectTaggingProvider.GetObjectTagComment(ctx);

            // Copied into a list so that START and INCREMENT entries can be inserted or swapped in
            // place.
            var options = node.Options.ToList();
            // Runs before the folded values are applied, so a folded start later replaces a START
            // WITH derived from MIN VALUE or MAX VALUE.
            TryAddStartWithOption(ctx, options);

            // Folded values are looked up on the original node, so without one the options keep
            // whatever the earlier step produced.
            if (ctx.OriginalNode is SqlSequenceGeneratorDefinition original)
            {
                ApplyFoldedRestart(original, ctx, options);
            }

            var newNode = Sf.CreateSequence(
                node.SequenceGeneratorName,
                node.StartOption.Value,
                node.IfNotExists.Value,
                default,
                options,
                tagComment);

            // Names are joined in the order they were recorded; for example, removing CYCLE and
            // then MAX VALUE reports "CYCLE, MAX VALUE".
            if (ctx.SequenceTransformationInfo.UnsupportedOptions.Count > 0)
            {
                var unsupportedOptionsNames = string.Join(", ", ctx.SequenceTransformationInfo.UnsupportedOptions);

                EwiProcessor.AddEwiDecoration(
                    newNode,
                    ctx,
                    Issues.IssueName.SequenceCreateUnsupportedOptions,
                    default,
                    unsupportedOptionsNames);
            }

            // Reset so this sequence's state cannot leak into a later node; BeforeChildren creates
            // a new object for each definition.
            ctx.SequenceTransformationInfo = null;

            return newNode;
        }

        /// <summary>
        /// Replaces or adds the <c>START</c> / <c>INCREMENT BY</c> options with the folded
        /// values recorded for the original node.
        /// </summary>
        private static void ApplyFoldedRestart(SqlSequenceGeneratorDefinition original, TSqlToSnowContext context, List<ISqlCommonSequenceGeneratorOption> options)
        {
            var start = TSqlDecorations.GetFoldedSequenceStartValue(original, context.ItemInstance);
            if (start != null)
            {
                // A folded start goes at index 0 when no START option exists, the same place
                // TryAddStartWithOption uses.
                var startOption = Sql.SequenceGeneratorStartWithOption(Sql.SequenceGeneratorStartValue(Sql.SignedNumericLiteral(Sql.Literal(start, LiteralKind.Number), null)), true);
                ReplaceOrInsertOption<SqlSequenceGeneratorStartWithOption>(options, startOption, 0);
            }

            var increment = TSqlDecorations.GetFoldedSequenceIncrementValue(original, context.ItemInstance);
            if (increment != null)
            {
                var incrementOption = Sql.SequenceGeneratorIncrementByOption(Sql.SequenceGeneratorIncrement(Sql.SignedNumericLiteral(Sql.Literal(increment, LiteralKind.Number), null)), true);
                // Unlike START, a new INCREMENT BY is appended at the end of the list.
                ReplaceOrInsertOption<SqlSequenceGeneratorIncrementByOption>(options, incrementOption, options.Count);
            }
        }

        /// <summary>
        /// Replaces an existing option of the same type, or inserts <paramref name="option"/>
        /// at <paramref name="insertIndex"/>.
        /// </summary>
        private static void ReplaceOrInsertOption<TOption>(List<ISqlCommonSequenceGeneratorOption> options, ISqlCommonSequenceGeneratorOption option, int insertIndex)
            where TOption : ISqlCommonSequenceGeneratorOption
        {
            // Only the first option of type TOption is replaced; any later option of the same type
            // stays.
            var existing = options.FindIndex(existing => existing is TOption);
            if (existing >= 0)
            {
                options[existing] = option;
                return;
            }

            options.Insert(insertIndex, option);
        }

        private void TryAddStartWithOption(TSqlToSnowContext context, List<ISqlCommonSequenceGeneratorOption> options)
        {
            // An explicit START WITH wins over any value derived from the MIN or MAX bounds.
            if (options.Any(x => x is SqlSequenceGeneratorStartWithOption))
                return;

            var startWithOption = GetStartWithOption(context);
            if (startWithOption != null)
            {
                options.Insert(0, startWithOption);
            }
        }

        private SqlSequenceGeneratorStartWithOption GetStartWithOption(TSqlToSnowContext context)
        {
            // A descending sequence starts at its MAX VALUE and an ascending one at its MIN VALUE;
            // for example, MINVALUE 10 with a positive increment gives START WITH 10. If the
            // chosen bound is missing or did not parse, no option is added.
            var sequenceStartValue = context.SequenceTransformationInfo.HasNegativeIncrement
                ? context.SequenceTransformationInfo.MaxValue
                : context.SequenceTransformationInfo.MinValue;

            return sequenceStartValue.HasValue
                ? Sql.SequenceGeneratorStartWithOption(
                    Sql.SequenceGeneratorStartValue(
                        Sql.SignedNumericLiteral(
                            Sql.Literal(sequenceStartValue.Value.ToString(), LiteralKind.Number))),
                    true)
                : null;
        }
    }
}
