/*
 * Matches a TSqlIndexOptionOnOff node by checking two properties in order: IndexOption as a
 * compound node and KeywordOnOff as an atom. Both property matchers come from the constructor and
 * are used by all three operations. Match stops at the first property that fails and returns that
 * failure; when both pass, their results are combined into one success. MultiMatchCompound
 * enumerates every combination by running the KeywordOnOff search inside each IndexOption
 * alternative, and GenerateMatchinePattern joins the two property patterns with &.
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
    public class TSqlIndexOptionOnOffMatcher: BaseTypeMatcher
    {

        IMatcher IndexOptionPropMatcher;

        IMatcher KeywordOnOffPropMatcher;

        // Constructors

        public TSqlIndexOptionOnOffMatcher(
            IMatcher IndexOptionPropMatcher, 
            IMatcher KeywordOnOffPropMatcher

        )
        {

            this.IndexOptionPropMatcher = IndexOptionPropMatcher;



            this.KeywordOnOffPropMatcher = KeywordOnOffPropMatcher;

        }

        // Match

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is TSqlIndexOptionOnOff)
            {

                var d = (TSqlIndexOptionOnOff)compound;

                res = new MatchResult(true);

               
                IMatchResult matchIndexOption_r;

                matchIndexOption_r = this.IndexOptionPropMatcher.MatchCompound(
                    d.IndexOption);
                if (!matchIndexOption_r.Success)
                {
                    return matchIndexOption_r;
                }
                res = res.Combine(matchIndexOption_r);

                
                IMatchResult matchKeywordOnOff_r;

                // KeywordOnOff is matched with MatchAtom, not MatchCompound, so its matcher must
                // accept an atomic value rather than a node.
                matchKeywordOnOff_r = this.KeywordOnOffPropMatcher.MatchAtom(
                    d.KeywordOnOff);
                if (!matchKeywordOnOff_r.Success)
                {
                    return matchKeywordOnOff_r;
                }
                res = res.Combine(matchKeywordOnOff_r);

                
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

            // A node of any other type yields an empty sequence, which callers see as no match.
            if (compound is TSqlIndexOptionOnOff)
            {

                var d = (TSqlIndexOptionOnOff)compound;

            
                {
                    foreach (var resBacktrack_matchIndexOption_r in
                        this.IndexOptionPropMatcher.MultiMatchCompound(
                        d.IndexOption, resBacktrack, ctxt))
                    {
                        resBacktrack = resBacktrack_matchIndexOption_r;
                        // The KeywordOnOff search starts from the state left by the current
                        // IndexOption alternative, so each yielded result carries the bindings of
                        // both; with 2 IndexOption alternatives and 3 KeywordOnOff alternatives
                        // for each, 6 results are yielded.
                        foreach (var resBacktrack_matchKeywordOnOff_r in
                            this.KeywordOnOffPropMatcher.MultiMatchAtom(
                            d.KeywordOnOff, resBacktrack, ctxt))
                        {
                            resBacktrack = resBacktrack_matchKeywordOnOff_r;
                            yield return resBacktrack;

                        }
                    }
                }

                
            }
        }

        // Pattern generation

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Produces (TSqlIndexOptionOnOff _: ((@`_.IndexOption` :A)&(@`_.KeywordOnOff` :B))),
            // where A and B are what the two property matchers write.
            builder.Append("(");
            builder.Append("TSqlIndexOptionOnOff _");
            builder.Append(": (");

    builder.Append("(");
    builder.Append("@`_.IndexOption` :");
    this.IndexOptionPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.KeywordOnOff` :");
    this.KeywordOnOffPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

                
            builder.Append(")");
            builder.Append(")");
        }
    }

    }
}
