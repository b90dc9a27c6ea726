/*
 * Matches Db2ConcatExpr nodes through two compound sub-matchers, one for Expr and one for Expr2,
 * always in that order. Match checks Expr first and returns its failure before Expr2 is tried,
 * otherwise it merges both partial results with Combine. MultiMatchCompound feeds each Expr
 * binding set into the Expr2 matcher, so Expr2 sees what Expr already bound.
 * GenerateMatchinePattern writes both property patterns joined by "&".
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    
    public abstract partial class MatcherProcessor :BaseMatcherProcessor
    {
        
        public class Db2ConcatExprMatcher: BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            private IMatcher Expr2PropMatcher;
            
            public Db2ConcatExprMatcher(IMatcher ExprPropMatcher, IMatcher Expr2PropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.Expr2PropMatcher = Expr2PropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Db2ConcatExpr){
                     var typed = (Db2ConcatExpr)compound;
                     IMatchResult result = new MatchResult(true);
                     IMatchResult partialR;
                     // Expr is checked before Expr2, so a failure in Expr skips Expr2 entirely and
                     // is the result returned.
                     partialR = this.ExprPropMatcher.MatchCompound(typed.Expr);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     partialR = this.Expr2PropMatcher.MatchCompound(typed.Expr2);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     return result;
                }else
                    return MatchResult.Fail;
            }


            /// <summary>
            /// The number of yielded results is the sum, over every Expr result, of the Expr2
            /// results for it. With 2 Expr results that give 3 and 0 Expr2 results, 3 results are
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if(compound is Db2ConcatExpr){
                     var typed = (Db2ConcatExpr)compound;
                     IMatchResult alreadyBs = currBs;
                     foreach(var partialR1 in this.ExprPropMatcher.MultiMatchCompound(typed.Expr,alreadyBs,ctxt))
                     {
                         alreadyBs = partialR1;
                         // Expr2 matching starts from the bindings Expr produced, so a variable
                         // bound under Expr constrains Expr2.
                         foreach(var partialR2 in this.Expr2PropMatcher.MultiMatchCompound(typed.Expr2,alreadyBs,ctxt))
                         {
                             alreadyBs = partialR2;
                             yield return alreadyBs;
                         }
                     }
                }else
                    yield break;
            }
            
            /// <summary>
            /// Output has the form "(Db2ConcatExpr _: ((@`_.Expr` :A)&amp;(@`_.Expr2` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ConcatExpr _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Expr2` :");
                this.Expr2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
