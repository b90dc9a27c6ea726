/*
 * Enumerates every way a Db2BoundarySpec node can match the patterns for its four properties,
 * StartingClause, StartingOptions, EndingClause and EndingOptions, and writes the pattern text.
 * MultiMatchCompound nests one loop per property in that order. Each level passes the bindings it
 * reached into the next property's matcher, so one result is yielded per consistent combination.
 * The two starting properties are optional on the node and are checked against the Specified flag
 * of their option matchers. The two ending properties go straight to their matchers.
 */
namespace Miberia.DB2.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable enable

public abstract partial class MatcherProcessor
{
    public partial class Db2BoundarySpecMatcher 
        : BaseTypeMatcher
    {
        /// <summary>
        /// Lazy iterator: nothing is matched until the caller enumerates, and a node of another
        /// type yields no results at all.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs; 
            
            if (compound is Db2BoundarySpec c)
            {
                IEnumerable<IMatchResult> e0s;
                // An optional property passes only when node and pattern agree on presence. A
                // present value with a specified pattern goes to the inner matcher. When both are
                // absent, the current bindings pass through unchanged as a one-item sequence. Any
                // mismatch ends with no results.
                if (c.StartingClause.HasValue
                    && StartingClausePropMatcher.Specified)
                    e0s = StartingClausePropMatcher.Matcher.MultiMatchCompound(c.StartingClause.Value, result, ctxt);
                else if (!c.StartingClause.HasValue
                    && !StartingClausePropMatcher.Specified)
                    e0s = MatchResult.SingleElementSequence(result);
                else
                    yield break; // fail

                foreach (var e0 in e0s)
                {
                    result = e0;
                    
                    IEnumerable<IMatchResult> e1s;
                    // Same rule for StartingOptions. Its mismatch branch breaks out of the e0
                    // loop, and since the test does not depend on e0, this also ends with no
                    // results.
                    if (c.StartingOptions.HasValue
                        && StartingOptionsPropMatcher.Specified)
                        e1s = StartingOptionsPropMatcher.Matcher.MultiMatchCompound(c.StartingOptions.Value, result, ctxt);
                    else if (!c.StartingOptions.HasValue
                             && !StartingOptionsPropMatcher.Specified)
                        e1s = MatchResult.SingleElementSequence(result);
                    else
                        break;
                    
                    foreach (var e1 in e1s)
                    {
                        result = e1;
                        
                        // Reassigning result just before each nested call is what hands the deeper
                        // matcher the bindings of the enclosing choice; without it, the ending
                        // properties would be matched against stale bindings.
                        var e2s =
                            EndingClausePropMatcher.MultiMatchCompound(
                                c.EndingClause, result, ctxt);
                        foreach (var e2 in e2s)
                        {
                            result = e2;
                            
                            var e3s =
                                EndingOptionsPropMatcher.MultiMatchCompound(
                                    c.EndingOptions, result, ctxt);
                            foreach (var e3 in e3s)
                            {
                                result = e3;
                                
                                yield return result;
                            }
                        }
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Output shape: (Db2BoundarySpec _: ((@`_.StartingClause` :P1)&(@`_.StartingOptions`
            // :P2)&(@`_.EndingClause` :P3)&(@`_.EndingOptions` :P4))), where each P is written by
            // that property's matcher.
            builder.Append( "(" );
            {
                builder.Append( "Db2BoundarySpec _" );
                builder.Append( ": (" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.StartingClause` :" );
    				StartingClausePropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( "&" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.StartingOptions` :" );
    				StartingOptionsPropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( "&" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.EndingClause` :" );
    				EndingClausePropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( "&" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.EndingOptions` :" );
    				EndingOptionsPropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( ")" );
            }
            builder.Append( ")" );
        }
    }
}
