/*
 * Checks whether a SqlFromClause node fits a pattern on its optional From atom and then its Tables
 * sequence, and writes that pattern out as text. The From check succeeds only when the node's
 * value and the option matcher agree on whether From is present. Match returns one combined
 * result, or the first failure it meets. MultiMatchCompound yields each Tables result built on
 * each From result, and GenerateMatchinePattern nests both sub-patterns under their labels.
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
        public class SqlFromClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional atom matcher. Its Specified flag must agree with node.From.HasValue, or the
            /// clause fails.
            /// </summary>
            OptionMatcher FromPropMatcher;
            /// <summary>
            /// Matches the Tables sequence, always starting at index 0.
            /// </summary>
            ISeqMatcher<SqlFromElement> TablesPropMatcher;
            public SqlFromClauseMatcher(OptionMatcher FromPropMatcher, ISeqMatcher<SqlFromElement> TablesPropMatcher)
            {
                this.FromPropMatcher = FromPropMatcher;
                this.TablesPropMatcher = TablesPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlFromClause node)
                {
                    var matchResult = new MatchResult(true);
                    IMatchResult partialMatchResult;
                    // If From is present and the matcher is specified, the From atom is tested. If
                    // both are absent, the check succeeds with nothing bound. If only one side is
                    // present, as with a clause that has From against a pattern that leaves it
                    // unspecified, the check fails.
                    if (node.From.HasValue && FromPropMatcher.Specified)
                    {
                        partialMatchResult = FromPropMatcher.Matcher.MatchAtom(node.From.Value);
                    }
                    else if (!node.From.HasValue && !FromPropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    // A From failure returns immediately, so Tables is not examined.
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    // Tables is matched from its first element; a failure here returns the
                    // sequence matcher's own result.
                    partialMatchResult = TablesPropMatcher.Match(0, node.Tables);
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
                // A node of another type yields an empty sequence.
                if (compound is SqlFromClause node)
                {
                    IEnumerable<IMatchResult> partialMatchResult;
                    if (node.From.HasValue && FromPropMatcher.Specified)
                    {
                        partialMatchResult = FromPropMatcher.Matcher.MultiMatchAtom(node.From.Value, currMatchResults, ctxt);
                    }
                    else if (!node.From.HasValue && !FromPropMatcher.Specified)
                    {
                        // When both sides are absent, the incoming result alone is passed to the
                        // Tables stage.
                        partialMatchResult = MatchResult.SingleElementSequence(currMatchResults);
                    }
                    else
                    {
                        // A mismatch in presence ends the enumeration before Tables is tried.
                        yield break;
                    }
                    foreach (var r1 in partialMatchResult)
                    {
                        currMatchResults = r1;
                        // Each From result seeds its own Tables enumeration. For example, one From
                        // result and four Tables results yield four results.
                        foreach (var r2 in TablesPropMatcher.MultiMatch(0, node.Tables, currMatchResults, ctxt))
                        {
                            currMatchResults = r2;
                            yield return currMatchResults;
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes (SqlFromClause _: ((@`_.From` :A)&(@`_.Tables` :B))). A comes from the
                // option matcher, which is asked for its pattern whether or not it is specified.
                builder.Append("(");
                builder.Append("SqlFromClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.From` :");
                FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Tables` :");
                TablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
