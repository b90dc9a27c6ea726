/*
 * Matches a SfReturnsNullOnNullInput node by passing its NullInput field to the single matcher
 * supplied at construction. Match returns that matcher's failure directly or combines its success.
 * MultiMatchCompound relays each alternative the matcher yields, and the pattern nests the
 * sub-pattern under "_.NullInput".
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable disable

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SfReturnsNullOnNullInputMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The NullInput field is required, so it is matched directly with no presence check.
            /// </summary>
            IMatcher NullInputPropMatcher;
            public SfReturnsNullOnNullInputMatcher(IMatcher NullInputPropMatcher)
            {
                this.NullInputPropMatcher = NullInputPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfReturnsNullOnNullInput theSfReturnsNullOnNullInput)
                {
                    var result = new MatchResult(true);
                    var subMatchResult = this.NullInputPropMatcher.MatchCompound(theSfReturnsNullOnNullInput.NullInput);
                    // A failure is returned unchanged, so the caller sees the sub-matcher's own
                    // result.
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Each alternative from the NullInput matcher is built on currBs and yielded in turn.
            /// Any other node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var mr = currBs;
                if (compound is SfReturnsNullOnNullInput theSfReturnsNullOnNullInput)
                {
                    foreach (var mr0 in this.NullInputPropMatcher.MultiMatchCompound(theSfReturnsNullOnNullInput.NullInput, mr, ctxt))
                    {
                        mr = mr0;
                        yield return mr;
                    }
                }
            }
            /// <summary>
            /// With sub-pattern X, this writes "(SfReturnsNullOnNullInput _: ((@`_.NullInput`
            /// :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfReturnsNullOnNullInput _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NullInput` :");
                this.NullInputPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
