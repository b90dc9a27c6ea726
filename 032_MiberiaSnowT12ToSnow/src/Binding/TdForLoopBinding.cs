/*
 * Registers a very-low-priority embedded-context binding for FOR statements that keeps all of the
 * base behaviour unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Binding;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdForLoopBinding : EmbeddedContext<SqlForStatement, PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Verylow;
    }
}
