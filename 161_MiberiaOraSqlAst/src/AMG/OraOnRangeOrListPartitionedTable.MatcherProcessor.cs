/*
 * Matches a range-or-list partitioned-table node against a pattern through its one
 * ListOrRangePartitionSequence property, and prints that pattern. Match returns a single combined
 * result. MultiMatchCompound yields each result that the property matcher finds, starting from the
 * incoming one. Both paths use the one property matcher passed to the constructor, and both reject
 * nodes of any other type.
 */
using System;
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
        public class OraOnRangeOrListPartitionedTableMatcher : BaseTypeMatcher
        {
            IMatcher ListOrRangePartitionSequencePropMatcher { get; }
            public OraOnRangeOrListPartitionedTableMatcher(
                IMatcher ListOrRangePartitionSequencePropMatcher
            )
            {
                this.ListOrRangePartitionSequencePropMatcher = ListOrRangePartitionSequencePropMatcher;
            }
            //Single Match for OraOnRangeOrListPartitionedTable.
            public override IMatchResult Match(ICompound compound)
            {
                // A type test guards every access to the property. Any other compound gets
                // MatchResult.Fail, not an exception.
                if (compound is OraOnRangeOrListPartitionedTable c2)
                {
                    // The result is a success seed combined with the property result. If the
                    // property fails, that failing result is returned as it is.
                    var en1 = new MatchResult(true);
                    var r_1 = ListOrRangePartitionSequencePropMatcher.MatchCompound(c2.ListOrRangePartitionSequence);
                    if (!r_1.Success)
                        return r_1;
                    en1 = en1.Combine(r_1);
                    return en1;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var acc = currBs;
                if (compound is OraOnRangeOrListPartitionedTable c3)
                {
                    // The property matcher receives acc as its starting point. Each result it
                    // yields is passed on unchanged, so the number of outputs equals the number of
                    // property matches.
                    foreach (var subRs_1 in ListOrRangePartitionSequencePropMatcher.MultiMatchCompound(c3.ListOrRangePartitionSequence, acc, ctxt))
                    {
                        acc = subRs_1;
                        yield return acc;
                    }
                }
            }

            /// <summary>
            /// With a sequence pattern S, the output is (OraOnRangeOrListPartitionedTable _:
            /// ((@`_.ListOrRangePartitionSequence` :S))). The outer brackets wrap the type, and the
            /// inner ones wrap the property binding.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOnRangeOrListPartitionedTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ListOrRangePartitionSequence` :");
                ListOrRangePartitionSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
