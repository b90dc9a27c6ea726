/*
 * Arranges CREATE TYPE statements as type elements, splitting the type's multi-part name into
 * name, schema and database through ArrangeFromSchemaObjectName and returning the text it
 * produces.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Miberia.Snow.Arrange.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlCreateTypeArranger : TSqlArrangerDelegate<CreateTypeStatement>
    {
        protected override string ObjectType => "type";

        protected override string Arrange(CreateTypeStatement node, out string name, out string schema, out string database, string fileName = null)
        {
            return ArrangeFromSchemaObjectName(node, node.Name, out name, out schema, out database);
        }
    }
}
