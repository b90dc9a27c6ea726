/*
 * Matches Db2CursorPredicate nodes against matchers for Expr (a compound), Not (an optional atom)
 * and Keyword (an atom), checked in that order. An optional Not matches only if its presence in
 * the node agrees with whether the OptionMatcher is Specified. Match returns the first failing
 * partial result and otherwise combines all three. MultiMatchCompound threads the bindings through
 * the three matchers one after another, and GenerateMatchinePattern joins the three property
 * patterns with "&".
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    
    public abstract partial class MatcherProcessor :BaseMatcherProcessor
    {
        
        public class Db2CursorPredicateMatcher: BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            /// <summary>
            /// Optional matcher for Not: Specified tells whether the pattern demands a value, and
            /// Matcher checks that value when both sides have one.
            /// </summary>
            private OptionMatcher NotPropMatcher;
            private IMatcher KeywordPropMatcher;
            
            public Db2CursorPredicateMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher, IMatcher KeywordPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Db2CursorPredicate){
                     var typed = (Db2CursorPredicate)compound;
                     IMatchResult result = new MatchResult(true);
                     IMatchResult partialR;
                     partialR = this.ExprPropMatcher.MatchCompound(typed.Expr);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     // Node with Not and pattern with Not: the inner matcher decides. Both
                     // without: success with no bindings. Otherwise: fail, so presence itself is
                     // part of the match.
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
            /// For each Expr result and each Not result from it, every Keyword result is yielded.
            /// For instance 1 Expr result, a specified Not matching twice, and 1 Keyword result
            /// each give 2 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if(compound is Db2CursorPredicate){
                     var typed = (Db2CursorPredicate)compound;
                     IMatchResult alreadyBs = currBs;
                     foreach (var partialR1 in this.ExprPropMatcher.MultiMatchCompound(typed.Expr,alreadyBs,ctxt))
                     {
                     alreadyBs = partialR1;
                     IEnumerable<IMatchResult> partialR2;
                     // A Not value on only one side reaches break, which leaves the outer loop and
                     // ends the sequence with no results.
                     if (typed.Not.HasValue && this.NotPropMatcher.Specified)
        partialR2 = this.NotPropMatcher.Matcher.MultiMatchAtom(typed.Not.Value,alreadyBs,ctxt);
                     else if (!typed.Not.HasValue && !this.NotPropMatcher.Specified)
        partialR2 = MatchResult.SingleElementSequence(alreadyBs);
                     else 
        break;
                     foreach(var partialR2Actual in partialR2)
                     {
                     alreadyBs = partialR2Actual;
                     // Keyword matching starts from the bindings after Expr and Not, so earlier
                     // bindings constrain it.
                     foreach(var partialR3 in this.KeywordPropMatcher.MultiMatchAtom(typed.Keyword,alreadyBs,ctxt))
                     {
                         alreadyBs = partialR3;
                         yield return alreadyBs;
                     }
                     }
                     }
                }
            }
            
            /// <summary>
            /// Output has the form "(Db2CursorPredicate _: ((@`_.Expr` :A)&amp;(@`_.Not`
            /// :B)&amp;(@`_.Keyword` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2CursorPredicate _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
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
