/*
 * Enumerates every binding state under which an OraUpdateIndexClause's optional Update, Invalidate
 * and Global atoms agree with their option matchers, and renders that check as a text pattern.
 * Each property is tried in the order Update, Invalidate, Global. Each state produced for one
 * property becomes the starting state for the next, and only states that pass all three are
 * yielded.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class OraUpdateIndexClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields nothing for other node types. For this type, the number of results is the
            /// number of complete paths through the three nested searches.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsCopy = currBs;
                if (compound is OraUpdateIndexClause)
                {
                    OraUpdateIndexClause _ = (OraUpdateIndexClause)compound;
                    IEnumerable<IMatchResult> UpdateMatches;
                    // A property is matched through its inner matcher only when both the value and
                    // the matcher are present; both absent passes the state through, and any mix
                    // ends the search.
                    if (_.Update.HasValue && UpdatePropMatcher.Specified)
                    {
                        UpdateMatches = UpdatePropMatcher.Matcher.MultiMatchAtom(_.Update.Value, currBsCopy, ctxt);
                    }
                    else if(!_.Update.HasValue && !UpdatePropMatcher.Specified)
                    {
                        UpdateMatches = MatchResult.SingleElementSequence(currBsCopy);
                    }
                    else
                    {
                        // Ends the sequence with no results when Update's presence disagrees with
                        // its matcher.
                        yield break;
                    }
                    foreach(var pss in UpdateMatches)
                    {
                        IEnumerable<IMatchResult> InvalidateMatches;
                        {
                            currBsCopy = pss;
                            if (_.Invalidate.HasValue && InvalidatePropMatcher.Specified)
                            {
                                InvalidateMatches = InvalidatePropMatcher.Matcher.MultiMatchAtom(_.Invalidate.Value, currBsCopy, ctxt);
                            }
                            else if (!_.Invalidate.HasValue && !InvalidatePropMatcher.Specified)
                            {
                                InvalidateMatches = MatchResult.SingleElementSequence(currBsCopy);
                            }
                            else
                            {
                                // This test ignores the Update state, so it trips on the first
                                // pass before any yield, and leaving the loop ends the sequence
                                // empty.
                                break;
                            }
                        }
                        foreach(var tss in InvalidateMatches)
                        {
                            IEnumerable<IMatchResult> GlobalMatches;
                            {
                                currBsCopy = tss;
                                if (_.Global.HasValue && GlobalPropMatcher.Specified)
                                {
                                    GlobalMatches = GlobalPropMatcher.Matcher.MultiMatchAtom(_.Global.Value, currBsCopy, ctxt);
                                }
                                else if (!_.Global.HasValue && !GlobalPropMatcher.Specified)
                                {
                                    GlobalMatches = MatchResult.SingleElementSequence(currBsCopy);
                                }
                                else
                                {
                                    // The Global mismatch is found on the first Invalidate state,
                                    // before any yield, so the iterator ends with no results.
                                    yield break;
                                }
                            }
                            foreach (var uss in GlobalMatches)
                            {
                                currBsCopy = uss;
                                yield return currBsCopy;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraUpdateIndexClause _: (" then three groups of the form "(@`_.Update` :"
            /// followed by the matcher's pattern and ")", joined by "&amp;", and finally "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraUpdateIndexClause");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Update");
                builder.Append("`");
                builder.Append(" :");
                UpdatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Invalidate");
                builder.Append("`");
                builder.Append(" :");
                InvalidatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Global");
                builder.Append("`");
                builder.Append(" :");
                GlobalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
