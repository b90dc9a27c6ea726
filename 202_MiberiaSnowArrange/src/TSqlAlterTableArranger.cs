/*
 * Arranges ALTER TABLE statements under the "alter" type and the "table" folder, taking the name,
 * schema and database from the table's qualified name; the base class handles the database binding
 * and builds the arranged element.
 */
using System.ComponentModel.Composition;

using Miberia.Snow.Arrange.Interfaces;

using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlAlterTableArranger : TSqlArrangerDelegate<AlterTableStatement>
    {
        protected override string ObjectType => "alter";
        protected override string ObjectFolder => "table";
        /// <summary>
        /// Overrides the base class's default precedence of First.
        /// </summary>
        protected override PrintPrecedence PrintPrecedence => PrintPrecedence.Last;

        protected override string Arrange(AlterTableStatement node, out string name, out string schema, out string database, string fileName = null)
        {
            return ArrangeFromSchemaObjectName(node, node.SchemaObjectName, out name, out schema, out database);
        }
    }
}
