/*
 * Matches a TSqlMaxdopIndexOption node by passing its ParallelismDegree child to one property
 * matcher supplied at construction. Match checks the node type, then returns the property's failed
 * result unchanged or merges its success into a new success. MultiMatchCompound is the
 * backtracking counterpart and yields one state for each alternative the property matcher finds
 * from the caller's state; GenerateMatchinePattern writes the pattern these tests stand for.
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
    public class TSqlMaxdopIndexOptionMatcher: BaseTypeMatcher
    {

        /// <summary>
        /// Tests ParallelismDegree as a compound node; Match, MultiMatchCompound and
        /// GenerateMatchinePattern all use it.
        /// </summary>
        IMatcher ParallelismDegreePropMatcher;

        // Constructors

        public TSqlMaxdopIndexOptionMatcher(
            IMatcher ParallelismDegreePropMatcher

        )
        {

            this.ParallelismDegreePropMatcher = ParallelismDegreePropMatcher;

        }

        // Match

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is TSqlMaxdopIndexOption)
            {

                var d = (TSqlMaxdopIndexOption)compound;

                res = new MatchResult(true);

               
                IMatchResult matchParallelismDegree_r;

                matchParallelismDegree_r = this.ParallelismDegreePropMatcher.MatchCompound(
                    d.ParallelismDegree);
                // The property matcher's own failure is returned rather than MatchResult.Fail, so
                // any detail it carries is kept.
                if (!matchParallelismDegree_r.Success)
                {
                    return matchParallelismDegree_r;
                }
                res = res.Combine(matchParallelismDegree_r);

                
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

            // A node of another type yields an empty sequence.
            if (compound is TSqlMaxdopIndexOption)
            {

                var d = (TSqlMaxdopIndexOption)compound;

            
                {
                    foreach (var resBacktrack_matchParallelismDegree_r in
                        this.ParallelismDegreePropMatcher.MultiMatchCompound(
                        d.ParallelismDegree, resBacktrack, ctxt))
                    {
                        // resBacktrack is overwritten with each alternative before it is yielded;
                        // nothing after the yield in this method reads it.
                        resBacktrack = resBacktrack_matchParallelismDegree_r;
                        yield return resBacktrack;

                    }
                }

                
            }
        }

        // Pattern generation

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Output form: (TSqlMaxdopIndexOption _: ((@`_.ParallelismDegree` :X))).
            builder.Append("(");
            builder.Append("TSqlMaxdopIndexOption _");
            builder.Append(": (");

    builder.Append("(");
    builder.Append("@`_.ParallelismDegree` :");
    this.ParallelismDegreePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

                
            builder.Append(")");
            builder.Append(")");
        }
    }

    }
}
