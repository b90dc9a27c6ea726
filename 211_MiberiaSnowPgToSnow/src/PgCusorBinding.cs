/*
 * Registers cursor declarations as parametrizable statements at medium priority, using each
 * declaration's cursor name as its symbol key.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Binding;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgCusorBinding : ParametrizableStatement<SqlCursorDeclare, PgToSnowPreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override ISqlName GetSymbolKey(SqlCursorDeclare node)
        {
            return node.CursorName;
        }
    }
}
