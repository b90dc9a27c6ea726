/*
 * When row-id conversion is enabled, an ALTER TABLE that moves or shrinks a single named table
 * flags that table in the shared RowIdLocatorTablesRegistry as unsupported for row-id locator
 * handling.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraRowIdUnsupportedTablePreProcess :
        BaseSearchAstDelegate<SqlAlterTableStatement, OraPreprocessContext>
    {
        private readonly OraConversionService conversionService;
        private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

        [ImportingConstructor]
        public OraRowIdUnsupportedTablePreProcess(
            OraConversionService conversionService,
            RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
        {
            this.conversionService = conversionService;
            this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
        }

        protected override void Visit(SqlAlterTableStatement node, OraPreprocessContext ctx)
        {
            // Statements naming more than one table are skipped, and one matching action among
            // several is enough.
            if (!conversionService.EnableRowIdConversion || !node.AlterTableAction.Any(IsRowMovingAlterAction) || node.TableName.Count != 1)
            {
                return;
            }

            SqlName tableName = node.TableName.First;
            // With no symbol resolver the symbol is null, and that null is passed to the registry
            // unchanged.
            ITableSymbol table = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(tableName);
            rowIdLocatorTablesRegistry.FlagUnsupportedLocatorTable(table);
        }

        private static bool IsRowMovingAlterAction(SqlAlterTableAction action)
            => action is OraMoveTableClause or OraShrinkClause;
    }
}
