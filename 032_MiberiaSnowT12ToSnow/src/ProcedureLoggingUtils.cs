/*
 * Turns a procedure statement that could not be converted into an EWI comment statement, appends
 * it to the target builder, and stops the visitor from descending into the statement's children.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow
{
    [Export]
    public class ProcedureLoggingUtils
    {
        private readonly IEwiProcessor ewiProcessor;

        [ImportingConstructor]
        public ProcedureLoggingUtils(IEwiProcessor ewiProcessor)
        {
            this.ewiProcessor = ewiProcessor;
        }

        public void LogNotConvertedProcedureStatement(
            SqlCompound node,
            IBuilderSlot target,
            T12ToJsTransformerContext ctx,
            IssueName issueName,
            params object[] args)
        {
            // ProcessEWI supplies the issue text from issueName and args; the emitter places it
            // with the node and the current file locator.
            JSStat errorStat = CommentEmitter.EmitProcedureEWI(
                node,
                ctx.CurrentFileLocator,
                ewiProcessor.ProcessEWI(node, ctx, issueName, args));

            // A target that is neither builder kind gets no statement, though the children are
            // still skipped.
            if (target is ISequenceBuilder<IJSProgramElement> ISequenceBuilderIjsProgramElement)
            {
                ISequenceBuilderIjsProgramElement.Add(errorStat);
            }
            else if (target is ISequenceBuilder<JSStat>)
            {
                target.Add(errorStat);
            }
            ctx.Visitor.SkipChildren();
        }
    }
}
