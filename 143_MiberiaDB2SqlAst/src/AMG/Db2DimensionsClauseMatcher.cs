/*
 * Matches a Db2DimensionsClause node on its optional DIMENSIONS atom and then its Element list,
 * and writes the pattern text. Match checks both once and returns the first failure.
 * MultiMatchCompound nests two loops, feeding each DIMENSIONS binding set into the sequence
 * matcher for Element. DIMENSIONS passes only when node and pattern agree on presence, through the
 * option matcher's Specified flag.
 */
namespace Miberia.DB2.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable enable

public abstract partial class MatcherProcessor
{
    public class Db2DimensionsClauseMatcher 
        : BaseTypeMatcher
    {
        /// <summary>
        /// Option wrapper for DIMENSIONS: Specified tells whether the pattern expects a value, and
        /// Matcher is used when it does.
        /// </summary>
        private OptionMatcher DIMENSIONSPropMatcher;
        /// <summary>
        /// Sequence matcher for the Element list of Db2DimensionsClauseElement items.
        /// </summary>
        private ISeqMatcher<Db2DimensionsClauseElement> ElementPropMatcher;
        
        public Db2DimensionsClauseMatcher(OptionMatcher DIMENSIONSPropMatcher, ISeqMatcher<Db2DimensionsClauseElement> ElementPropMatcher)
        {
            this.DIMENSIONSPropMatcher = DIMENSIONSPropMatcher;
            this.ElementPropMatcher = ElementPropMatcher;
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is Db2DimensionsClause c)
            {
                result = new MatchResult(true);

                IMatchResult matchResult;
                // Example: a node without DIMENSIONS against a specified pattern takes the last
                // branch and returns Fail, so the Element list is not examined.
                if (c.DIMENSIONS.HasValue
                    && DIMENSIONSPropMatcher.Specified)
                    matchResult = DIMENSIONSPropMatcher.Matcher.MatchAtom(c.DIMENSIONS.Value);
                else if (!c.DIMENSIONS.HasValue
                    && !DIMENSIONSPropMatcher.Specified)
                    matchResult = new MatchResult(true);
                else
                    matchResult = MatchResult.Fail;
                if (!matchResult.Success) return matchResult;
                result = result.Combine(matchResult);
                // Element is matched only after DIMENSIONS has passed, with 0 as the sequence
                // matcher's first argument.
                matchResult = ElementPropMatcher.Match(0, c.Element);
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
            
            if (compound is Db2DimensionsClause c)
            {
                IEnumerable<IMatchResult> e0s;
                // A mismatch on DIMENSIONS ends the iterator with no results. When both sides are
                // absent, the incoming bindings pass through unchanged as a one-item sequence.
                if (c.DIMENSIONS.HasValue
                    && DIMENSIONSPropMatcher.Specified)
                    e0s = DIMENSIONSPropMatcher.Matcher.MultiMatchAtom(c.DIMENSIONS.Value, result, ctxt);
                else if (!c.DIMENSIONS.HasValue
                         && !DIMENSIONSPropMatcher.Specified)
                    e0s = MatchResult.SingleElementSequence(result);
                else
                    yield break; // fail

                foreach (var e0 in e0s)
                {
                    result = e0;
                    
                    // Runs once per DIMENSIONS result, using that result's bindings, so each list
                    // fit found is yielded separately.
                    var e1s =
                        ElementPropMatcher.MultiMatch(
                            0, c.Element, result, ctxt);
                    foreach (var e1 in e1s)
                    {
                        result = e1;
                        
                        yield return result;
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Output shape: (Db2DimensionsClause _: ((@`_.DIMENSIONS` :P1)&(@`_.Element` :P2))),
            // with each P written by that property's matcher.
            builder.Append( "(" );
            {
                builder.Append( "Db2DimensionsClause _" );
                builder.Append( ": (" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.DIMENSIONS` :" );
    				DIMENSIONSPropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( "&" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.Element` :" );
    				ElementPropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( ")" );
            }
            builder.Append( ")" );
        }
    }
}
