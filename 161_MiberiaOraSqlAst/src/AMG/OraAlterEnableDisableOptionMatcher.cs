/*
 * Checks whether an AST node is an OraAlterEnableDisableOption and whether its one
 * EnableDisableKeyword atom satisfies a given matcher. It also renders that check as a text
 * pattern. Match gives a single result, and MultiMatchCompound passes the incoming binding state
 * to the keyword matcher and yields each state it returns.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class OraAlterEnableDisableOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Always applied to the keyword, since the property is matched with no presence test.
            /// </summary>
            IMatcher EnableDisableKeywordPropMatcher;

            public
            OraAlterEnableDisableOptionMatcher(IMatcher EnableDisableKeywordPropMatcher)
            {
                this.EnableDisableKeywordPropMatcher = EnableDisableKeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraAlterEnableDisableOption)
                {
                    IMatchResult r;
                    OraAlterEnableDisableOption _ = (OraAlterEnableDisableOption)compound;
                    result = new MatchResult(true);
                    // A failed keyword match is returned directly; a success is combined into the
                    // starting successful result.
                    r = EnableDisableKeywordPropMatcher.MatchAtom(_.EnableDisableKeyword);
                    if (!r.Success)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// A node of another type yields an empty sequence rather than a failed result. For
            /// this type, the results are exactly the keyword matcher's states, in its order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsCopy = currBs;
                if (compound is OraAlterEnableDisableOption)
                {
                    OraAlterEnableDisableOption _ = (OraAlterEnableDisableOption)compound;
                    foreach (var oss in EnableDisableKeywordPropMatcher.MultiMatchAtom(_.EnableDisableKeyword, currBsCopy, ctxt))
                    {
                        currBsCopy = oss;
                        yield return currBsCopy;
                    }
                }
            }

            /// <summary>
            /// Writes "(OraAlterEnableDisableOption _: ((@`_.EnableDisableKeyword` :" followed by
            /// the keyword matcher's pattern and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAlterEnableDisableOption");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("EnableDisableKeyword");
                builder.Append("`");
                builder.Append(" :");
                EnableDisableKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
