/*
 * Removes bound, cycle and irrelevant options from a sequence being converted, matching nodes by
 * runtime class name. Before each removal it records bounds in the shared
 * Db2SequenceTransformationInfo for START WITH, and collects unsupported option names for the
 * issue attached by Db2SequenceGeneratorDefinitionReplacer.
 */
namespace Miberia.Snow.Db2ToSnow.Sequence
{
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.Snow.Common;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;

    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2SequenceGeneratorOptionRemoveReplacer : BaseRemoveNodeReplacer<ISqlCommonSequenceGeneratorOption, Db2ToSnowContext>
    {
        /// <summary>
        /// Keys are class names compared with GetType().Name. Values are the names shown in the
        /// unsupported-options issue.
        /// </summary>
        private static readonly Dictionary<string, string> UnsupportedOptions = new()
        {
            { nameof(SqlCycle), "CYCLE" },
            { nameof(SqlMaxValueSequence), "MAX VALUE" },
            { nameof(SqlMinValueSequence), "MIN VALUE" },
        };

        /// <summary>
        /// These options are dropped without any issue being reported.
        /// </summary>
        private static readonly HashSet<string> IrrelevantOptions = new()
        {
            nameof(SqlCache),
            nameof(SqlNoCache),
            nameof(SqlSequenceGeneratorDataTypeOption),
            nameof(SqlNoMaxValue),
            nameof(SqlNoMinValue),
        };

        protected override bool IsApplicable(ISqlCommonSequenceGeneratorOption node, Db2ToSnowContext context)
        {
            // Outside a sequence definition the info is null, and the options are left alone.
            if (context.SequenceTransformationInfo == null)
            {
                return false;
            }

            string nodeName = node.GetType().Name;

            // Matching uses the simple type name, so only classes with exactly these names are
            // removed.
            return UnsupportedOptions.ContainsKey(nodeName) || IrrelevantOptions.Contains(nodeName);
        }

        protected override bool ReplaceNode(ISqlCommonSequenceGeneratorOption node, Db2ToSnowContext ctx, out ISqlCommonSequenceGeneratorOption result)
        {
            // MINVALUE and MAXVALUE bounds are recorded even though the option itself is removed.
            SetMinMaxValue(node, ctx);

            string unsupportedOptionName = GetUnsupportedOptionName(node);

            if (!string.IsNullOrEmpty(unsupportedOptionName))
            {
                ctx.SequenceTransformationInfo.UnsupportedOptions.Add(unsupportedOptionName);
            }

            return base.ReplaceNode(node, ctx, out result);
        }

        private string GetUnsupportedOptionName(ISqlCommonSequenceGeneratorOption node)
        {
            // The NO CYCLE option is still removed by the base call, only without an issue.
            if (node is SqlCycle cycle && cycle.No.HasValue)
            {
                // NO CYCLE is supported
                return string.Empty;
            }

            string nodeName = node.GetType().Name;

            return UnsupportedOptions.GetValueOrDefault(nodeName, string.Empty);
        }

        private void SetMinMaxValue(ISqlCommonSequenceGeneratorOption node, Db2ToSnowContext context)
        {
            if (node is SqlMaxValueSequence maxValueSeq)
            {
                // Text that does not parse as a long, such as a value beyond the long range, is
                // stored as null, so no START WITH is derived from it.
                context.SequenceTransformationInfo.MaxValue = long.TryParse(maxValueSeq.GeneratorMaxValue.Value.Literal.Text, out long maxValue) ?
                    maxValue :
                    null;
            }
            else if (node is SqlMinValueSequence minValueSeq)
            {
                context.SequenceTransformationInfo.MinValue = long.TryParse(minValueSeq.MinValue.Value.Literal.Text, out long minValue) ?
                    minValue :
                    null;
            }
        }
    }
}
