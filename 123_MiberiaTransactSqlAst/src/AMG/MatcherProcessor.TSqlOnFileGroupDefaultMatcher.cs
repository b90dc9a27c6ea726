/*
 * Matches a TSqlOnFileGroupDefault node through one test on its FileGroupOrDefault child, using a
 * matcher given to the constructor. Match fails for other node types, returns the child matcher's
 * result when it fails, and otherwise combines it into a new success. MultiMatchCompound yields
 * one state per alternative the child matcher finds from the caller's state, and
 * GenerateMatchinePattern nests the child's pattern text inside this node's.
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
    public class TSqlOnFileGroupDefaultMatcher: BaseTypeMatcher
    {

        /// <summary>
        /// Matcher for the FileGroupOrDefault child, tested as a compound node.
        /// </summary>
        IMatcher FileGroupOrDefaultPropMatcher;

        // Constructors

        public TSqlOnFileGroupDefaultMatcher(
            IMatcher FileGroupOrDefaultPropMatcher

        )
        {

            this.FileGroupOrDefaultPropMatcher = FileGroupOrDefaultPropMatcher;

        }

        // Match

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is TSqlOnFileGroupDefault)
            {

                var d = (TSqlOnFileGroupDefault)compound;

                // Starting point for Combine; on its own it means the node type matched.
                res = new MatchResult(true);

               
                IMatchResult matchFileGroupOrDefault_r;

                matchFileGroupOrDefault_r = this.FileGroupOrDefaultPropMatcher.MatchCompound(
                    d.FileGroupOrDefault);
                // Returning early keeps a failed child from being merged into a success.
                if (!matchFileGroupOrDefault_r.Success)
                {
                    return matchFileGroupOrDefault_r;
                }
                res = res.Combine(matchFileGroupOrDefault_r);

                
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

            // Other node types yield no results, so a caller enumerating this gets an empty
            // sequence rather than a failure value.
            if (compound is TSqlOnFileGroupDefault)
            {

                var d = (TSqlOnFileGroupDefault)compound;

            
                {
                    foreach (var resBacktrack_matchFileGroupOrDefault_r in
                        this.FileGroupOrDefaultPropMatcher.MultiMatchCompound(
                        d.FileGroupOrDefault, resBacktrack, ctxt))
                    {
                        resBacktrack = resBacktrack_matchFileGroupOrDefault_r;
                        yield return resBacktrack;

                    }
                }

                
            }
        }

        // Pattern generation

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Writes (TSqlOnFileGroupDefault _: ((@`_.FileGroupOrDefault` :X))) for a child
            // pattern X.
            builder.Append("(");
            builder.Append("TSqlOnFileGroupDefault _");
            builder.Append(": (");

    builder.Append("(");
    builder.Append("@`_.FileGroupOrDefault` :");
    this.FileGroupOrDefaultPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

                
            builder.Append(")");
            builder.Append(")");
        }
    }

    }
}
