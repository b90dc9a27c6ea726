/*
 * Arranges CREATE SCHEMA statements as schema elements and returns the printed statement.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Arrange.Interfaces;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlCreateSchemaArranger : TSqlArrangerDelegate<CreateSchemaStatement>
    {
        protected override string ObjectType => ArrangeObjectTypes.Schema;

        protected override string Arrange(CreateSchemaStatement node, out string name, out string schema, out string database, string fileName = null)
        {
            // CREATE SCHEMA names no database, so the placeholder database_unspecified is used.
            database = "database_unspecified";
            schema = node.Name.Value;
            // A schema is its own schema and its own name, so both fields get the same value.
            name = node.Name.Value;
            return node.Print();
        }
    }
}
