/*
 * Arranges CREATE TRIGGER statements as trigger elements, splitting the trigger's multi-part name
 * through ArrangeFromSchemaObjectName and returning the text that helper produces.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Arrange.Interfaces;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlTriggerArranger : TSqlArrangerDelegate<CreateTriggerStatement>
    {
        protected override string ObjectType => "trigger";

        protected override string Arrange(CreateTriggerStatement node, out string name, out string schema, out string database, string fileName = null)
        {
            return ArrangeFromSchemaObjectName(node, node.Name, out name, out schema, out database);
        }
    }
}
