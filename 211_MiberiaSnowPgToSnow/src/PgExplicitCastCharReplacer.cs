/*
 * Replaces explicit literal casts whose type name is char with a call LEFT(operand, 1), which
 * keeps only the first character of the operand. The type name is compared without regard to case,
 * after passing through the quote-removal helper.
 */
using System;
using System.Collections.Generic;
using AST = Zenletia.Common.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Pg.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Intercepts expressions of the form char('x') and replaces left('x', 1).
    /// </summary>
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgExplicitCastCharReplacer
        : SingleReplaceAstDelegate<SqlExplicitLiteralCast, SqlExpr, PgToSnowContext>
    {       
        const string PgInternalCharType = "char";

        protected override bool IsApplicable(SqlExplicitLiteralCast node, PgToSnowContext context)
        {
            // The identifier text goes through RemoveMultipleQuotes before the comparison, and the
            // comparison ignores case, so both CHAR and char match.
            var text = LiteralEmitterUtils.RemoveMultipleQuotes(node.Ident.Text);
            return text.Equals(PgInternalCharType,StringComparison.OrdinalIgnoreCase);
        }
        protected override SqlExpr NewNode(SqlExplicitLiteralCast node, PgToSnowContext ctx)
        {
            // The cast operand becomes the first argument and the literal 1 becomes the length.
            // For example, char 'abc' becomes LEFT('abc', 1), which yields 'a'.
            var arguments = new List<SqlArgumentBase>()
            {
                Sql.Argument(node.Expr),
                Sql.Argument(Sql.SignedNumericLiteral(1)),
            };

            return Sql.FunctionExpr(Sql.SingleNameExpr("LEFT"), Sql.ArgumentList(arguments));
        }
    }
}
