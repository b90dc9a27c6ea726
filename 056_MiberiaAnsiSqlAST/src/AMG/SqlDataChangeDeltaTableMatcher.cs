/*
 * Checks whether a SqlDataChangeDeltaTable node fits a pattern by testing its ResultOption atom
 * and then its Statement compound, and writes that pattern out as text. Match builds one combined
 * result and returns the first failure it meets. MultiMatchCompound yields every pairing of
 * ResultOption and Statement results, and each ResultOption result is the starting state for the
 * Statement matcher.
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
        public class SqlDataChangeDeltaTableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to ResultOption as an atom, before StatementPropMatcher runs.
            /// </summary>
            IMatcher ResultOptionPropMatcher;
            /// <summary>
            /// Applied to Statement, which Match casts to ICompound.
            /// </summary>
            IMatcher StatementPropMatcher;
            public SqlDataChangeDeltaTableMatcher(IMatcher ResultOptionPropMatcher, IMatcher StatementPropMatcher)
            {
                this.ResultOptionPropMatcher = ResultOptionPropMatcher;
                this.StatementPropMatcher = StatementPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlDataChangeDeltaTable node)
                {
                    var matchResult = new MatchResult(true);
                    IMatchResult partialMatchResult;
                    // A failing ResultOption result is returned directly, so Statement is never
                    // examined.
                    partialMatchResult = ResultOptionPropMatcher.MatchAtom((Atom)node.ResultOption);
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    partialMatchResult = StatementPropMatcher.MatchCompound((ICompound)node.Statement);
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    // Both sets of bindings are now combined onto the initial empty success.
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
                // Other node types produce an empty sequence.
                if (compound is SqlDataChangeDeltaTable node)
                {
                    IEnumerable<IMatchResult> partialMatchResult;
                    partialMatchResult = ResultOptionPropMatcher.MultiMatchAtom(node.ResultOption, currMatchResults, ctxt);
                    foreach (var r1 in partialMatchResult)
                    {
                        currMatchResults = r1;
                        // Statement matching starts from r1, so its results carry the ResultOption
                        // bindings. If ResultOption yields nothing, this inner matcher is never
                        // called.
                        foreach (var r2 in StatementPropMatcher.MultiMatchCompound(node.Statement, currMatchResults, ctxt))
                        {
                            currMatchResults = r2;
                            yield return currMatchResults;
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Output form: (SqlDataChangeDeltaTable _: ((@`_.ResultOption` :A)&(@`_.Statement`
                // :B))), with A and B written by the sub-matchers.
                builder.Append("(");
                builder.Append("SqlDataChangeDeltaTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ResultOption` :");
                ResultOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Statement` :");
                StatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
