/*
 * Comments out BTEQ ECHOREQ commands through the shared comment-out base. It supplies a single EWI
 * argument that describes ECHOREQ as a BTEQ-only display setting.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSEchoreqTransformer
        : TdBaseCommentOutEwiTransformer<TdsEchoreq>
    {
        protected override string[] EwiArguments => new[] { "ECHOREQ IS A BTEQ-ONLY DISPLAY SETTING." };
    }
}
