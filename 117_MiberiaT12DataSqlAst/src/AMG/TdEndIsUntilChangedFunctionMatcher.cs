/*
 * Matches a TdEndIsUntilChangedFunction node against an optional matcher for its Not property.
 * Match gives one combined result. MultiMatchCompound lazily yields every result the Not matcher
 * produces, threading the caller's current result through. GenerateMatchinePattern writes the
 * equivalent pattern text. Both match paths apply the same presence rule: a present Not needs a
 * specified matcher, and an absent Not needs an unspecified one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using static Zenletia.Common.Tools.Matching.MatchResult;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public class TdEndIsUntilChangedFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Set once by the constructor. Its Specified flag decides whether the node's Not value
            /// must be present, and its Matcher is used only when both sides are present.
            /// </summary>
            private OptionMatcher NotPropMatcher;

            public TdEndIsUntilChangedFunctionMatcher(OptionMatcher NotPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdEndIsUntilChangedFunction)
                {
                    IMatchResult propResult;
                    TdEndIsUntilChangedFunction node = ((TdEndIsUntilChangedFunction)(compound));
                    result = new MatchResult(true);
                    // Present Not with a specified matcher delegates to MatchCompound. Both absent
                    // counts as success. Any other pairing fails, e.g. a node with no Not checked
                    // by a specified matcher.
                    if (node.Not.HasValue && this.NotPropMatcher.Specified)
                    {
                        propResult = this.NotPropMatcher.Matcher.MatchCompound(node.Not.Value);
                    }
                    else if (!node.Not.HasValue && !this.NotPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = Fail;
                    }
                    // The failing property result is returned as it is, not replaced by the
                    // generic Fail, so the caller sees the Not matcher's own result.
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                }
                else
                {
                    result = Fail;
                }
                return result;
            }

            /// <summary>
            /// The iterator is lazy, so nothing is checked until the caller enumerates. Each
            /// yielded result comes from the Not matcher started from currBs, or is currBs itself
            /// when Not is absent on both sides.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                if (compound is TdEndIsUntilChangedFunction)
                {
                    TdEndIsUntilChangedFunction node = ((TdEndIsUntilChangedFunction)(compound));
                    IEnumerable<IMatchResult> notMatches;
                    if (node.Not.HasValue && this.NotPropMatcher.Specified)
                    {
                        notMatches = this.NotPropMatcher.Matcher.MultiMatchCompound(node.Not.Value, current, ctxt);
                    }
                    else if (!node.Not.HasValue && !this.NotPropMatcher.Specified)
                    {
                        notMatches = SingleElementSequence(current);
                    }
                    else
                    {
                        // A presence mismatch ends the sequence with no results. This is how this
                        // method signals failure, since it never yields a failed result.
                        yield break;
                    }
                    foreach (IMatchResult notMatch in notMatches)
                    {
                        current = notMatch;
                        yield return current;
                    }
                }
                yield break;
            }

            /// <summary>
            /// Produces (TdEndIsUntilChangedFunction _: ((@`_.Not` :X))), where X is whatever the
            /// option matcher writes for itself.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdEndIsUntilChangedFunction _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append(@"@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
               builder.Append(")");
               builder.Append(")");
            }
        }
    }
}
