/*
 * Turns a MultiLoad logoff into Python that closes the connection variable con when it is set and
 * then resets it to None.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Security.Cryptography;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsMLLogOffTransformer : TdBaseTransformAstDelegate<TdsMLLogOff, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override void Transform(TdsMLLogOff node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var emit = PyEmit.Instance;

            var closeConn = Utilities.CreateFunctionCall("con", "close");
            var reInitializeConn = emit.Assignment2(emit.SingleAccess("con"), emit.SingleAccess("None"));

            // The condition reads as con is not None. It is built from Is and Not around the name
            // None.
            var condition = emit.Is(emit.SingleAccess("con"), emit.Not(emit.SingleAccess("None")));
            // Setting con to None after close means a later logoff finds no connection and skips
            // the close.
            var ifStatement = emit.If2(condition, emit.Block(closeConn, reInitializeConn));

            target.Add(ifStatement);


        }

    }
}
