/*
 * Emits a LOGON statement only as commented-out code under a LOGON_STATEMENT EWI, via the shared
 * utility helper, producing no executable Python for it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export(ExtensionName.ScriptToPython, typeof(IExtensibleAstDelegate))]
    public class TdsBTLogOnTransformer : TdBaseTransformAstDelegate<TdsBTLogOn, T12ToPythonContext>
    {
        /// <summary>
        /// The "LOGON" text is passed along with the issue to that helper.
        /// </summary>
        protected override void Transform(TdsBTLogOn node, IBuilderSlot target, T12ToPythonContext ctx) 
            => Utilities.CommentOutWithEWI(node, target, ctx, Issues.IssueName.LOGON_STATEMENT, "LOGON");
    }
}
