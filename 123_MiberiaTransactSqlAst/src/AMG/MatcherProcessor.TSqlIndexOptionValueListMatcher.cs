/*
 * Matches a TSqlIndexOptionValueList node by testing its IndexOption node and then its Values list
 * of SqlExpr items. IndexOption goes to a plain IMatcher, while Values goes to a sequence matcher,
 * so a pattern describes the list as a whole rather than a single node. Match checks both in
 * order, returns the first failing result unchanged and otherwise combines the two into one
 * success. MultiMatchCompound runs the sequence search inside each IndexOption alternative and
 * yields every combined state; GenerateMatchinePattern writes both property patterns joined by &.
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
    public class TSqlIndexOptionValueListMatcher: BaseTypeMatcher
    {

        IMatcher IndexOptionPropMatcher;

        /// <summary>
        /// Matches the Values list as a sequence of SqlExpr items; both the single call and the
        /// backtracking call pass it 0 together with the list.
        /// </summary>
        ISeqMatcher<SqlExpr> ValuesPropMatcher;

        // Constructors

        public TSqlIndexOptionValueListMatcher(
            IMatcher IndexOptionPropMatcher, 
            ISeqMatcher<SqlExpr> ValuesPropMatcher

        )
        {

            this.IndexOptionPropMatcher = IndexOptionPropMatcher;



            this.ValuesPropMatcher = ValuesPropMatcher;

        }

        // Match

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is TSqlIndexOptionValueList)
            {

                var d = (TSqlIndexOptionValueList)compound;

                res = new MatchResult(true);

               
                IMatchResult matchIndexOption_r;

                matchIndexOption_r = this.IndexOptionPropMatcher.MatchCompound(
                    d.IndexOption);
                if (!matchIndexOption_r.Success)
                {
                    return matchIndexOption_r;
                }
                res = res.Combine(matchIndexOption_r);

                
                IMatchResult matchValues_r;

                matchValues_r = this.ValuesPropMatcher.Match(
                    0, d.Values);
                if (!matchValues_r.Success)
                {
                    return matchValues_r;
                }
                res = res.Combine(matchValues_r);

                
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

            // Other node types produce no results.
            if (compound is TSqlIndexOptionValueList)
            {

                var d = (TSqlIndexOptionValueList)compound;

            
                {
                    // Every yielded state comes from one IndexOption alternative followed by one
                    // Values alternative built on that alternative's state.
                    foreach (var resBacktrack_matchIndexOption_r in
                        this.IndexOptionPropMatcher.MultiMatchCompound(
                        d.IndexOption, resBacktrack, ctxt))
                    {
                        resBacktrack = resBacktrack_matchIndexOption_r;
                        // Values is cast to ISequence<SqlExpr> for MultiMatch; the cast throws
                        // InvalidCastException if the list object does not implement that
                        // interface.
                        foreach (var resBacktrack_matchValues_r in
                            this.ValuesPropMatcher.MultiMatch(
                            0, (ISequence<SqlExpr>)d.Values, resBacktrack, ctxt))
                        {
                            resBacktrack = resBacktrack_matchValues_r;
                            yield return resBacktrack;

                        }
                    }
                }

                
            }
        }

        // Pattern generation

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Output has the form (TSqlIndexOptionValueList _: ((@`_.IndexOption` :A)&(@`_.Values`
            // :B))).
            builder.Append("(");
            builder.Append("TSqlIndexOptionValueList _");
            builder.Append(": (");

    builder.Append("(");
    builder.Append("@`_.IndexOption` :");
    this.IndexOptionPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.Values` :");
    this.ValuesPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

                
            builder.Append(")");
            builder.Append(")");
        }
    }

    }
}
