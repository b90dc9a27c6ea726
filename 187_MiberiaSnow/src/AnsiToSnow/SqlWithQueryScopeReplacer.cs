using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common.Replacers;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Registers the top-level WITH query unit for every listed dialect. The behaviour comes only from
/// the base class.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class SqlWithQueryScopeReplacer : TopLevelUnitReplaceAstDelegate<SqlWithCte, SqlWithCte, ToSnowContext>
{
    /// <summary>
    /// The only override is ordering: this rule runs after the other rules for SqlWithCte.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Low;
}
