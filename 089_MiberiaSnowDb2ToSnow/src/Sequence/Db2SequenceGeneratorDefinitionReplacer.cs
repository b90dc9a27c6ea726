/*
 * Converts a sequence generator definition into a Snowflake CREATE SEQUENCE. BeforeChildren gives
 * the context a fresh Db2SequenceTransformationInfo, which the option replacers fill while the
 * children are processed: one records a negative increment, the other removes bound, cycle and
 * cache-like options while recording bounds and unsupported names. NewNode then reads that info to
 * derive START WITH and an issue, and clears it.
 */
namespace Miberia.Snow.Db2ToSnow.Sequence
{
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.SnowFlake.Sql.Ast;
    using global::Miberia.Snow.Assessment;
    using global::Miberia.Snow.Issues;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Atom = Zenletia.Common.AST.Atom;

    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2SequenceGeneratorDefinitionReplacer : Db2TopLevelObjectReplaceAstDelegate<SqlSequenceGeneratorDefinition, SfCreateSequence>
    {
        protected override void BeforeChildren(SqlSequenceGeneratorDefinition node, Db2ToSnowContext ctx)
        {
            // Both option replacers do nothing while this is null, so they act only inside a
            // sequence definition.
            ctx.SequenceTransformationInfo = new Db2SequenceTransformationInfo();
        }

        protected override SfCreateSequence NewNode(SqlSequenceGeneratorDefinition node, Db2ToSnowContext ctx)
        {
            var objectTag = ObjectTaggingProvider.GetObjectTagComment(ctx);

            // Options with NO ORDER are replaced in place by NoOrderNoSpaces. ORDER without NO is
            // kept as is.
            List<ISqlCommonSequenceGeneratorOption> options = ConvertOrderOptions(node.Options.ToList());

            // Runs before the node is built so that a derived START WITH is part of the option
            // list passed to CreateSequence.
            TryAddStartWithOption(ctx, options);

            var result = Sf.CreateSequence(
                node.SequenceGeneratorName,
                node.StartOption.Value,
                node.IfNotExists.Value,
                options: options,
                commentClause: objectTag);

            // Names come from a HashSet, so each unsupported option is listed once, joined with
            // commas, for example "CYCLE, MAX VALUE".
            if (ctx.SequenceTransformationInfo.UnsupportedOptions.Count > 0)
            {
                var unsupportedOptions = string.Join(", ", ctx.SequenceTransformationInfo.UnsupportedOptions);

                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedSequenceOptions, default, unsupportedOptions);
            }

            // Clearing the info switches the option replacers off for options outside this
            // definition.
            ctx.SequenceTransformationInfo = null;

            return result;
        }

        private List<ISqlCommonSequenceGeneratorOption> ConvertOrderOptions(List<ISqlCommonSequenceGeneratorOption> options)
        {
            for (int i = 0; i < options.Count; i++)
            {
                if (options[i] is SqlOrder order && order.No.HasValue)
                {
                    options[i] = SqlEmit.Instance.NoOrderNoSpaces();
                }
            }

            return options;
        }

        private void TryAddStartWithOption(Db2ToSnowContext context, List<ISqlCommonSequenceGeneratorOption> options)
        {
            // An explicit START WITH is kept, and no start value is derived.
            bool hasStartOption = options.Any(x => x is SqlSequenceGeneratorStartWithOption);

            if (hasStartOption)
            {
                return;
            }

            var newStartValue = GetStartWithOption(context);

            if (newStartValue != null)
            {
                // Inserted at index 0 so the derived start comes before the other options.
                options.Insert(0, newStartValue);
            }
        }

        private SqlSequenceGeneratorStartWithOption GetStartWithOption(Db2ToSnowContext context)
        {
            // A descending sequence starts at its MAXVALUE and an ascending one at its MINVALUE.
            // With INCREMENT BY -1 and MAXVALUE 100, the start becomes 100. Each bound is null
            // when its option was absent or its text did not parse as a long.
            long? start = context.SequenceTransformationInfo.HasNegativeIncrement ?
                context.SequenceTransformationInfo.MaxValue :
                context.SequenceTransformationInfo.MinValue;

            if (start.HasValue)
            {
                return Sql.SequenceGeneratorStartWithOption(
                    Sql.SequenceGeneratorStartValue(
                        Sql.SignedNumericLiteral(
                            Miberia.AnsiSql.AST.SqlEmitExt.Literal(Sql, start.Value.ToString(), LiteralKind.Numeric, default),
                            default)),
                    true);
            }

            // With no usable bound, no START WITH option is added.
            return null;
        }
    }
}
