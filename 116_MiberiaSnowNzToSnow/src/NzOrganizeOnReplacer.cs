/*
 * Drops Netezza ORGANIZE ON clauses, but only from CREATE TABLE statements that are being
 * converted to hybrid tables while constraints are ignored.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Netezza.Sql.Ast;
using Miberia.Snow.AnsiToSnow.CreateTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.NzToSnow
{
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class NzOrganizeOnReplacer : BaseRemoveNodeReplacer<NzOrganizeOn, NzToSnowContext>
    {
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public NzOrganizeOnReplacer(IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }
        
        protected override bool IsApplicable(NzOrganizeOn node, NzToSnowContext context)
        {
            // Any hybrid mode other than IgnoreConstraints keeps the clause.
            if (this.migrationDataService.HybridTableConversionMode != HybridTableConversionMode.IgnoreConstraints)
            {
                return false;
            }

            // The nearest enclosing CREATE TABLE is looked up. A clause found outside one is never
            // removed.
            var sqlCreateTable = context.GetParents().FirstOfType<SqlCreateTable>(context);
            if(sqlCreateTable is null)
            {
                return false;
            }

            // Removal follows the hybrid table converter's own decision, so the clause goes only
            // when that statement will really be converted.
            return HybridTableCreateTableConverter.WillConvert(sqlCreateTable,  this.migrationDataService, context);
        }
    }
}
