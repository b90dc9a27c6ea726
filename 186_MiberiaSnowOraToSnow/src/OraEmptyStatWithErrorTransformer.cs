/*
 * Turns an Oracle statement that failed to parse into an empty JavaScript statement that carries a
 * parsing-error EWI during the Ora->Js transformation. It applies only to terminated statements
 * flagged as errors, and its very low priority places it behind other transformers. The node's
 * children are never visited. Transform builds the output from the node and the context alone.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.OraToSnow
{
    [System.ComponentModel.Composition.Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraEmptyStatWithErrorTransformer : OraBaseTransformAstDelegate<SqlStatementWithTermination, OraToJsContext>
    {
        public override PriorityLevel SCPriority =>
            PriorityLevel.VeryLow;

        protected override ICompound DefaultValue =>
            JSDefaults.DefaultStatement;

        protected override bool IsApplicable(SqlStatementWithTermination delegator, OraToJsContext context) =>
            delegator.IsError;

        protected override void BeforeChildren(SqlStatementWithTermination node, OraToJsContext ctx)
        {
            // The broken subtree is not walked, so nothing inside it gets transformed or adds
            // postfix results.
            ctx.Visitor.SkipChildren();
        }

        protected override bool Transform(SqlStatementWithTermination node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // The error arguments come from the node and context and fill the ParsingError issue's
            // message on the empty statement.
            var errorArguments = ParsingErrorInformationHelper.GetArgumentsForParsingError(node, context);
            result = ToJsCommentUtils.GenerateEmptyStatWithEwi(node, IssueName.ParsingError, context, errorArguments);
            AssessmentDecorations.GetDecorationEwis(result, context.ItemInstance);

            return true;
        }
    }
}
