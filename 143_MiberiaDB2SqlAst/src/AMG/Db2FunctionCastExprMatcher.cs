/*
 * Matches Db2FunctionCastExpr nodes through three sub-matchers applied in a fixed order:
 * FunctionName as an atom, then Expr and Datatype as compounds. Match stops at the first property
 * that fails and returns that partial result, otherwise it combines all three. MultiMatchCompound
 * nests the three matchers so each one starts from the bindings the previous one produced.
 * GenerateMatchinePattern writes the three property patterns joined by "&" in the same order.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    
    public abstract partial class MatcherProcessor :BaseMatcherProcessor
    {
        
        public class Db2FunctionCastExprMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Called through the atom entry points, while the Expr and Datatype matchers are
            /// called through the compound ones.
            /// </summary>
            private IMatcher FunctionNamePropMatcher;
            private IMatcher ExprPropMatcher;
            private IMatcher DatatypePropMatcher;
            
            public Db2FunctionCastExprMatcher(IMatcher FunctionNamePropMatcher, IMatcher ExprPropMatcher, IMatcher DatatypePropMatcher)
            {
                this.FunctionNamePropMatcher = FunctionNamePropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
                this.DatatypePropMatcher = DatatypePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Db2FunctionCastExpr){
                     var typed = (Db2FunctionCastExpr)compound;
                     IMatchResult result = new MatchResult(true);
                     IMatchResult partialR;
                     // FunctionName is checked first, so a failure there skips Expr and Datatype.
                     partialR = this.FunctionNamePropMatcher.MatchAtom(typed.FunctionName);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     // Expr is a sub-node, so MatchCompound is used here and for Datatype.
                     partialR = this.ExprPropMatcher.MatchCompound(typed.Expr);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     partialR = this.DatatypePropMatcher.MatchCompound(typed.Datatype);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     return result;
                }else
                    return MatchResult.Fail;
            }


            /// <summary>
            /// Results are the full cross of the three sub-matchers, bound in order. With 1
            /// FunctionName result, 2 Expr results and 2 Datatype results for each, 4 results are
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if(compound is Db2FunctionCastExpr){
                     var typed = (Db2FunctionCastExpr)compound;
                     IMatchResult alreadyBs = currBs;
                     foreach(var partialR1 in this.FunctionNamePropMatcher.MultiMatchAtom(typed.FunctionName,alreadyBs,ctxt))
                     {
                         alreadyBs = partialR1;
                         // Expr matching starts from the FunctionName bindings, so a name bound
                         // there constrains Expr.
                         foreach(var partialR2 in this.ExprPropMatcher.MultiMatchCompound(typed.Expr,alreadyBs,ctxt))
                         {
                             alreadyBs = partialR2;
                             // Datatype sees bindings from both earlier properties; the innermost
                             // loop is the only place results leave the method.
                             foreach(var partialR3 in this.DatatypePropMatcher.MultiMatchCompound(typed.Datatype,alreadyBs,ctxt))
                             {
                                 alreadyBs = partialR3;
                                 yield return alreadyBs;
                             }
                         }
                     }
                }else
                    yield break;
            }
            
            /// <summary>
            /// Output has the form "(Db2FunctionCastExpr _: ((@`_.FunctionName` :A)&amp;(@`_.Expr`
            /// :B)&amp;(@`_.Datatype` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2FunctionCastExpr _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.FunctionName` :");
                this.FunctionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Datatype` :");
                this.DatatypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
