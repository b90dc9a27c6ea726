using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.T12Data.Sql.Ast;

public static class TdPrimaryIndexExtensions
{
    /// <summary>
    /// Returns the table's primary-index columns and whether the index is <c>UNIQUE</c>,
    /// or <c>null</c> when the table has no <c>PRIMARY INDEX</c> clause.
    /// </summary>
    public static (IReadOnlyList<string> Columns, bool Unique)? GetPrimaryIndex(this SqlCreateTable node)
    {
        foreach (ISqlCreateTableOption option in node.CreateTableOptions)
        {
            // The first PRIMARY INDEX option found wins.
            if (option is not TdIndexDefinitionOrPartitionOption tdOption) continue;
            if (tdOption.Value is not TdPrimaryIndex primaryIndex) continue;

            var columns = new List<string>();
            foreach (SqlName name in primaryIndex.IndexColumns.ColumnNames)
            {
                // Column order follows the clause, which matters for the index.
                columns.Add(name.GetName(NameFormat.Fullname));
            }
            // A unique marker being present makes the index unique; its absence means non-unique.
            return (columns, primaryIndex.Unique.HasValue);
        }
        return null;
    }
}
