/*
 * Arranges CREATE SEQUENCE statements as sequence elements, splitting the sequence's multi-part
 * name through ArrangeFromSchemaObjectName and returning the text that helper produces.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Miberia.Snow.Arrange.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlSequenceArranger : TSqlArrangerDelegate<CreateSequenceStatement>
    {
        protected override string ObjectType => "sequence";

        protected override string Arrange(CreateSequenceStatement node, out string name, out string schema, out string database, string fileName = null) =>
            ArrangeFromSchemaObjectName(node, node.Name, out name, out schema, out database);
    }
}
