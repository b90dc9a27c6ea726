using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.DataTypes;

namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
///     Wraps a fractional-day default expression in an explicit cast to the classified type
///     when the parent column type can hold it.
///
///     <para>
///        Unholdable defaults are left untouched here and surface through
///        <see cref="OraColumnDefaultFractionalDayEwiReplacer" />.
///     </para>
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraColumnDefaultFractionalDayCastReplacer
    : OraSingleReplaceAstDelegate<OraDefaultClause, SqlDefaultClause, OraToSnowContext, OraColumnDefaultFractionalDayCastReplacer.CastContext>
{
    /// <summary>
    /// Shares its priority with the EWI replacer; both run the same classification, and since a
    /// decision is either Cast or Unholdable, at most one of them applies to a given default.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)(-1000);

    /// <summary>Context from IsApplicable to NewNode — the classified cast type.</summary>
    public struct CastContext
    {
        public SqlDataType CastType;
    }

    /// <summary>
    ///     Classifies a default's fractional-day expression against its parent column definition.
    ///     Returns null when the default is not decorated or has no value expression.
    /// </summary>
    public static OraColumnDefaultCastType.FractionalDayDefaultDecision? TryClassifyFractionalDayDefault(
        OraDefaultClause node,
        OraToSnowContext context)
    {
        // Only defaults already decorated as fractional-day expressions are classified; all others
        // yield null and neither replacer applies.
        if (!OraDecorations.GetDecorationFractionalDayColumnDefault(node, context.ItemInstance))
        {
            return null;
        }

        var defaultOption = node.DefaultOption.Value as SqlDefaultOptionExpression;

        if (defaultOption?.ValueExpression == null)
        {
            return null;
        }

        // The decision depends only on the parent column type, not on the expression itself.
        return OraColumnDefaultCastType.ClassifyFractionalDayDefault(
            OraToSnowTableUtils.GetParentColumnDefinitionType(context));
    }

    protected override bool IsApplicable(OraDefaultClause node, OraToSnowContext context, out CastContext localCtx)
    {
        localCtx = default;

        var decision = TryClassifyFractionalDayDefault(node, context);

        // Requires both a Cast kind and a non-null cast type; a Cast decision without a
        // type is not rewritten.
        if (decision is not
        {
            Kind: OraColumnDefaultCastType.FractionalDayDefaultKind.Cast,
            CastType: { } castType
        })
        {
            return false;
        }

        localCtx.CastType = castType;
        return true;
    }

    protected override SqlDefaultClause NewNode(
        OraDefaultClause node,
        OraToSnowContext ctx,
        ref CastContext localCtx)
    {
        // Guards against a default whose shape differs from the one seen in IsApplicable by
        // returning the node unchanged.
        if (node.DefaultOption.Value is not SqlDefaultOptionExpression { ValueExpression: { } valueExpression })
        {
            return node;
        }

        // The parentheses keep the cast applied to the whole expression, e.g. SYSDATE + 1/24
        // becomes (SYSDATE + 1/24)::type instead of casting only the last operand.
        var castExpression = Sql.ExplicitCast(
            expr: ParenthesizeUnlessGrouped(valueExpression),
            dataType: localCtx.CastType);

        return node.Copy(
            defaultOption: Sql.DefaultOptionExpression(castExpression), 
            trackerTokenSource: ctx);
    }

    /// <summary>
    ///     Parenthesizes the expression unless it is already a parenthesized expression.
    /// </summary>
    private static SqlExpr ParenthesizeUnlessGrouped(SqlExpr expression) =>
        expression is SqlParenthesizedExpr
            ? expression
            : Sql.ParenthesizedExpr(new List<SqlExpr> { expression });
}
