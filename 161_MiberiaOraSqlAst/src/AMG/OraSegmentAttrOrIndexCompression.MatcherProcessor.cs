/*
 * Matches a node whose SegmentAttrOrIndexCompression property is a two-way choice, and prints the
 * matching pattern. The ChoiceMatcher holds one Kind and one inner matcher. A node matches only
 * when its own choice Kind equals that Kind, and the value for that Kind is then matched: Value1
 * for 1, Value2 for 2. Match combines that single result into a success. MultiMatchCompound
 * threads the incoming result through the inner matcher and yields each outcome.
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
        public class OraSegmentAttrOrIndexCompressionMatcher : BaseTypeMatcher
        {
            ChoiceMatcher SegmentAttrOrIndexCompressionPropMatcher { get; }
            public OraSegmentAttrOrIndexCompressionMatcher(
                ChoiceMatcher SegmentAttrOrIndexCompressionPropMatcher
            )
            {
                this.SegmentAttrOrIndexCompressionPropMatcher = SegmentAttrOrIndexCompressionPropMatcher;
            }
            //Single Match for OraSegmentAttrOrIndexCompression.
            public override IMatchResult Match(ICompound compound)
            {
                // Only OraSegmentAttrOrIndexCompression nodes are looked at. Anything else returns
                // MatchResult.Fail.
                if (compound is OraSegmentAttrOrIndexCompression c1)
                {
                    var en1 = new MatchResult(true);
                    IMatchResult r_1;
                    // The Kind check comes first, so a matcher built for one alternative never
                    // examines the other alternative's value. Example: the matcher has Kind 1 and
                    // the node has Kind 1, so Value1 goes to the inner matcher. If the node has
                    // Kind 2 instead, the result is Fail.
                    if (c1.SegmentAttrOrIndexCompression.Kind == SegmentAttrOrIndexCompressionPropMatcher.Kind)
                        if (c1.SegmentAttrOrIndexCompression.Kind == 1)
                            r_1 = SegmentAttrOrIndexCompressionPropMatcher.Matcher.MatchCompound(c1.SegmentAttrOrIndexCompression.Value1);
                        else if (c1.SegmentAttrOrIndexCompression.Kind == 2)
                            r_1 = SegmentAttrOrIndexCompressionPropMatcher.Matcher.MatchCompound(c1.SegmentAttrOrIndexCompression.Value2);
                        else
                            r_1 = MatchResult.Fail;
                    else
                        r_1 = MatchResult.Fail;
                    // When the chosen value fails, its own failing result is returned. Otherwise
                    // it is combined into the success seed.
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
                if (compound is OraSegmentAttrOrIndexCompression c2)
                {
                    // A Kind mismatch skips everything here and yields no results.
                    if (c2.SegmentAttrOrIndexCompression.Kind == SegmentAttrOrIndexCompressionPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> seq_1;
                        // Only Kinds 1 and 2 have a value to match. Any other Kind stops the
                        // sequence before anything is yielded.
                        if (c2.SegmentAttrOrIndexCompression.Kind == 1)
                            seq_1 = SegmentAttrOrIndexCompressionPropMatcher.Matcher.MultiMatchCompound(c2.SegmentAttrOrIndexCompression.Value1, acc, ctxt);
                        else if (c2.SegmentAttrOrIndexCompression.Kind == 2)
                            seq_1 = SegmentAttrOrIndexCompressionPropMatcher.Matcher.MultiMatchCompound(c2.SegmentAttrOrIndexCompression.Value2, acc, ctxt);
                        else
                            yield break;
                        // Every match of the chosen value is yielded, each built on the result
                        // passed in.
                        foreach (var subRs_1 in seq_1)
                        {
                            acc = subRs_1;
                            yield return acc;
                        }
                    }
                }
            }

            /// <summary>
            /// With a choice pattern K, the output is (OraSegmentAttrOrIndexCompression _:
            /// ((@`_.SegmentAttrOrIndexCompression` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraSegmentAttrOrIndexCompression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SegmentAttrOrIndexCompression` :");
                SegmentAttrOrIndexCompressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
