/*
 * Matches an unbound cursor OPEN statement by its CursorName, its Query and an optional Using
 * property, in that order. Match stops at the first failing property and returns that failure, or
 * else returns one result combining all three. MultiMatchCompound enumerates every combination,
 * threading the bindings from CursorName to Query to Using. GenerateMatchinePattern prints the
 * pattern with one "@`_.Property` :" group per property.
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
        public class VtCursorUnboundOpenStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matchers for the cursor name and the query; if either fails, the match
            /// fails.
            /// </summary>
            private IMatcher CursorNamePropMatcher;

            private IMatcher QueryPropMatcher;

            /// <summary>
            /// Specified says whether the pattern expects a Using value, and Matcher is applied to
            /// it when both the node and the pattern have one.
            /// </summary>
            private OptionMatcher UsingPropMatcher;

            public VtCursorUnboundOpenStatementMatcher(IMatcher CursorNamePropMatcher, IMatcher QueryPropMatcher, OptionMatcher UsingPropMatcher)
            {
                this.CursorNamePropMatcher = CursorNamePropMatcher;
                this.QueryPropMatcher = QueryPropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
            }

            /// <summary>
            /// A node of another type gives MatchResult.Fail, while a failing property gives that
            /// property's own failed result, so Success is what tells whether the node matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is VtCursorUnboundOpenStatement)
                {
                    IMatchResult res;
                    VtCursorUnboundOpenStatement a = (VtCursorUnboundOpenStatement)compound;

                    Bs = new MatchResult(true);
                    res = CursorNamePropMatcher.MatchCompound(a.CursorName);
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                    res = QueryPropMatcher.MatchCompound(a.Query);
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                    // Using follows the presence rule: present and specified runs the sub-matcher,
                    // and absent and unspecified gives a plain success. For example, a statement
                    // with Using tested against a pattern whose Using is unspecified returns Fail,
                    // even though CursorName and Query matched.
                    if (a.Using.HasValue && UsingPropMatcher.Specified)
                    {
                        res = UsingPropMatcher.Matcher.MatchCompound(a.Using.Value);
                    }
                    else if (!a.Using.HasValue && !UsingPropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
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
            /// With 1 CursorName result, 3 Query results and Using absent on both sides, 3 results
            /// are yielded, each being a Query result passed through unchanged. A node of another
            /// type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is VtCursorUnboundOpenStatement)
                {
                    VtCursorUnboundOpenStatement a = (VtCursorUnboundOpenStatement)compound;

                    foreach (var b1 in CursorNamePropMatcher.MultiMatchCompound(a.CursorName, currB, ctxt))
                    {
                        currB = b1;
                        foreach (var b2 in QueryPropMatcher.MultiMatchCompound(a.Query, currB, ctxt))
                        {
                            currB = b2;
                            IEnumerable<IMatchResult> b3;
                            if (a.Using.HasValue && UsingPropMatcher.Specified)
                            {
                                b3 = UsingPropMatcher.Matcher.MultiMatchCompound(a.Using.Value, currB, ctxt);
                            }
                            else if (!a.Using.HasValue && !UsingPropMatcher.Specified)
                            {
                                b3 = MatchResult.SingleElementSequence(currB);
                            }
                            else
                            {
                                // The check reads only the node and the pattern, so it fails on
                                // the first branch reached and the sequence ends empty.
                                yield break;
                            }
                            foreach (var b in b3)
                            {
                                currB = b;
                                yield return currB;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes "(VtCursorUnboundOpenStatement _: ((@`_.CursorName` :N)&(@`_.Query`
                // :Q)&(@`_.Using` :U)))", where N, Q and U are written by the sub-matchers.
                builder.Append("(");
                builder.Append("VtCursorUnboundOpenStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CursorName` :");
                CursorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Query` :");
                QueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

    }
}
