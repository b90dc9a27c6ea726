/*
 * Decides whether an AST node is a PgExtendRightOperator whose Left and Right children pass two
 * child matchers, and writes that test as pattern text. Match gives a single combined result and
 * returns at the first failing child. MultiMatchCompound lazily yields every pairing of left and
 * right results, and each left result becomes the starting state of the right matcher.
 * GenerateMatchinePattern recurses into both child matchers in Left-then-Right order.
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
        public class PgExtendRightOperatorMatcher
                                        :
                            global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Used only on the Left property of a matched node; the constructor sets it once.
            /// </summary>
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;
            
            public PgExtendRightOperatorMatcher(
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher,
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// Folds the two child results into one, starting from a successful MatchResult; when
            /// the node type matches, Left is always tested before Right.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult retorno;
                
                if(compound is PgExtendRightOperator)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propertyResult;
                    
                    PgExtendRightOperator castedObject = (PgExtendRightOperator)compound;
                    retorno = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    propertyResult = LeftPropMatcher.MatchCompound(castedObject.Left);
                    if (!propertyResult.Success)
                    {
                        // On a Left failure the child's own result is returned and the Right child
                        // is never tested.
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
                    // Taken for null as well as for any other node type; neither child matcher is
                    // called.
                    retorno = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                
                return retorno;
            }
            
            public override System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult matchResult = currBs;
                // For null or a node of another type the iterator ends at once and yields nothing,
                // unlike Match, which returns a failure.
                if((compound is PgExtendRightOperator))
                {
                    PgExtendRightOperator castedObject = (PgExtendRightOperator)compound;
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propertyResult in LeftPropMatcher.MultiMatchCompound(castedObject.Left, matchResult, ctxt))
                    {
                        matchResult = propertyResult;
                        // Every left result starts a fresh right enumeration from that result, so
                        // 2 left results with 3 right results each give the caller 6 results in
                        // Left-major order. Nothing runs until the caller enumerates.
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult rightPropertyResult in RightPropMatcher.MultiMatchCompound(castedObject.Right, matchResult, ctxt))
                        {
                            matchResult = rightPropertyResult;
                            yield return matchResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With child patterns X and Y this appends "(PgExtendRightOperator _: ((@`_.Left`
            /// :X)&amp;(@`_.Right` :Y)))"; the parentheses must stay balanced around the child
            /// output.
            /// </summary>
            public override void GenerateMatchinePattern(
                            System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgExtendRightOperator ");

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
