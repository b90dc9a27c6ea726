/*
 * Comments out ERROROUT commands through the shared comment-out base. It supplies one EWI argument
 * that describes ERROROUT as a BTEQ-only error message stream setting.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSErrorOutTransformer
        : TdBaseCommentOutEwiTransformer<TdsErrorOut>
    {
        protected override string[] EwiArguments => new[] { "ERROROUT IS A BTEQ-ONLY ERROR MESSAGE STREAM SETTING." };
    }
}
