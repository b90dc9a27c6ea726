/*
 * Arranges CREATE VIEW statements as view elements, splitting the view's multi-part name through
 * ArrangeFromSchemaObjectName and returning the text that helper produces.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Arrange.Interfaces;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlViewArranger : TSqlArrangerDelegate<CreateViewStatement>
    {
        protected override string ObjectType => "view";

        protected override string Arrange(CreateViewStatement node, out string name, out string schema, out string database, string fileName = null)
        {
            return ArrangeFromSchemaObjectName(node, node.SchemaObjectName, out name, out schema, out database);
        }
    }
}
