/*
 * Passes ALTER TABLE statements to the context's hybrid table constraint registry, but only when
 * the migration data service reports a hybrid conversion mode other than Standard. In Standard
 * mode the visit does nothing. The mode is read again on every visit, so a change in the service
 * takes effect for the next statement.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.AlterStatementsPreprocess;

/// <summary>
/// Hybrid-conversion census for ALTER TABLE constraint ADDs.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlHybridAlterTableConstraintPreprocess(IMigrationDataService migrationDataService)
    : BaseSearchAstDelegate<SqlAlterTableStatement, TSqlPreProcessContext>
{
    private readonly IMigrationDataService migrationDataService = migrationDataService;

    protected override void Visit(SqlAlterTableStatement node, TSqlPreProcessContext ctx)
    {
        if (migrationDataService.HybridTableConversionMode == HybridTableConversionMode.Standard)
        {
            return;
        }

        ctx.HybridTableConstraints.RegisterAlter(node, ctx);
    }
}
