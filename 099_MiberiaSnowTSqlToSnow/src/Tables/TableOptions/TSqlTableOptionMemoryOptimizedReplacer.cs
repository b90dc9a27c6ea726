/*
 * Removes the MEMORY_OPTIMIZED table option in the TSql pipeline only, and only when its value is
 * ON.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Snow.TSqlToSnow.Tables.TableOptions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTableOptionMemoryOptimizedReplacer
    : BaseRemoveNodeReplacer<TSqlTableOptionMemoryOptimized, TSqlToSnowContext>
{
    protected override bool IsApplicable(
        TSqlTableOptionMemoryOptimized node,
        TSqlToSnowContext ctx)
    {
        // The comparison uses the AnsiSql Keyword alias, so any value other than ON keeps the
        // option for other delegates.
        return node.OnOff.Kind == Keyword.On;
    }
}
