/*
 * Checks AST nodes of type PgExtendLeftOperator against one child matcher for the Left property
 * and one for the Right, and writes the same check as pattern text. Match builds one combined
 * result and stops at the first child that fails. MultiMatchCompound is a lazy iterator over all
 * left and right combinations, passing each left result to the right matcher.
 * GenerateMatchinePattern writes the node type and both child patterns, Left first.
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
        public class PgExtendLeftOperatorMatcher
                                        :
                            global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;
            
            /// <summary>
            /// Keeps the two child matchers as given with no null check, so a null one only fails
            /// when a match or pattern call reaches it.
            /// </summary>
            public PgExtendLeftOperatorMatcher(
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher,
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                
                this.RightPropMatcher = RightPropMatcher;
            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult retorno;
                
                // A null compound also fails the is test, so null and other node types get
                // MatchResult.Fail and neither child matcher runs.
                if(compound is PgExtendLeftOperator)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propertyResult;
                    
                    PgExtendLeftOperator castedObject = (PgExtendLeftOperator)compound;
                    retorno = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    propertyResult = LeftPropMatcher.MatchCompound(castedObject.Left);
                    if (!propertyResult.Success)
                    {
                        // Returns the Left child's failing result itself rather than
                        // MatchResult.Fail, and Right is not tested.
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
                // matchResult starts as currBs, so the left enumeration continues from the result
                // the caller passed in.
                global::Zenletia.Common.Tools.Matching.IMatchResult matchResult = currBs;
                if((compound is PgExtendLeftOperator))
                {
                    PgExtendLeftOperator castedObject = (PgExtendLeftOperator)compound;
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propertyResult in LeftPropMatcher.MultiMatchCompound(castedObject.Left, matchResult, ctxt))
                    {
                        matchResult = propertyResult;
                        // A new right enumeration is started for every left result, giving the
                        // cross product in Left-major order: 2 left results with 3 right results
                        // each reach the caller as 6. An empty side yields nothing.
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult rightPropertyResult in RightPropMatcher.MultiMatchCompound(castedObject.Right, matchResult, ctxt))
                        {
                            matchResult = rightPropertyResult;
                            yield return matchResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With child patterns X and Y this appends "(PgExtendLeftOperator _: ((@`_.Left`
            /// :X)&amp;(@`_.Right` :Y)))"; the opening and closing parentheses must stay balanced.
            /// </summary>
            public override void GenerateMatchinePattern(
                            System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgExtendLeftOperator ");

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
