/*
 * Matches a Db2CreateTableOptionsClause node by handing its Elements list to a sequence matcher,
 * and writes its pattern text. Match does this once, while MultiMatchCompound yields a lazy series
 * of binding sets.
 */
namespace Miberia.DB2.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable enable

public abstract partial class MatcherProcessor
{
    public class Db2CreateTableOptionsClauseMatcher 
        : BaseTypeMatcher
    {
        /// <summary>
        /// Typed for Db2CreateTableOptionsElement items, so it judges the whole Elements list
        /// rather than one atom or node.
        /// </summary>
        private ISeqMatcher<Db2CreateTableOptionsElement> ElementsPropMatcher;
        
        public Db2CreateTableOptionsClauseMatcher(ISeqMatcher<Db2CreateTableOptionsElement> ElementsPropMatcher)
        {
            this.ElementsPropMatcher = ElementsPropMatcher;
        }
        
        /// <summary>
        /// A failed sequence match is returned unchanged, and a node of another type gives
        /// MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is Db2CreateTableOptionsClause c)
            {
                result = new MatchResult(true);

                IMatchResult matchResult;
                
                matchResult = ElementsPropMatcher.Match(0, c.Elements);
                if (!matchResult.Success) return matchResult;
                result = result.Combine(matchResult);
            }
            else  result = MatchResult.Fail;
            
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs; 
            
            if (compound is Db2CreateTableOptionsClause c)
            {
                // Each yielded set is one way the sequence matcher fits the list under the
                // incoming bindings. Both methods pass 0 as its first argument.
                var e0s =
                    ElementsPropMatcher.MultiMatch(
                        0, c.Elements, result, ctxt);
                    foreach (var e0 in e0s)
                    {
                        result = e0;
                        yield return result;
                    }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Output shape: (Db2CreateTableOptionsClause _: ((@`_.Elements` :P))), where P is
            // written by the sequence matcher.
            builder.Append( "(" );
            {
                builder.Append( "Db2CreateTableOptionsClause _" );
                builder.Append( ": (" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.Elements` :" );
    				ElementsPropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( ")" );
            }
            builder.Append( ")" );
        }
    }
}
