/*
 * Matches Db2BooleanPredicate nodes against three property matchers, checked in the fixed order
 * Expr, Not, Keyword. Expr is a compound, Keyword an atom, and Not an optional atom whose presence
 * in the node must agree with whether its OptionMatcher is Specified. Match stops at the first
 * failing property and otherwise merges all partial results with Combine. MultiMatchCompound
 * chains the three matchers so each one starts from the bindings the previous one produced, and
 * GenerateMatchinePattern joins the three property patterns with "&".
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    
    public abstract partial class MatcherProcessor :BaseMatcherProcessor
    {
        
        public class Db2BooleanPredicateMatcher: BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            /// <summary>
            /// Wraps an optional matcher; Specified says whether the pattern expects a Not value,
            /// and Matcher is only consulted when both sides have one.
            /// </summary>
            private OptionMatcher NotPropMatcher;
            private IMatcher KeywordPropMatcher;
            
            public Db2BooleanPredicateMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher, IMatcher KeywordPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Db2BooleanPredicate){
                     var typed = (Db2BooleanPredicate)compound;
                     IMatchResult result = new MatchResult(true);
                     IMatchResult partialR;
                     // Expr is a sub-node, so MatchCompound is used; the failed partial result is
                     // returned as is.
                     partialR = this.ExprPropMatcher.MatchCompound(typed.Expr);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     // Four cases: node has Not and the pattern specifies it, so the inner matcher
                     // decides; neither has it, so this step succeeds with no bindings; a value on
                     // only one side fails.
                     if (typed.Not.HasValue && this.NotPropMatcher.Specified)
        partialR = this.NotPropMatcher.Matcher.MatchAtom(typed.Not.Value);
                     else if (!typed.Not.HasValue && !this.NotPropMatcher.Specified)
        partialR = new MatchResult(true);
                     else
        partialR = MatchResult.Fail;
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     partialR = this.KeywordPropMatcher.MatchAtom(typed.Keyword);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     return result;
                }else
                    return MatchResult.Fail;
            }


            /// <summary>
            /// Results nest three deep: for each Expr result, each Not result, each Keyword result
            /// is yielded. With 2 Expr results, Not absent on both sides (one pass-through) and 1
            /// Keyword result each, 2 results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if(compound is Db2BooleanPredicate){
                     var typed = (Db2BooleanPredicate)compound;
                     IMatchResult alreadyBs = currBs;
                     foreach (var partialR1 in this.ExprPropMatcher.MultiMatchCompound(typed.Expr,alreadyBs,ctxt))
                     {
                     alreadyBs = partialR1;
                     IEnumerable<IMatchResult> partialR2;
                     // When only one side has a Not value, break leaves the outer loop, so the
                     // sequence ends without any result.
                     if (typed.Not.HasValue && this.NotPropMatcher.Specified)
        partialR2 = this.NotPropMatcher.Matcher.MultiMatchAtom(typed.Not.Value,alreadyBs,ctxt);
                     else if (!typed.Not.HasValue && !this.NotPropMatcher.Specified)
        partialR2 = MatchResult.SingleElementSequence(alreadyBs);
                     else 
        break;
                     foreach(var partialR2Actual in partialR2)
                     {
                     alreadyBs = partialR2Actual;
                     foreach(var partialR3 in this.KeywordPropMatcher.MultiMatchAtom(typed.Keyword,alreadyBs,ctxt))
                     {
                         alreadyBs = partialR3;
                         yield return alreadyBs;
                     }
                     }
                     }
                }
            }
            
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2BooleanPredicate _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                // Property sub-patterns are joined with "&", meaning all of them must hold
                // together.
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
