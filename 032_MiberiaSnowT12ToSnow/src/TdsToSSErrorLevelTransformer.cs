/*
 * Comments out ERROR LEVEL commands through the shared comment-out base. It passes one EWI
 * argument stating that error levels are already handled by exception blocks.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSErrorLevelTransformer
        : TdBaseCommentOutEwiTransformer<TdsErrorLevel>
    {
        protected override string[] EwiArguments => new[] { "ERROR LEVEL IS ALREADY HANDLED USING EXCEPTION BLOCKS" };
    }
}
