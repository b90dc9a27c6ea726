/*
 * Matches a TdWithTimeZoneAttribute node by its single required WithTimeZone property. Match
 * type-checks the node and returns the property match's failure unchanged, or its success combined
 * into a fresh result. MultiMatchCompound yields every alternative the property matcher produces
 * from the incoming result. GenerateMatchinePattern writes the pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class TdWithTimeZoneAttributeMatcher : BaseTypeMatcher
        {
            private IMatcher WithTimeZonePropMatcher;

            public TdWithTimeZoneAttributeMatcher(IMatcher WithTimeZonePropMatcher)
            {
                this.WithTimeZonePropMatcher = WithTimeZonePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdWithTimeZoneAttribute typedCompound)
                {
                    var baseResult = new MatchResult(true);
                    var currResult_0 = WithTimeZonePropMatcher.MatchCompound(typedCompound.WithTimeZone);
                    // Returning the sub-result itself, rather than MatchResult.Fail, hands the
                    // caller the property's own failure.
                    if (!currResult_0.Success) return currResult_0;
                    baseResult = baseResult.Combine(currResult_0);
                    return baseResult;
                }
                return MatchResult.Fail;
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastResult = currBs;

                // Yields nothing for other node types, and nothing if WithTimeZone has no match.
                if (compound is TdWithTimeZoneAttribute typedCompound_0)
                {
                    foreach (var result in WithTimeZonePropMatcher.MultiMatchCompound(typedCompound_0.WithTimeZone, lastResult, ctxt))
                    {
                        lastResult = result;
                        yield return lastResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Example: (TdWithTimeZoneAttribute _: ((@`_.WithTimeZone` :…))), where the
                // ellipsis is the sub-matcher's text.
                builder.Append("(");
                builder.Append("TdWithTimeZoneAttribute _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WithTimeZone` :");
                WithTimeZonePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
