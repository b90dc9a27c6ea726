/*
 * Arranges CREATE COLUMNSTORE INDEX statements as index elements, taking database and schema from
 * the table the index is on and returning the printed statement.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Arrange.Interfaces;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlColumnStoreIndexArranger : TSqlArrangerDelegate<CreateColumnStoreIndexStatement>
    {
        protected override string ObjectType => ArrangeObjectTypes.Index;

        protected override string Arrange(CreateColumnStoreIndexStatement node, out string name, out string schema, out string database, string fileName = null)
        {
            database = node.OnName.GetDatabaseName();
            schema = node.OnName.GetName();
            // The name is built from both the table name and the index name, so indexes with the
            // same name on different tables are named apart.
            name = node.OnName.GetTableScopedIndexName(node.Name);
            return node.Print();
        }
    }
}
