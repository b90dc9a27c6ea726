/*
 * Hands default-option expressions marked with a force-type decoration to an injected
 * IPgForceType. That service produces the replacement default option.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow.Interfaces;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
public class PgExprForceTypeReplacer : SingleReplaceAstDelegate<SqlDefaultOptionExpression, SqlDefaultOption, PgToSnowContext>
{
    private readonly IPgForceType ForceType;

    /// <summary>
    /// AllowDefault lets composition succeed even when no IPgForceType export exists.
    /// </summary>
    [ImportingConstructor]
    public PgExprForceTypeReplacer([Import(AllowDefault = true)] IPgForceType forceType)
    {
        ForceType = forceType;
    }

    protected override bool IsApplicable(SqlDefaultOptionExpression node, PgToSnowContext context)
    {
        // The decoration lookup is tied to the current item instance, so the same node can be
        // handled differently for different items.
        return node.GetDecorationForceType(context.ItemInstance);
    }

    protected override SqlDefaultOption NewNode(SqlDefaultOptionExpression node, PgToSnowContext ctx)
    {
        // The replacement is built entirely by the injected service.
        return ForceType.ForceType(node, ctx);
    }
}
