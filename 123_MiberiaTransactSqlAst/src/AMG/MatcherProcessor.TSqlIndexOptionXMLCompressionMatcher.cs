/*
 * Matches a TSqlIndexOptionXMLCompression node against a pattern whose only test is on its
 * XMLCompression property. The property matcher given to the constructor does all the work: Match
 * returns its failure unchanged or combines its success into a new success, MultiMatchCompound
 * yields each state it produces from the caller's state, and GenerateMatchinePattern embeds its
 * pattern text. Nodes of any other type fail in Match and yield nothing in MultiMatchCompound.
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
    public class TSqlIndexOptionXMLCompressionMatcher: BaseTypeMatcher
    {

        /// <summary>
        /// Tests the XMLCompression child node; matching, backtracking and pattern output all use
        /// it.
        /// </summary>
        IMatcher XMLCompressionPropMatcher;

        // Constructors

        public TSqlIndexOptionXMLCompressionMatcher(
            IMatcher XMLCompressionPropMatcher

        )
        {

            this.XMLCompressionPropMatcher = XMLCompressionPropMatcher;

        }

        // Match

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is TSqlIndexOptionXMLCompression)
            {

                var d = (TSqlIndexOptionXMLCompression)compound;

                // Starts from a plain success so the property result can be combined into it the
                // same way as in matchers with several properties.
                res = new MatchResult(true);

               
                IMatchResult matchXMLCompression_r;

                matchXMLCompression_r = this.XMLCompressionPropMatcher.MatchCompound(
                    d.XMLCompression);
                if (!matchXMLCompression_r.Success)
                {
                    return matchXMLCompression_r;
                }
                res = res.Combine(matchXMLCompression_r);

                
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

            if (compound is TSqlIndexOptionXMLCompression)
            {

                var d = (TSqlIndexOptionXMLCompression)compound;

            
                {
                    // Each state from the property matcher builds on the caller's state, since
                    // resBacktrack is passed in as the starting point.
                    foreach (var resBacktrack_matchXMLCompression_r in
                        this.XMLCompressionPropMatcher.MultiMatchCompound(
                        d.XMLCompression, resBacktrack, ctxt))
                    {
                        resBacktrack = resBacktrack_matchXMLCompression_r;
                        yield return resBacktrack;

                    }
                }

                
            }
        }

        // Pattern generation

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Writes (TSqlIndexOptionXMLCompression _: ((@`_.XMLCompression` :X))) for a property
            // pattern X.
            builder.Append("(");
            builder.Append("TSqlIndexOptionXMLCompression _");
            builder.Append(": (");

    builder.Append("(");
    builder.Append("@`_.XMLCompression` :");
    this.XMLCompressionPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

                
            builder.Append(")");
            builder.Append(")");
        }
    }

    }
}
