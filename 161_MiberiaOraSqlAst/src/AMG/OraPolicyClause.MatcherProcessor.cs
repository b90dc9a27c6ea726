/*
 * Matches a policy-clause node whose PolicyClauseChoice holds one of two alternatives, and prints
 * that pattern. The node's choice Kind must equal the Kind the ChoiceMatcher was built for. Only
 * then is the matching alternative handed to the choice's inner matcher: Value1 for Kind 1, Value2
 * for Kind 2. Match returns one combined result, and MultiMatchCompound yields each result that
 * the inner matcher finds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    abstract partial class MatcherProcessor
    {
        public class OraPolicyClauseMatcher : BaseTypeMatcher
        {
            ChoiceMatcher PolicyClauseChoicePropMatcher { get; }
            public OraPolicyClauseMatcher(
                ChoiceMatcher PolicyClauseChoicePropMatcher
            )
            {
                this.PolicyClauseChoicePropMatcher = PolicyClauseChoicePropMatcher;
            }
            //Single Match for OraPolicyClause.
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPolicyClause c1)
                {
                    var en1 = new MatchResult(true);
                    IMatchResult r_1;
                    // Example: a node with Kind 2 against a matcher with Kind 1 fails at once,
                    // without looking at either value, while Kind 2 against Kind 2 matches Value2.
                    // Any Kind other than 1 or 2 fails even when both Kinds agree.
                    if (c1.PolicyClauseChoice.Kind == PolicyClauseChoicePropMatcher.Kind)
                        if (c1.PolicyClauseChoice.Kind == 1)
                            r_1 = PolicyClauseChoicePropMatcher.Matcher.MatchCompound(c1.PolicyClauseChoice.Value1);
                        else if (c1.PolicyClauseChoice.Kind == 2)
                            r_1 = PolicyClauseChoicePropMatcher.Matcher.MatchCompound(c1.PolicyClauseChoice.Value2);
                        else
                            r_1 = MatchResult.Fail;
                    else
                        r_1 = MatchResult.Fail;
                    // A failure from the alternative is returned as it is, so the caller sees that
                    // result rather than MatchResult.Fail.
                    if (!r_1.Success)
                        return r_1;
                    en1 = en1.Combine(r_1);
                    return en1;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var acc = currBs;
                if (compound is OraPolicyClause c2)
                {
                    // When the Kinds differ, this block never runs and the sequence ends empty.
                    if (c2.PolicyClauseChoice.Kind == PolicyClauseChoicePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> seq_1;
                        // Kind picks which value to pass, and the same inner matcher is used for
                        // either alternative. A Kind outside 1 and 2 ends the enumeration with no
                        // results.
                        if (c2.PolicyClauseChoice.Kind == 1)
                            seq_1 = PolicyClauseChoicePropMatcher.Matcher.MultiMatchCompound(c2.PolicyClauseChoice.Value1, acc, ctxt);
                        else if (c2.PolicyClauseChoice.Kind == 2)
                            seq_1 = PolicyClauseChoicePropMatcher.Matcher.MultiMatchCompound(c2.PolicyClauseChoice.Value2, acc, ctxt);
                        else
                            yield break;
                        // Each result for the alternative replaces the incoming one and is yielded
                        // in turn.
                        foreach (var subRs_1 in seq_1)
                        {
                            acc = subRs_1;
                            yield return acc;
                        }
                    }
                }
            }

            /// <summary>
            /// The choice matcher writes its own sub-pattern inside (@`_.PolicyClauseChoice` :
            /// ...), wrapped in the type header and closing brackets.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPolicyClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PolicyClauseChoice` :");
                PolicyClauseChoicePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
