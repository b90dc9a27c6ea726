/*
 * Finds every way a subpartition-item node can match a pattern, and writes that pattern out as
 * text. MultiMatchCompound first checks the optional Ident against its option matcher. It then
 * passes each result that survives into the PartitionDescription matcher, so results flow left to
 * right through the properties and every combination is yielded. GenerateMatchinePattern writes
 * the same two properties, in the same order, joined by '&'.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    abstract partial class MatcherProcessor
    {
        public partial class OraOnPartitionedTableSubpartitionItemMatcher : BaseTypeMatcher
        {
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var acc = currBs;
                if (compound is OraOnPartitionedTableSubpartitionItem c3)
                {
                    IEnumerable<IMatchResult> seq_1;
                    // There are three cases. If Ident is present and the pattern specifies it, the
                    // call is delegated. If both are absent, the incoming result is kept as the
                    // only one. If only one side has it, nothing is yielded.
                    if (c3.Ident.HasValue && IdentPropMatcher.Specified)
                        seq_1 = IdentPropMatcher.Matcher.MultiMatchCompound(c3.Ident.Value, acc, ctxt);
                    else if (!c3.Ident.HasValue && !IdentPropMatcher.Specified)
                        seq_1 = acc.SingleElementSequence();
                    else
                        yield break;
                    foreach (var subRs_1 in seq_1)
                    {
                        acc = subRs_1;
                        // Each Ident result becomes the starting result for PartitionDescription.
                        // For example, one Ident result followed by two description results yields
                        // two outputs.
                        foreach (var subRs_2 in PartitionDescriptionPropMatcher.MultiMatchCompound(c3.PartitionDescription, acc, ctxt))
                        {
                            acc = subRs_2;
                            yield return acc;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOnPartitionedTableSubpartitionItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Ident` :");
                IdentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionDescription` :");
                PartitionDescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
