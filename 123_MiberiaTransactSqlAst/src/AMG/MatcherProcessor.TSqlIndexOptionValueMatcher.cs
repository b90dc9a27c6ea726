/*
 * Matches a TSqlIndexOptionValue node by checking its IndexOption and Value properties, each a
 * compound node with its own matcher supplied to the constructor. Match runs the IndexOption check
 * first and reaches Value only when that check succeeds; the first failure is returned as it came
 * back, and two successes are combined with a fresh success. MultiMatchCompound does the same work
 * by backtracking: it feeds the incoming state through IndexOption, then feeds each resulting
 * state through Value, yielding every state that passes both. GenerateMatchinePattern renders the
 * same two-part test as text.
 */
#pragma warning disable
using System.Text;
using System.Collections.Generic;
using System.Collections.Immutable;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Sql.Ast.AMG;




namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    public class TSqlIndexOptionValueMatcher: BaseTypeMatcher
    {

        IMatcher IndexOptionPropMatcher;

        IMatcher ValuePropMatcher;

        // Constructors

        public TSqlIndexOptionValueMatcher(
            IMatcher IndexOptionPropMatcher, 
            IMatcher ValuePropMatcher

        )
        {

            this.IndexOptionPropMatcher = IndexOptionPropMatcher;



            this.ValuePropMatcher = ValuePropMatcher;

        }

        // Match

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            // The type test comes first; a node of another type fails without calling either
            // property matcher.
            if (compound is TSqlIndexOptionValue)
            {

                var d = (TSqlIndexOptionValue)compound;

                res = new MatchResult(true);

               
                IMatchResult matchIndexOption_r;

                // Order matters for the early return: if IndexOption fails, the Value matcher is
                // never called.
                matchIndexOption_r = this.IndexOptionPropMatcher.MatchCompound(
                    d.IndexOption);
                if (!matchIndexOption_r.Success)
                {
                    return matchIndexOption_r;
                }
                res = res.Combine(matchIndexOption_r);

                
                IMatchResult matchValue_r;

                matchValue_r = this.ValuePropMatcher.MatchCompound(
                    d.Value);
                if (!matchValue_r.Success)
                {
                    return matchValue_r;
                }
                // Combine merges the Value result into the running result, which already holds the
                // IndexOption result.
                res = res.Combine(matchValue_r);

                
                }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        // Multi match

        public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound,
              IMatchResult currBs,
              IMatchContext ctxt
        )
        {
            IMatchResult resBacktrack = currBs;

            if (compound is TSqlIndexOptionValue)
            {

                var d = (TSqlIndexOptionValue)compound;

            
                {
                    foreach (var resBacktrack_matchIndexOption_r in
                        this.IndexOptionPropMatcher.MultiMatchCompound(
                        d.IndexOption, resBacktrack, ctxt))
                    {
                        resBacktrack = resBacktrack_matchIndexOption_r;
                        // If the Value matcher yields nothing for some IndexOption alternative,
                        // that alternative contributes no result and the outer loop moves on to
                        // the next one.
                        foreach (var resBacktrack_matchValue_r in
                            this.ValuePropMatcher.MultiMatchCompound(
                            d.Value, resBacktrack, ctxt))
                        {
                            resBacktrack = resBacktrack_matchValue_r;
                            yield return resBacktrack;

                        }
                    }
                }

                
            }
        }

        // Pattern generation

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // With property patterns A and B this writes (TSqlIndexOptionValue _:
            // ((@`_.IndexOption` :A)&(@`_.Value` :B))).
            builder.Append("(");
            builder.Append("TSqlIndexOptionValue _");
            builder.Append(": (");

    builder.Append("(");
    builder.Append("@`_.IndexOption` :");
    this.IndexOptionPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.Value` :");
    this.ValuePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

                
            builder.Append(")");
            builder.Append(")");
        }
    }

    }
}
