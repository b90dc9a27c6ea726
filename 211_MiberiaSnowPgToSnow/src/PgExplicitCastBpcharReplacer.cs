/*
 * Rewrites explicit casts to the Postgres bpchar type so that the operand is first passed through
 * RTRIM, keeping the cast's data type unchanged. IsApplicable limits this to operands that are
 * plain names or string literals ending in a space before the closing quote. NewNode then builds
 * the new cast around the trimmed operand.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Atom = Zenletia.Common.AST.Atom;
using BaseReplaceAstDelegate = Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlExplicitCast, Miberia.AnsiSql.AST.SqlExplicitCast, Miberia.Snow.PgToSnow.PgToSnowContext>;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgExplicitCastBpcharReplacer
    : SingleReplaceAstDelegate<Miberia.AnsiSql.AST.SqlExplicitCast, Miberia.AnsiSql.AST.SqlExplicitCast, PgToSnowContext>
    {
        protected override bool IsApplicable(Miberia.AnsiSql.AST.SqlExplicitCast node, PgToSnowContext context)
        {
            // Both conditions must hold: the target type is bpchar, and the operand passes
            // IsValidExpr. Casts of other expressions, such as function calls, are left as they
            // are.
            return node.DataType.Value.Equals((SqlType)Miberia.Pg.Sql.Ast.PgType.Bpchar) && IsValidExpr(node.Expr);
        }
        protected override Miberia.AnsiSql.AST.SqlExplicitCast NewNode(Miberia.AnsiSql.AST.SqlExplicitCast node, PgToSnowContext ctx)
        {
            // The original DataType node is reused, so only the operand changes. For example, a
            // cast of 'ab ' to bpchar becomes a cast of Rtrim('ab ') to the same type.
            var output = Sql.ExplicitCast
                                (
                                    Sf.Rtrim(node.Expr),
                                    node.DataType
                                );
            return output;
        }

        private static bool IsValidExpr(Miberia.AnsiSql.AST.SqlExpr expr)
        {
            if(expr is Miberia.AnsiSql.AST.SqlSingleNameExpr)
                return true;
            var literal = expr as Miberia.AnsiSql.AST.SqlLiteralExpr;
            // Literal text includes its quotes, so this checks for a space followed by the closing
            // quote. The literal 'x ' qualifies, but 'x' does not.
            return literal != null && literal.Literal.Text.EndsWith(" '");
        }
    }

}
