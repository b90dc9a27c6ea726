/*
 * Arranges CREATE TABLE statements as table elements, splitting the table's multi-part name
 * through ArrangeFromSchemaObjectName and returning the text that helper produces.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Arrange.Interfaces;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlTableArranger : TSqlArrangerDelegate<CreateTableStatement>
    {
        protected override string ObjectType => "table";

        protected override string Arrange(CreateTableStatement node, out string name, out string schema, out string database, string fileName = null)
        {
            return ArrangeFromSchemaObjectName(node, node.SchemaObjectName, out name, out schema, out database);
        }
    }
}
