/*
 * Replaces a format statement with a Python comment block and emits no code. The block starts with
 * the issue marker for an unimplemented session statement, followed by the original statement
 * pretty-printed.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;

using SnowFlake.Common.Script.Ast;

using T12 = Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdsSetFormatTransformer : TdBaseTransformAstDelegate<T12.TdsFormat, T12ToPythonContext>
    {
        protected override void Transform(T12.TdsFormat node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var ewi = this.EwiProcessor.ProcessEWI(node, ctx, IssueName.NotImplementedSession, false, string.Empty);

            // The newline puts the issue marker and the printed source on separate comment lines.
            var result = Utilities
                .CreateComments($"{ewi}\n{NodePrinter.PrettyPrint(node, null, default)}");

            TargetUtils.Add(target, result);
        }
    }
}
