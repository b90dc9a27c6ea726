/*
 * Plugs the shared name-renaming replacer into three conversion pipelines, supplying the imported
 * renaming data and a priority named above very high.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common.Replacers.Renaming;

namespace Miberia.Snow.Common;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class SqlNameRenamingReplacer : NameRenamingReplacer<ToSnowContext>
{
    /// <summary>
    /// The renaming data may arrive null when no export exists, because the import allows a
    /// default.
    /// </summary>
    [ImportingConstructor]
    public SqlNameRenamingReplacer([Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData) : base(renamingData)
    {
    }

    public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;
}
