using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// Maps RS / Redshift quoted VARCHAR cast spelling ('value'::"VARCHAR")
/// to a cast to Snow VARCHAR. Same idea as Pg literals: a quoted string
/// and unquoted varchar are the same concept; this delegate normalizes
/// the RS-specific quoted spelling so it is treated like VARCHAR.
/// Non-VARCHAR quoted casts (e.g. "INTEGER") are decorated with an issue
/// so they remain traceable.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSQuotedVarcharExplicitCastReplacer : SingleReplaceAstDelegate<SqlExplicitLiteralCast, SqlExpr, PgToSnowContext>
{
    /// <summary>
    /// NULL operands are left for RSNullExplicitLiteralCastReplacer.
    /// </summary>
    protected override bool IsApplicable(SqlExplicitLiteralCast node, PgToSnowContext context) => !ExpressionUtils.IsNullExpression(node.Expr);

    protected override SqlExpr NewNode(SqlExplicitLiteralCast node, PgToSnowContext ctx)
    {
        // Quotes are stripped only for the warning text; the VARCHAR test uses the raw spelling.
        var type = node.Ident.Text.RemoveMultipleQuotes();
        if (RSQuotedVarcharType.IsVarchar(node.Ident.Text))
        {
            // The result is unsized VARCHAR, so any width in the quoted spelling is not kept.
            var dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
            return Sql.ExplicitCast(node.Expr, dataType);
        }

        // Non-VARCHAR quoted types stay untranslated but get a warning naming the type in upper
        // case.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.RSTypeConversion, CommentPos.Right, type.ToUpperInvariant());
        return node;
    }
}
