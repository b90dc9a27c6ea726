/*
 * Checks whether an AST node is a PgDistanceBetweenOperator whose Left and Right children satisfy
 * two child matchers, and writes the same check as pattern text. Match returns a single result and
 * stops at the first child that fails. MultiMatchCompound lazily yields every pairing of left and
 * right results, passing each left result into the right matcher. GenerateMatchinePattern recurses
 * into both children, Left before Right.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    
    public abstract partial class MatcherProcessor
    {
        public class PgDistanceBetweenOperatorMatcher
                                        :
                            global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;
            
            /// <summary>
            /// Keeps both child matchers as given and checks neither for null, so a null one only
            /// fails when a match or pattern call reaches it.
            /// </summary>
            public PgDistanceBetweenOperatorMatcher(
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher,
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                
                this.RightPropMatcher = RightPropMatcher;
            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult retorno;
                
                // The is test is also false for a null compound, so null and every other node type
                // end in MatchResult.Fail without calling either child matcher.
                if(compound is PgDistanceBetweenOperator)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propertyResult;
                    
                    PgDistanceBetweenOperator castedObject = (PgDistanceBetweenOperator)compound;
                    retorno = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    propertyResult = LeftPropMatcher.MatchCompound(castedObject.Left);
                    if (!propertyResult.Success)
                    {
                        // Hands back the Left child's own failing result, not MatchResult.Fail,
                        // and the Right child is then never tested.
                        return propertyResult;
                    }
                    retorno = retorno.Combine(propertyResult);
                    
                    propertyResult = RightPropMatcher.MatchCompound(castedObject.Right);
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    retorno = retorno.Combine(propertyResult);
                    
                }
                else
                {
                    retorno = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                
                return retorno;
            }
            
            public override System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult matchResult = currBs;
                // Unlike Match, a node of another type gives no failure value here; the iterator
                // simply yields nothing.
                if((compound is PgDistanceBetweenOperator))
                {
                    PgDistanceBetweenOperator castedObject = (PgDistanceBetweenOperator)compound;
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propertyResult in LeftPropMatcher.MultiMatchCompound(castedObject.Left, matchResult, ctxt))
                    {
                        matchResult = propertyResult;
                        // Each left result starts a new right enumeration, which gives the cross
                        // product in Left-major order: 2 left results with 3 right results each
                        // reach the caller as 6. Nothing runs until the caller enumerates.
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult rightPropertyResult in RightPropMatcher.MultiMatchCompound(castedObject.Right, matchResult, ctxt))
                        {
                            matchResult = rightPropertyResult;
                            yield return matchResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With child patterns X and Y this appends "(PgDistanceBetweenOperator _: ((@`_.Left`
            /// :X)&amp;(@`_.Right` :Y)))"; the three opening and three closing parentheses must
            /// stay balanced around the child output.
            /// </summary>
            public override void GenerateMatchinePattern(
                            System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgDistanceBetweenOperator ");

                builder.Append("_");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
                // The & joins the two property sub-patterns.
                builder.Append("&");
                builder.Append("(");
                
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
