/*
 * Arranges CREATE INDEX statements as index elements, taking database and schema from the table
 * the index is on and returning the printed statement.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Arrange.Interfaces;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlIndexArranger : TSqlArrangerDelegate<CreateIndexStatement>
    {
        protected override string ObjectType => "index";

        protected override string Arrange(CreateIndexStatement node, out string name, out string schema, out string database, string fileName = null)
        {
          database = node.OnName.GetDatabaseName();
          schema = node.OnName.GetName();
          // The name is built from both the table name and the index name, so same-named indexes
          // on different tables stay distinct.
          name = node.OnName.GetTableScopedIndexName(node.Name);
          return node.Print();
        }
    }
}
