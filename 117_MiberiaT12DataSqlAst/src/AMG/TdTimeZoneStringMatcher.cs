/*
 * Matches TdTimeZoneString nodes, which have a nullable Sign and a TimeZoneString property, and
 * renders the matcher as pattern text. Sign is handled through an OptionMatcher whose Specified
 * flag has to agree with whether the node has a Sign; disagreement fails at once. Both Match and
 * MultiMatchCompound test Sign first and TimeZoneString second. In MultiMatchCompound each Sign
 * result seeds the TimeZoneString match, so the output is every combination of the two.
 * Non-TdTimeZoneString nodes fail.
 */
using System.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class TdTimeZoneStringMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified is compared with Sign.HasValue on the node, and Matcher is consulted only
            /// when both are true.
            /// </summary>
            private OptionMatcher SignPropMatcher;
            private IMatcher TimeZoneStringPropMatcher;

            public TdTimeZoneStringMatcher(OptionMatcher SignPropMatcher,
            IMatcher TimeZoneStringPropMatcher
            )
            {
                this.SignPropMatcher = SignPropMatcher;
                this.TimeZoneStringPropMatcher = TimeZoneStringPropMatcher;
            }

            public override IMatchResult Match(
                ICompound compound)
            {
                var compound_ = compound as TdTimeZoneString;
                if (compound_ != null)
                {
                    var retv = new MatchResult(true);
                    IMatchResult propValRes;
                    // Four cases: Sign present and Specified goes to the sign matcher; neither
                    // present gives an automatic success; a node with a Sign against an
                    // unspecified option, or no Sign against a specified option, fails.
                    if ((compound_.Sign.HasValue) && (SignPropMatcher.Specified))
                    {
                        propValRes = SignPropMatcher.Matcher.MatchCompound(compound_.Sign.Value);
                    }
                    else if (!(compound_.Sign.HasValue) && (!SignPropMatcher.Specified))
                    {
                        propValRes = new MatchResult(true);
                    }
                    else
                    {
                        propValRes = MatchResult.Fail;
                    }
                    if (!propValRes.Success)
                    {
                        return propValRes;
                    }
                    // Sign is checked before TimeZoneString, so a sign failure returns early and
                    // TimeZoneStringPropMatcher is never called.
                    retv = retv.Combine(propValRes);
                    propValRes = this.TimeZoneStringPropMatcher.MatchCompound(compound_.TimeZoneString);
                    if (!propValRes.Success)
                    {
                        return propValRes;
                    }
                    retv = retv.Combine(propValRes);
                    return retv;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt)
            {
                var nxt_ = currBs;
                var compound_ = compound as TdTimeZoneString;
                if (compound_ != null)
                {
                    IEnumerable<IMatchResult> firstPropEnum;
                    if ((compound_.Sign.HasValue) && (SignPropMatcher.Specified))
                    {
                        firstPropEnum = SignPropMatcher.Matcher.MultiMatchCompound(compound_.Sign.Value, nxt_, ctxt);
                    }
                    else if (!(compound_.Sign.HasValue) && (!SignPropMatcher.Specified))
                    {
                        // With no Sign on either side, the current bindings pass through unchanged
                        // as a one-element sequence, so the loop below still runs once.
                        firstPropEnum = MatchResult.SingleElementSequence(nxt_);
                    }
                    else
                    {
                        // A Sign present on only one side ends the sequence with no results.
                        yield break;
                    }
                    foreach (var nxt__ in firstPropEnum)
                    {
                        // Each sign result becomes the start for the TimeZoneString matcher, so
                        // bindings made on Sign carry into the second property; two sign results
                        // with three string results each yield six results.
                        nxt_ = nxt__;
                        foreach (var nxt___ in this.TimeZoneStringPropMatcher.MultiMatchCompound(compound_.TimeZoneString, nxt_, ctxt))
                        {
                            nxt_ = nxt___;
                            yield return nxt_;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTimeZoneString _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Sign` :");
                this.SignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & joins the two property clauses, giving (TdTimeZoneString _: ((@`_.Sign`
                // :S)&(@`_.TimeZoneString` :T))) for nested texts S and T.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TimeZoneString` :");
                this.TimeZoneStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
