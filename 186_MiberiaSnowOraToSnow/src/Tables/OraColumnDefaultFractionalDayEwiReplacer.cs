/*
 * Flags a fractional-day default whose classification is Unholdable with an EWI and leaves it
 * unrewritten. The classification is the one the cast replacer uses. The clause itself is returned
 * unchanged, so only the attached issue marks it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.DataTypes;

namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
///     Passes through and EWI-flags a fractional-day default on a column type that cannot
///     hold it. The <see cref="OraColumnDefaultFractionalDayCastReplacer" /> handles the holdable types.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraColumnDefaultFractionalDayEwiReplacer
    : OraSingleReplaceAstDelegate<OraDefaultClause, SqlDefaultClause, OraToSnowContext>
{
    /// <summary>
    /// This matches the cast replacer's priority. Because one default yields one classification
    /// kind, at most one of the two delegates applies.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)(-1000);

    /// <summary>
    /// A null classification, meaning the default is undecorated or has no value expression, fails
    /// the pattern and so does not apply.
    /// </summary>
    protected override bool IsApplicable(OraDefaultClause node, OraToSnowContext context) =>
        OraColumnDefaultFractionalDayCastReplacer.TryClassifyFractionalDayDefault(node, context) is
        {
            Kind: OraColumnDefaultCastType.FractionalDayDefaultKind.Unholdable
        };

    protected override SqlDefaultClause NewNode(OraDefaultClause node, OraToSnowContext ctx)
    {
        // The issue is attached to the original clause node, the one that stays in the tree.
        EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.SnowflakeIntegerTypeCannotHoldDayFractionsSupported);

        return node;
    }
}
