/*
 * Makes CREATE PROCEDURE nodes open a symbol scope through the parametrizable-statement base,
 * keyed by the procedure's schema-qualified routine name, at low priority.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Binding;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class ProcedureBinding : ParametrizableStatement<SqlCreateProcedure, PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override ISqlName GetSymbolKey(SqlCreateProcedure node)
        {
            return node.SchemaQualifiedRoutineName;
        }
    }
}
