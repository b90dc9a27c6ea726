/*
 * Enumerates matches of a bound cursor OPEN statement. It runs the cursor name matcher, then the
 * arguments matcher, then the optional Using matcher, and each one starts from the bindings left
 * by the one before. GenerateMatchinePattern prints the same three-part pattern as text, joined
 * with "&".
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
        public partial class VtCursorBoundOpenStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Results come out in nested order: all Arguments results for the first CursorName
            /// result come before those for the next one. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is VtCursorBoundOpenStatement)
                {
                    VtCursorBoundOpenStatement a = (VtCursorBoundOpenStatement)compound;

                    foreach (var b1 in CursorNamePropMatcher.MultiMatchCompound(a.CursorName, currB, ctxt))
                    {
                        currB = b1;
                        foreach (var b2 in ArgumentsPropMatcher.MultiMatchCompound(a.Arguments, currB, ctxt))
                        {
                            currB = b2;
                            IEnumerable<IMatchResult> b3;
                            // Using must be present exactly when its matcher is specified, and
                            // absent on both sides passes currB through unchanged. A mismatch ends
                            // the enumeration at once, and because the check reads only the node
                            // and the pattern, no earlier binding could make it pass.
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
                // The output has the form "(VtCursorBoundOpenStatement _: ((@`_.CursorName`
                // :N)&(@`_.Arguments` :A)&(@`_.Using` :U)))", where N, A and U are the
                // sub-patterns.
                builder.Append("(");
                builder.Append("VtCursorBoundOpenStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CursorName` :");
                CursorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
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
