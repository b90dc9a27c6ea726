/*
 * Matches TdTimeZone nodes through their TimeZoneValues property and renders the matcher as
 * pattern text. The single injected property matcher does all the real work: Match turns its
 * answer into one pass or fail, MultiMatchCompound relays every result it produces from the
 * incoming bindings, and GenerateMatchinePattern wraps its text in a TdTimeZone clause. Nodes of
 * any other type fail.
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
        public class TdTimeZoneMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Assigned only in the constructor and used by all three methods for the
            /// TimeZoneValues property.
            /// </summary>
            private IMatcher TimeZoneValuesPropMatcher;

            public TdTimeZoneMatcher(IMatcher TimeZoneValuesPropMatcher
            )
            {
                this.TimeZoneValuesPropMatcher = TimeZoneValuesPropMatcher;
            }

            public override IMatchResult Match(
                ICompound compound)
            {
                // The as-cast yields null for a null node or any non-TdTimeZone node, and both
                // cases take the else branch.
                var compound_ = compound as TdTimeZone;
                if (compound_ != null)
                {
                    var retv = new MatchResult(true);
                    var propValRes = this.TimeZoneValuesPropMatcher.MatchCompound(compound_.TimeZoneValues);
                    if (!propValRes.Success)
                    {
                        return propValRes;
                    }
                    // Only reached after the property matched, so the returned value carries the
                    // property matcher's combined result.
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
                // currBs is the result built up so far by enclosing matchers, and it seeds the
                // property match.
                IMatchResult nxt_ = currBs;
                var compound_ = compound as TdTimeZone;
                if (compound_ != null)
                {
                    // Results are relayed lazily one by one; when the node is not a TdTimeZone the
                    // method ends without yielding anything.
                    foreach (var nxt__ in this.TimeZoneValuesPropMatcher.MultiMatchCompound(compound_.TimeZoneValues, nxt_, ctxt))
                    {
                        nxt_ = nxt__;
                        yield return nxt_;
                    }
                }
            }

            /// <summary>
            /// For a nested text X this writes (TdTimeZone _: ((@`_.TimeZoneValues` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTimeZone _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TimeZoneValues` :");
                this.TimeZoneValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
