/*
 * Arranges statements deriving from FunctionStatementBody as function elements, splitting the
 * function's multi-part name through ArrangeFromSchemaObjectName and returning the text that
 * helper produces.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Miberia.Snow.Arrange.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlFunctionArranger : TSqlArrangerDelegate<FunctionStatementBody>
    {
        protected override string ObjectType => "function";

        protected override string Arrange(FunctionStatementBody node, out string name, out string schema, out string database, string fileName = null)
        {
            return ArrangeFromSchemaObjectName(node, node.Name, out name, out schema, out database);
        }
    }
}
