/*
 * Replaces a NULL literal found inside commented-out code with an empty string literal. The new
 * literal is tagged with the NullComment issue and linked to the original node.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgNullLiteralReplacer : SingleReplaceAstDelegate<SqlLiteralExpr, SqlLiteralExpr, PgToSnowContext>
    {
        protected override bool IsApplicable(SqlLiteralExpr node, PgToSnowContext context)
        {
            // Both conditions must hold: the traversal is inside a comment and the literal is of
            // the Null kind. NULL in live code is not touched.
            return context.IsInsideComment && node.Literal.Kind == Miberia.AnsiSql.AST.LiteralKind.Null;
        }

        protected override SqlLiteralExpr NewNode(SqlLiteralExpr node, PgToSnowContext ctx)
        {
            // The replacement is a string literal holding string.Empty.
            SqlLiteralExpr newNode = Sql.LiteralExpr(Sql.Literal(string.Empty));
            // The issue marker points back to ctx.OriginalNode, so the output keeps a link to the
            // NULL that was replaced.
            this.EwiProcessor.AddEwiDecoration(newNode, ctx.OriginalNode, ctx, IssueName.NullComment);
            return newNode; 
        }
    }
}
