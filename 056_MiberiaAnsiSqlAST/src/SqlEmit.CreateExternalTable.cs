/*
 * Builds a SqlCreateExternalTable node from a table start, a table name, property options, an
 * optional contents source and create-table options. The public method normalizes the optional
 * arguments, and the internal creator calls the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        /// <summary>
        /// Null property and option lists are replaced with their Sequence Empty values, so this
        /// path hands the constructor empty sequences rather than null. A null contents source is
        /// wrapped by Option.New, and tableStart and tableName pass through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateExternalTable CreateExternalTable(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions = null, ISqlTableContentsSource tableContentsSource = null, Sequence<ISqlCreateTableOption> createTableOptions = null) => CreateCreateExternalTable(tableStart, tableName, propertiesOptions ?? Sequence<ISqlCreateTableProperty>.Empty, Option.New<ISqlTableContentsSource>(tableContentsSource), createTableOptions ?? Sequence<ISqlCreateTableOption>.Empty);

        [ExcludeFromCodeCoverage]
        internal SqlCreateExternalTable CreateCreateExternalTable(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource> tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions)
            => new SqlCreateExternalTable(tableStart, tableName, propertiesOptions, tableContentsSource, createTableOptions);
    }
}
