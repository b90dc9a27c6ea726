using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Records <c>IS NOT NULL</c> filters on resolved columns under their
    /// declaring table and written qualifier (#17364). Plain <c>IS NULL</c>
    /// is not recorded.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedNullFilterCollector : TestbedMiningCollectorBase<SqlNullPredicate>
    {
        [ImportingConstructor]
        public TestbedNullFilterCollector(
            ITestbedMiningStore store,
            Miberia.Snow.Assessment.IMigrationDataService migrationDataService)
            : base(store, migrationDataService)
        {
        }

        protected sealed override void EnterNodeLogic(SqlNullPredicate node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope
                || node.NullPredicateOption is not SqlNullPredicateIsNotNull { Not.HasValue: false }
                || node.RowValuePredicand is not ISqlName columnName)
            {
                return;
            }

            // Resolved columns only - the declaring table keys the record.
            IColumnSymbol? column = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(columnName, false);
            // Columns that do not resolve, and ones with no declaring table, are skipped, since
            // the table keys the record.
            string? declaringTable = column == null ? null : MiningResolution.GetDeclaringTableName(column);
            if (!string.IsNullOrEmpty(declaringTable))
            {
                // The written qualifier is kept so uses of one table under different aliases stay
                // apart.
                GetObjectRecord(ctx).NullFilters.Add(new TableRef(declaringTable, ExtractAlias(columnName)));
            }
        }

        // The qualifier written before the column's terminal name, or null
        // when the name is unqualified.
        private static string? ExtractAlias(ISqlName name)
        {
            string text = name.GetName(NameFormat.SimpleQualified);
            string terminal = name.GetName(NameFormat.Simple);
            // Unqualified names, where the full text equals the terminal name, have no alias.
            if (string.IsNullOrEmpty(text)
                || string.IsNullOrEmpty(terminal)
                || string.Equals(text, terminal, System.StringComparison.Ordinal))
            {
                return null;
            }
            string qualifier = "." + terminal;
            // For "t.col" with terminal "col" this gives "t"; text that does not end in
            // ".terminal" gives null.
            return text.EndsWith(qualifier, System.StringComparison.Ordinal)
                ? text[..^qualifier.Length]
                : null;
        }
    }
}
