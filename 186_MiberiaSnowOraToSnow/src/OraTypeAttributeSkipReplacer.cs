/*
 * Applies the inherited skip behavior to a SqlTypeAttribute only when IsShouldSkip reports that
 * the node is marked to be skipped for the current item instance.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.Decorations;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraTypeAttributeSkipReplacer : BaseSkipReplacer<SqlTypeAttribute, OraToSnowContext>
{
    protected override bool IsApplicable(SqlTypeAttribute node, OraToSnowContext context)
    {
        return node.IsShouldSkip(context.ItemInstance);
    }
}
