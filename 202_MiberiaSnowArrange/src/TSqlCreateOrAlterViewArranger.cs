/*
 * Arranges CREATE OR ALTER VIEW statements, taking name, schema and database from the view's
 * multi-part name through the shared ArrangeFromSchemaObjectName helper.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Miberia.Snow.Arrange.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlCreateOrAlterViewArranger : TSqlArrangerDelegate<CreateOrAlterViewStatement>
    {
        /// <summary>
        /// Same type string as plain CREATE VIEW, so both forms are arranged as views.
        /// </summary>
        protected override string ObjectType => "view";

        protected override string Arrange(CreateOrAlterViewStatement node, out string name, out string schema, out string database, string fileName = null)
        {
            return ArrangeFromSchemaObjectName(node, node.SchemaObjectName, out name, out schema, out database);
        }
    }
}
