/*
 * Applies the embedded-context base's scope opening and closing to DELETE statement nodes during
 * preprocessing, registered with low priority.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Binding;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class EmbeddedDeleteBinding : EmbeddedContext<SqlDelete, PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;
    }
}
