/*
 * Matches a cursor FETCH statement node, requiring both its Variables and its CursorName to match
 * their sub-matchers. Match checks Variables first and then CursorName, and returns either the
 * first failing result as is or one combined result. MultiMatchCompound enumerates each pairing,
 * using every Variables result as the starting bindings for CursorName. GenerateMatchinePattern
 * renders the two-part pattern as text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Vt.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class VtCursorFetchStatementMatcher : BaseTypeMatcher
        {
            private IMatcher VariablesPropMatcher;

            private IMatcher CursorNamePropMatcher;

            public VtCursorFetchStatementMatcher(IMatcher VariablesPropMatcher, IMatcher CursorNamePropMatcher)
            {
                this.VariablesPropMatcher = VariablesPropMatcher;
                this.CursorNamePropMatcher = CursorNamePropMatcher;
            }

            /// <summary>
            /// Because the first failure is returned directly, a caller gets the sub-matcher's own
            /// failed result; only a wrong node type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is VtCursorFetchStatement)
                {
                    IMatchResult res;
                    VtCursorFetchStatement a = (VtCursorFetchStatement)compound;

                    Bs = new MatchResult(true);
                    res = VariablesPropMatcher.MatchCompound(a.Variables);
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                    res = CursorNamePropMatcher.MatchCompound(a.CursorName);
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                }
                else
                {
                    Bs = MatchResult.Fail;
                }
                return Bs;
            }

            /// <summary>
            /// CursorName is matched once per Variables result, starting from that result's
            /// bindings, so 2 Variables results each followed by 1 CursorName result give 2
            /// outputs. An empty inner sequence simply drops that branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is VtCursorFetchStatement)
                {
                    VtCursorFetchStatement a = (VtCursorFetchStatement)compound;

                    foreach (var b1 in VariablesPropMatcher.MultiMatchCompound(a.Variables, currB, ctxt))
                    {
                        currB = b1;
                        foreach (var b2 in CursorNamePropMatcher.MultiMatchCompound(a.CursorName, currB, ctxt))
                        {
                            currB = b2;
                            yield return currB;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes "(VtCursorFetchStatement _: ((@`_.Variables` :V)&(@`_.CursorName` :C)))",
                // where V and C are written by the sub-matchers.
                builder.Append("(");
                builder.Append("VtCursorFetchStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Variables` :");
                VariablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CursorName` :");
                CursorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

    }
}
