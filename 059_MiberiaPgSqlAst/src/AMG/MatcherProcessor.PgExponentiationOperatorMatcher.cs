/*
 * Matches AST nodes of type PgExponentiationOperator by running one child matcher on the Left
 * property and another on the Right, and writes the equivalent pattern text. Match gives a single
 * combined result and stops at the first child that fails. MultiMatchCompound is a lazy iterator
 * that yields each left and right combination, passing the left result on to the right matcher.
 * GenerateMatchinePattern writes the node type and both child patterns in Left-then-Right order.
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
        public class PgExponentiationOperatorMatcher
                                        :
                            global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Used only on the Left property of a matched node; the constructor sets it once.
            /// </summary>
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;
            
            public PgExponentiationOperatorMatcher(
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher,
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                
                this.RightPropMatcher = RightPropMatcher;
            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult retorno;
                
                if(compound is PgExponentiationOperator)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propertyResult;
                    
                    PgExponentiationOperator castedObject = (PgExponentiationOperator)compound;
                    // Base success result; Combine folds each child result into it in turn.
                    retorno = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    propertyResult = LeftPropMatcher.MatchCompound(castedObject.Left);
                    if (!propertyResult.Success)
                    {
                        // Returns the Left child's own failing result instead of MatchResult.Fail,
                        // so the Right matcher never runs.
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
                    // consulted.
                    retorno = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                
                return retorno;
            }
            
            public override System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult matchResult = currBs;
                // For null or a node of another type the iterator ends at once and yields nothing,
                // unlike Match, which returns a failure.
                if((compound is PgExponentiationOperator))
                {
                    PgExponentiationOperator castedObject = (PgExponentiationOperator)compound;
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propertyResult in LeftPropMatcher.MultiMatchCompound(castedObject.Left, matchResult, ctxt))
                    {
                        matchResult = propertyResult;
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult rightPropertyResult in RightPropMatcher.MultiMatchCompound(castedObject.Right, matchResult, ctxt))
                        {
                            matchResult = rightPropertyResult;
                            // Reassigning matchResult here does not change the right enumeration
                            // already under way; the outer loop overwrites it with the next left
                            // result before the next right call.
                            yield return matchResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With child patterns X and Y this appends "(PgExponentiationOperator _: ((@`_.Left`
            /// :X)&amp;(@`_.Right` :Y)))"; the parentheses must stay balanced around the child
            /// output.
            /// </summary>
            public override void GenerateMatchinePattern(
                            System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgExponentiationOperator ");

                builder.Append("_");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
                // Left is written before the & and Right after it, matching the order in which
                // Match tests them.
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
