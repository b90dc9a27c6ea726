/*
 * Matches a TSqlMoveToIndexOption node through a single test on its Target child, done by the
 * matcher handed to the constructor. Match fails for other node types, stops with the Target
 * matcher's result if that fails, and otherwise returns a fresh success combined with it.
 * MultiMatchCompound passes the caller's state to the Target matcher and yields every state it
 * returns, and GenerateMatchinePattern writes the matching pattern text.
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
    public class TSqlMoveToIndexOptionMatcher: BaseTypeMatcher
    {

        /// <summary>
        /// Matcher for the Target child node.
        /// </summary>
        IMatcher TargetPropMatcher;

        // Constructors

        public TSqlMoveToIndexOptionMatcher(
            IMatcher TargetPropMatcher

        )
        {

            this.TargetPropMatcher = TargetPropMatcher;

        }

        // Match

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is TSqlMoveToIndexOption)
            {

                var d = (TSqlMoveToIndexOption)compound;

                res = new MatchResult(true);

               
                IMatchResult matchTarget_r;

                // The whole outcome depends on this call: when Target fails, the returned result
                // is the Target matcher's own result, not a new Fail.
                matchTarget_r = this.TargetPropMatcher.MatchCompound(
                    d.Target);
                if (!matchTarget_r.Success)
                {
                    return matchTarget_r;
                }
                res = res.Combine(matchTarget_r);

                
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

            if (compound is TSqlMoveToIndexOption)
            {

                var d = (TSqlMoveToIndexOption)compound;

            
                {
                    // The Target matcher may yield several alternatives for one Target; each is
                    // passed on in the order it is yielded.
                    foreach (var resBacktrack_matchTarget_r in
                        this.TargetPropMatcher.MultiMatchCompound(
                        d.Target, resBacktrack, ctxt))
                    {
                        resBacktrack = resBacktrack_matchTarget_r;
                        yield return resBacktrack;

                    }
                }

                
            }
        }

        // Pattern generation

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Writes (TSqlMoveToIndexOption _: ((@`_.Target` :X))) for a Target pattern X.
            builder.Append("(");
            builder.Append("TSqlMoveToIndexOption _");
            builder.Append(": (");

    builder.Append("(");
    builder.Append("@`_.Target` :");
    this.TargetPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

                
            builder.Append(")");
            builder.Append(")");
        }
    }

    }
}
