/*
 * Removes casts of a NULL literal to the Postgres unknown type, leaving the bare operand, and
 * marks the original node as migrated with warnings. This applies to the GP, Nz and Pg
 * conversions. On entry the children of each explicit cast are skipped, whether or not the cast
 * qualifies.
 */
using AST = Zenletia.Common.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Atom = Zenletia.Common.AST.Atom;
using System.ComponentModel.Composition;
using System;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Intercepts expressions of the form NULL::unknown and replaces NULL.
    /// </summary>
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgExplicitCastUnknownReplacer
        : SingleReplaceAstDelegate<SqlExplicitCast, SqlExpr, PgToSnowContext>
    {
        private const string NullValue = "NULL";

        protected override void EnterNode(SqlExplicitCast node, PgToSnowContext ctx)
        {
            // SkipChildren is called before base.EnterNode and for every explicit cast, applicable
            // or not. As a result, the visitor does not descend into any cast's operand through
            // this delegate.
            ctx.Visitor.SkipChildren();
            base.EnterNode(node, ctx);
        }

        protected override bool IsApplicable(SqlExplicitCast node, PgToSnowContext context)
        {
            // Both parts are needed: NULL::unknown matches, while 'x'::unknown and NULL::int do
            // not. The NULL comparison ignores case, so null also matches.
            if(IsNullExpression(node.Expr))
            {
                return node.DataType.Value.Equals((SqlType)Miberia.Pg.Sql.Ast.PgType.Unknown);
            }
            return false;
        }

        protected override SqlExpr NewNode(SqlExplicitCast node, PgToSnowContext ctx)
        {
            // Strips the explicit conversion.
            var expression = node.Expr;
            // Mark this to be reviewed.
            ctx.OriginalNode.MarkTransformation(ctx, Miberia.Assessment.AssessmentMode.Model.AssessmentStatus.MigratedWithWarnings);
            return expression;
        }

        private static bool IsNullExpression(Miberia.AnsiSql.AST.SqlExpr expr)
        {
            var literal = expr as Miberia.AnsiSql.AST.SqlLiteralExpr;
            return literal != null && literal.Literal.Text.Equals(NullValue, StringComparison.OrdinalIgnoreCase);
        }
    }
}
