/*
 * Registers preprocessing binding for Oracle cursor FOR loops with low priority, relying entirely
 * on the base embedded-context behaviour.
 */
namespace Miberia.Snow.OraToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.Ora.Sql.Ast;
    using Miberia.Snow.Common;
    using Miberia.Snow.Common.Binding;

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPlCursorForLoopBinding : EmbeddedContext<OraPlCursorForLoop, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;
    }
}
