/*
 * Checks whether a SqlCrossJoin node fits a pattern for its optional TableReference2 and writes
 * that pattern out as text. A property that may be absent is handled by an option matcher, and the
 * node succeeds only when the node and the matcher agree on whether the property is present. Match
 * returns one result. MultiMatchCompound yields each result the sub-matcher builds on top of the
 * incoming one. GenerateMatchinePattern nests the option matcher's own text under the
 * TableReference2 label.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using MCAST = Miberia.AnsiSql.AST;
using System.Text;
using Miberia.AnsiSql.AST.AMG;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static System.String;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class SqlCrossJoinMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An optional matcher: Specified says whether a sub-pattern was given, and Matcher is
            /// used only when it was.
            /// </summary>
            OptionMatcher TableReference2PropMatcher;
            public SqlCrossJoinMatcher(OptionMatcher TableReference2PropMatcher)
            {
                this.TableReference2PropMatcher = TableReference2PropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlCrossJoin node)
                {
                    var matchResult = new MatchResult(true);
                    IMatchResult partialMatchResult;
                    // Presence decides among three cases. If the value is present and the matcher
                    // is specified, the sub-matcher runs. If both are absent, the check succeeds
                    // and binds nothing. Any other pairing fails; for example, a join that has a
                    // second table reference fails against a pattern that leaves it unspecified.
                    if (node.TableReference2.HasValue && TableReference2PropMatcher.Specified)
                    {
                        partialMatchResult = TableReference2PropMatcher.Matcher.MatchCompound(node.TableReference2.Value);
                    }
                    else if (!node.TableReference2.HasValue && !TableReference2PropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    // A failing result is returned as it is; a success is folded into the running
                    // result.
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    return matchResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currMatchResults = currBs;
                // A node of another type yields nothing.
                if (compound is SqlCrossJoin node)
                {
                    IEnumerable<IMatchResult> partialMatchResult;
                    if (node.TableReference2.HasValue && TableReference2PropMatcher.Specified)
                    {
                        partialMatchResult = TableReference2PropMatcher.Matcher.MultiMatchCompound(node.TableReference2.Value, currMatchResults, ctxt);
                    }
                    else if (!node.TableReference2.HasValue && !TableReference2PropMatcher.Specified)
                    {
                        // When both sides are absent, the incoming result passes through unchanged
                        // as the single outcome.
                        partialMatchResult = MatchResult.SingleElementSequence(currMatchResults);
                    }
                    else
                    {
                        // A mismatch in presence ends the enumeration with no results.
                        yield break;
                    }
                    foreach (var r1 in partialMatchResult)
                    {
                        currMatchResults = r1;
                        yield return currMatchResults;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes (SqlCrossJoin _: ((@`_.TableReference2` :X))). X comes from the option
                // matcher's own GenerateMatchinePattern, which is called whether or not that
                // matcher is specified.
                builder.Append("(");
                builder.Append("SqlCrossJoin _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableReference2` :");
                TableReference2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
