using System.ComponentModel.Composition;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Db2ToSnow;

/// <summary>
/// Removes the EnableDisableQueryOpt segment from Connect To and Set Integrity.
/// </summary>
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2EnableDisableQueryOptimizationReplacer : BaseRemoveNodeReplacer<Db2EnableDisableQueryOptimization, Db2ToSnowContext>
{
}
