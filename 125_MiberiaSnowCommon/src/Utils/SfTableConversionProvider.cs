/*
 * Picks the table and column type converters for the migration's target table type and packages
 * them, with a pretty printer, into a per-table TableConversionResources. Converters are indexed
 * by their target type at construction, and the lookup reads the target type on each call.
 * TableConversionResources then collects, as upper-cased printed source text, the source types
 * whose converted type the column converter lists as unsupported.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common.Utils
{
    [Export]
    public class SfTableConversionProvider
    {
        private IPrettyPrinterService prettyPrinterService;
        private IMigrationDataService migrationDataService;
        private Dictionary<SfTableType, ISfTableTypeConverter> tableConverters;
        private Dictionary<SfTableType, ISfColumnTypeConverter> columnTypeConverters;

        /// <summary>
        /// Evaluated on each access. GetValueOrDefault yields null when no converter is registered
        /// for the current target type.
        /// </summary>
        private ISfTableTypeConverter TableTypeConverter => tableConverters.GetValueOrDefault(migrationDataService.TargetTableType);
        private ISfColumnTypeConverter ColumnTypeConverter => columnTypeConverters.GetValueOrDefault(migrationDataService.TargetTableType);

        [ImportingConstructor]
        public SfTableConversionProvider
        (
            [ImportMany] IEnumerable<ISfTableTypeConverter> tableConverters,
            [ImportMany] IEnumerable<ISfColumnTypeConverter> columnTypeConverters,
            IMigrationDataService migrationDataService,
            IPrettyPrinterService prettyPrinterService)
        {
            // ToDictionary throws if two imported converters share a target type.
            this.tableConverters = tableConverters.ToDictionary(x => x.TargetType);
            this.columnTypeConverters = columnTypeConverters.ToDictionary(x => x.TargetTableType);
            this.migrationDataService = migrationDataService;
            this.prettyPrinterService = prettyPrinterService;
        }

        public TableConversionResources GetTableConversionResources(SqlCreateTable table, SqlTableAnalyzer tableAnalyzer)
        {
            // A null result means no conversion: either no converter exists for the target type,
            // or it rejects the table (the Iceberg converter rejects temporary tables).
            if (TableTypeConverter is null || !TableTypeConverter.IsApplicable(table, tableAnalyzer))
            {
                return null;
            }
            // The column converter may be null here, in which case RegisterInvalidDataType records
            // nothing.
            return new TableConversionResources(TableTypeConverter, ColumnTypeConverter, prettyPrinterService);
        }
    }

    public class TableConversionResources
    {
        private readonly IPrettyPrinterService prettyPrinterService;

        /// <summary>
        /// Entries are upper-cased before being added, so the same type written in two cases is
        /// listed once.
        /// </summary>
        public HashSet<string> DatatypesInvalidForCurrentTable { get; } = new HashSet<string>();

        public TableConversionResources(
            ISfTableTypeConverter tableTypeConverter,
            ISfColumnTypeConverter columnTypeConverter, 
            IPrettyPrinterService prettyPrinterService)
        {
            TableTypeConverter = tableTypeConverter;
            ColumnTypeConverter = columnTypeConverter;
            this.prettyPrinterService = prettyPrinterService;
        }

        public ISfTableTypeConverter TableTypeConverter { get; }

        public ISfColumnTypeConverter ColumnTypeConverter { get; }

        public void RegisterInvalidDataType(IType originalType, SqlType returnType)
        {
            // Records a type only when there is a column converter, the returned type is in its
            // unsupported set, the source type is an AST node and a printer is available.
            // Otherwise the call does nothing.
            if(ColumnTypeConverter is not null && ColumnTypeConverter.UnsupportedTypes.Contains(returnType) 
                && originalType is Zenletia.Common.AST.ICompound node && prettyPrinterService is not null)
            {
                string prettyPrint = prettyPrinterService.PrettyPrintCode(node).ToUpper();
                DatatypesInvalidForCurrentTable.Add(prettyPrint);
            }
        }
    }

}
