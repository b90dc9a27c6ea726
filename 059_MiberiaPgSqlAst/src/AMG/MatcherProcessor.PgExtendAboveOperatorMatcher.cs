/*
 * Tests whether an AST node is a PgExtendAboveOperator whose Left and Right children pass two
 * child matchers, and writes that test as pattern text. Match returns one combined result and ends
 * at the first failing child. MultiMatchCompound lazily yields each pairing of left and right
 * results, and each left result becomes the starting state for the right matcher.
 * GenerateMatchinePattern recurses into both child matchers, Left before Right.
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
        public class PgExtendAboveOperatorMatcher
                                        :
                            global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;
            
            /// <summary>
            /// Stores both child matchers without checking them for null, so a null one only fails
            /// when a match or pattern call reaches it.
            /// </summary>
            public PgExtendAboveOperatorMatcher(
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher,
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                
                this.RightPropMatcher = RightPropMatcher;
            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult retorno;
                
                // Null fails this test as well, so null and other node types go to
                // MatchResult.Fail without calling either child.
                if(compound is PgExtendAboveOperator)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propertyResult;
                    
                    PgExtendAboveOperator castedObject = (PgExtendAboveOperator)compound;
                    retorno = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    propertyResult = LeftPropMatcher.MatchCompound(castedObject.Left);
                    if (!propertyResult.Success)
                    {
                        // The Left child's failing result is returned as it is, and Right is never
                        // evaluated.
                        return propertyResult;
                    }
                    retorno = retorno.Combine(propertyResult);
                    
                    propertyResult = RightPropMatcher.MatchCompound(castedObject.Right);
                    if (!propertyResult.Success)
                    {
                        // Only reached once Left has succeeded; a Right failure drops what was
                        // combined so far.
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
                if((compound is PgExtendAboveOperator))
                {
                    PgExtendAboveOperator castedObject = (PgExtendAboveOperator)compound;
                    // The left enumeration begins from currBs and shares ctxt with the right
                    // enumeration.
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propertyResult in LeftPropMatcher.MultiMatchCompound(castedObject.Left, matchResult, ctxt))
                    {
                        matchResult = propertyResult;
                        // Each left result starts a new right enumeration, so the caller gets the
                        // cross product in Left-major order: 2 left results with 3 right results
                        // each produce 6. Nothing runs until the caller enumerates.
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult rightPropertyResult in RightPropMatcher.MultiMatchCompound(castedObject.Right, matchResult, ctxt))
                        {
                            matchResult = rightPropertyResult;
                            yield return matchResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With child patterns X and Y this appends "(PgExtendAboveOperator _: ((@`_.Left`
            /// :X)&amp;(@`_.Right` :Y)))"; the three opening and three closing parentheses must
            /// stay balanced.
            /// </summary>
            public override void GenerateMatchinePattern(
                            System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgExtendAboveOperator ");

                builder.Append("_");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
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
