/*
 * Builds cast nodes in two steps: CastArgument wraps a cast-argument value in parentheses, and
 * Cast pairs an expression with that argument node. Each public method hands its parts to an
 * internal factory that only calls the constructor. A caller therefore builds the argument node
 * first and then the cast.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //Cast:AnsiSQL.Cast(!ClassOrPrefixPropertyAccess+5):
    //    CAST LPAR Expr.only-cast AS HasDataType_AST HasCollateClause1 RPAR;
    //
    //HasDataType_AST : TdCast:AnsiSQL.Cast*:
    //    Expr.only-cast AS DataType HasCollateClause1;
    //
    //CastArgument:TdNode:
    //    !LPAR CastArgumentValue!=>castNode RPAR!;
    //CastArgument:ClassOrPrefixPropertyAccess : CastArgument ClassOrPrefixPropertyAccess(node => CastArgument.node);

    public partial class TdEmit : Emit
    {
        /// <summary>
        /// Takes no comments and creates no tokens; both parts are required and passed through
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCast Cast(SqlExpr expr, TdCastArgument castArgument)
        {
            return CreateCast(
                 expr,
                 castArgument
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCast CreateCast(SqlExpr expr, TdCastArgument castArgument)
        {
            return new TdCast(expr,castArgument);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCastArgument CastArgument(TdCastArgumentValue castNode, Comments comments = default)
        {
            // LPAR and RPAR come from SqlEmit and share the comments object, with castNode kept
            // between them.
            return CreateCastArgument(
                 SqlEmit.Instance.Punctuator(Punctuator.Lpar,comments),
                 castNode,
                 SqlEmit.Instance.Punctuator(Punctuator.Rpar,comments)
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCastArgument CreateCastArgument(SqlPunctuator lpar, TdCastArgumentValue castNode, SqlPunctuator rpar)
        {
            return new TdCastArgument(lpar,castNode,rpar);
        }
    }
}
