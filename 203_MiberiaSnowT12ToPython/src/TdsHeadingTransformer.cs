/*
 * Writes a heading node to the output as a Python comment block, not as code. The block holds the
 * issue marker from EwiProcessor, then the node's original text as printed by NodePrinter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Security.Cryptography;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsHeadingTransformer : TdBaseTransformAstDelegate<TdsHeading, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override void Transform(TdsHeading node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // The "\n" keeps the issue marker and the printed source on separate comment lines.
            PyStat pyComments = Utilities.CreateComments(EwiProcessor.ProcessEWI(node, ctx, IssueName.ParsingError, false, string.Empty) + "\n"
                + NodePrinter.PrettyPrint(node));
            // TargetUtils.Add places the comment into whatever kind of slot target is.
            TargetUtils.Add(target, pyComments);
        }
    }
}
