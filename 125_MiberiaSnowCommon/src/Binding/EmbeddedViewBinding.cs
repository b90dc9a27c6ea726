/*
 * Applies the embedded-context base's scope opening and closing to CREATE VIEW nodes during
 * preprocessing, registered with low priority.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Binding;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class EmbeddedViewBinding : EmbeddedContext<SqlCreateView, PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;
    }
}
