/*
 * Keeps, for TableForErrorLogging, CREATE TABLE nodes whose table is registered as an error table
 * for a base table and whose name DML references but never targets. Both registries are injected
 * through the importing constructor.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraDeletedErrorTableCountCollector : OraBaseAssessmentCollector<SqlCreateTable>
    {
        private readonly ErrorTableNamesRegistry errorTableRegistry;
        private readonly OraErrorTablePendingRegistry pendingRegistry;

        [ImportingConstructor]
        public OraDeletedErrorTableCountCollector(ErrorTableNamesRegistry errorTableRegistry, OraErrorTablePendingRegistry pendingRegistry)
        {
            this.errorTableRegistry = errorTableRegistry;
            this.pendingRegistry = pendingRegistry;
        }

        protected override string Key => "TableForErrorLogging";

        protected override bool IsApplicable(SqlCreateTable node, OraPreConversionAssessmentContext ctx)
        {
            if (node.IsError)
                return false;

            var tableName = node.TableName.GetName(NameFormat.WithSchema) ?? string.Empty;
            // Only leading and trailing quote and bracket characters are removed, so [ERRS]
            // becomes ERRS. An empty result skips the symbol lookup, and a null symbol is passed
            // on.
            var normalized = tableName.Trim('"', '\'', '[', ']');
            var symbol = string.IsNullOrEmpty(normalized) ? null : ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(normalized);

            // All four conditions must hold: the registry maps the symbol or name to a non-null
            // base table, and the pending registry has a DML reference to the name but no DML
            // target.
            return errorTableRegistry.TryGetBaseTable(symbol, normalized, out var baseTable)
                && baseTable != null
                && pendingRegistry.HasDmlRef(normalized)
                && !pendingRegistry.HasDmlTarget(normalized);
        }
    }
}
