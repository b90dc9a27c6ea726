/*
 * Drops sequence options whose runtime type name appears in either table, and records data that
 * the definition replacer needs. Before removal, MAX VALUE and MIN VALUE literals are parsed into
 * the shared SequenceTransformationInfo. The display names of CYCLE, MAX VALUE and MIN VALUE are
 * added to its unsupported list, except for NO CYCLE. The context's SequenceTransformationInfo
 * must already be set, as TSqlSequenceGeneratorDefinitionReplacer does in BeforeChildren.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSequenceGeneratorOptionRemoveReplacer : BaseRemoveNodeReplacer<ISqlCommonSequenceGeneratorOption, TSqlToSnowContext>
    {
        /// <summary>
        /// Keyed by AST type name; each value is the text reported in the unsupported-options
        /// issue.
        /// </summary>
        private static readonly Dictionary<string, string> UnsupportedOptions = new()
        {
            { nameof(SqlCycle), "CYCLE" },
            { nameof(SqlMaxValueSequence), "MAX VALUE" },
            { nameof(SqlMinValueSequence), "MIN VALUE" },
        };

        /// <summary>
        /// Options listed here are removed without being reported.
        /// </summary>
        private static readonly HashSet<string> IrrelevantOptions = new()
        {
            nameof(TSqlDefaultCache),
            nameof(SqlSequenceGeneratorDataTypeOption),
            nameof(SqlNoMaxValue),
            nameof(SqlNoMinValue),
            nameof(SqlCache),
            nameof(SqlNoCache),
        };

        protected override bool IsApplicable(ISqlCommonSequenceGeneratorOption node, TSqlToSnowContext context)
        {
            // Matching uses the short type name, so a class with the same name in another
            // namespace also matches.
            var nodeType = node.GetType().Name;
            return UnsupportedOptions.ContainsKey(nodeType) || IrrelevantOptions.Contains(nodeType);
        }

        protected override bool ReplaceNode(ISqlCommonSequenceGeneratorOption node, TSqlToSnowContext ctx, out ISqlCommonSequenceGeneratorOption result)
        {
            // Bounds are captured before the node is removed, because the definition replacer
            // later derives START WITH from them.
            SetMinMaxValue(node, ctx);

            var removedOption = GetUnsupportedOptionName(node);
            if (!string.IsNullOrEmpty(removedOption))
            {
                ctx.SequenceTransformationInfo.UnsupportedOptions.Add(removedOption);
            }

            return base.ReplaceNode(node, ctx, out result);
        }

        private string GetUnsupportedOptionName(ISqlCommonSequenceGeneratorOption node)
        {
            // A CYCLE node with its No part set is NO CYCLE; it is still removed but not reported.
            if (node is SqlCycle { No: { HasValue: true } })
            {
                return string.Empty;
            }

            var nodeType = node.GetType().Name;
            return UnsupportedOptions.GetValueOrDefault(nodeType, string.Empty);
        }

        private void SetMinMaxValue(ISqlCommonSequenceGeneratorOption node, TSqlToSnowContext context)
        {
            if (node is SqlMaxValueSequence options)
            {
                // A value that doesn't fit a long, such as a decimal or a number beyond
                // 9223372036854775807, becomes null, so no START WITH is derived from it.
                context.SequenceTransformationInfo.MaxValue  = long.TryParse(options.GeneratorMaxValue.Value.Literal.Text, out var number)
                    ? number
                    : null;
                return;
            }

            if (node is SqlMinValueSequence minValueOptions)
            {
                context.SequenceTransformationInfo.MinValue  = long.TryParse(minValueOptions.MinValue.Value.Literal.Text, out var number)
                    ? number
                    : null;
            }
        }
    }
}
