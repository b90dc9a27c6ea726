/*
 * Matches TdStartup nodes by testing their QuotedString property with one injected matcher, and
 * renders that matcher as pattern text. Match gives a single pass or fail, while
 * MultiMatchCompound streams each result the property matcher produces from the caller's current
 * result. A node that is not a TdStartup fails Match and yields nothing from MultiMatchCompound.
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
        public class TdStartupMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Set once by the constructor; every method below hands the QuotedString property to
            /// it.
            /// </summary>
            private IMatcher QuotedStringPropMatcher;

            public TdStartupMatcher(IMatcher QuotedStringPropMatcher
            )
            {
                this.QuotedStringPropMatcher = QuotedStringPropMatcher;
            }

            public override IMatchResult Match(
                ICompound compound)
            {
                var compound_ = compound as TdStartup;
                if (compound_ != null)
                {
                    var retv = new MatchResult(true);
                    var propValRes = this.QuotedStringPropMatcher.MatchCompound(compound_.QuotedString);
                    if (!propValRes.Success)
                    {
                        // A failed property result goes back unchanged rather than being replaced
                        // by MatchResult.Fail.
                        return propValRes;
                    }
                    // On success the property result is combined into a fresh successful result,
                    // and that combined result is returned.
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
                var compound_ = compound as TdStartup;
                if (compound_ != null)
                {
                    // The property matcher starts from currBs and each of its results is passed
                    // straight through, so no property matches means an empty sequence.
                    foreach (var nxt__ in this.QuotedStringPropMatcher.MultiMatchCompound(compound_.QuotedString, nxt_, ctxt))
                    {
                        nxt_ = nxt__;
                        yield return nxt_;
                    }
                }
            }

            /// <summary>
            /// Writes (TdStartup _: ((@`_.QuotedString` :X))) where X is the property matcher's own
            /// text; the three opening and three closing parentheses stay balanced.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdStartup _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.QuotedString` :");
                this.QuotedStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
