/*
 * Supplies the PostgreSQL-family rule for spotting possible dynamic SQL to the shared
 * DynamicSqlUsagesHelper and exports it as IPgDynamicSqlUsagesHelper. The migration data service
 * is an optional import.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    [Export(typeof(IPgDynamicSqlUsagesHelper))]
    public class PgDynamicSqlUsagesHelper : DynamicSqlUsagesHelper, IPgDynamicSqlUsagesHelper
    {
        [ImportingConstructor]
        public PgDynamicSqlUsagesHelper(
            IEwiProcessor ewiProcessor,
            [Import(typeof(IMigrationDataService), AllowDefault = true)]
            IMigrationDataService migrationDataService)
            : base(ewiProcessor, migrationDataService)
        {
        }

        protected override bool IsPossibleDynamicSqlUsage(ICompound node, PreProcessContext context)
        {
            // Only SqlExecute nodes count; every other compound returns false.
            return node is SqlExecute;
        }
    }
}
