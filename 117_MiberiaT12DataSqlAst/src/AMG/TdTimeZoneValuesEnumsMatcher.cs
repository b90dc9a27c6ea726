/*
 * Matches TdTimeZoneValuesEnums nodes through their TimeZoneEnums property and renders the matcher
 * as pattern text. Unlike the compound-valued properties of the neighbouring matchers, this
 * property goes through the injected matcher's atom entry points, MatchAtom and MultiMatchAtom.
 * Match returns the property failure directly or a combined success, MultiMatchCompound relays
 * every atom result from the incoming bindings, and any other node type fails.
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
        public class TdTimeZoneValuesEnumsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Only its atom methods are used on the property value; the pattern generator also
            /// calls it for text.
            /// </summary>
            private IMatcher TimeZoneEnumsPropMatcher;

            public TdTimeZoneValuesEnumsMatcher(IMatcher TimeZoneEnumsPropMatcher
            )
            {
                this.TimeZoneEnumsPropMatcher = TimeZoneEnumsPropMatcher;
            }

            public override IMatchResult Match(
                ICompound compound)
            {
                var compound_ = compound as TdTimeZoneValuesEnums;
                if (compound_ != null)
                {
                    var retv = new MatchResult(true);
                    // TimeZoneEnums is passed to MatchAtom rather than MatchCompound, so the
                    // injected matcher has to handle that value as an atom.
                    var propValRes = this.TimeZoneEnumsPropMatcher.MatchAtom(compound_.TimeZoneEnums);
                    if (!propValRes.Success)
                    {
                        // The failing atom result is returned as is, keeping whatever the atom
                        // matcher reported.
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
                IMatchResult nxt_ = currBs;
                var compound_ = compound as TdTimeZoneValuesEnums;
                if (compound_ != null)
                {
                    // Each atom result from MultiMatchAtom, seeded with currBs, is yielded as soon
                    // as it is produced; a non-matching node type yields an empty sequence.
                    foreach (var nxt__ in this.TimeZoneEnumsPropMatcher.MultiMatchAtom(compound_.TimeZoneEnums, nxt_, ctxt))
                    {
                        nxt_ = nxt__;
                        yield return nxt_;
                    }
                }
            }

            /// <summary>
            /// For a nested text X this writes (TdTimeZoneValuesEnums _: ((@`_.TimeZoneEnums`
            /// :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTimeZoneValuesEnums _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TimeZoneEnums` :");
                this.TimeZoneEnumsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
