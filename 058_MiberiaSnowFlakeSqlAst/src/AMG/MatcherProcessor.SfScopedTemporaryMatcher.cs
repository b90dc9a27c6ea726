/*
 * Matches a SfScopedTemporary node by checking its optional Scope field against an OptionMatcher.
 * If the scope is present and the matcher is specified, the scope is matched. If both are absent,
 * the match succeeds, and any other pairing fails.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable disable

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfScopedTemporaryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The OptionMatcher supplies both Specified, which is the presence expectation, and
            /// the inner Matcher used on the scope value.
            /// </summary>
            OptionMatcher ScopePropMatcher;
            public SfScopedTemporaryMatcher(OptionMatcher ScopePropMatcher)
            {
                this.ScopePropMatcher = ScopePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfScopedTemporary theSfScopedTemporary)
                {
                    var result = new MatchResult(true);
                    IMatchResult subMatchResult;
                    // Example: a node with no Scope against a specified matcher fails, and a node
                    // with a Scope against an unspecified matcher also fails.
                    if (theSfScopedTemporary.Scope.HasValue && this.ScopePropMatcher.Specified)
                        subMatchResult = this.ScopePropMatcher.Matcher.MatchCompound(theSfScopedTemporary.Scope.Value);
                    else if (!theSfScopedTemporary.Scope.HasValue && !this.ScopePropMatcher.Specified)
                        subMatchResult = new MatchResult(true);
                    else
                        subMatchResult = MatchResult.Fail;
                    // A failed sub-result is returned unchanged, and a success is combined into
                    // the fresh result.
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    return result;
                }
                else
                {
                    // Any node that is not a SfScopedTemporary fails before its scope is examined.
                    return MatchResult.Fail;
                }
            }
        }
    }
}
