/*
 * Makes CREATE FUNCTION nodes open a symbol scope through the parametrizable-statement base, keyed
 * by the function's schema-qualified routine name, at low priority.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class FunctionBinding : ParametrizableStatement<SqlCreateFunction, PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override ISqlName GetSymbolKey(SqlCreateFunction node)
        {
            return node.SchemaQualifiedRoutineName;
        }
    }
}
