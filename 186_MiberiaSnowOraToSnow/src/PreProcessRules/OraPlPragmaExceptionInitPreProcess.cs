using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPlPragmaExceptionInitPreProcess : BaseSearchAstDelegate<OraPlPragmaExceptionInit, OraPreprocessContext>
    {
        protected override void Visit(OraPlPragmaExceptionInit node, OraPreprocessContext ctx)
        {
            if (!IsApplicable(ctx))
                return;

            var dictionary = OraDecorations.GetExceptionInitInformation(ctx.CurrentDeclareSection.Peek(), ctx.ItemInstance)
                      ?? new Dictionary<string, int>();

            var exceptionName = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(
                node.ExceptionName.GetName(NameFormat.Upper));

            // The sign operator is prefixed when present; for example, EXCEPTION_INIT(e, -20001)
            // builds "-" + "20001", which parses to -20001.
            var resolvedCode = int.Parse(
                (node.ErrorCode is SqlSignedNumericLiteral { Sign.HasValue: true } signedCode ? signedCode.Sign.Value.Operator.Text : string.Empty) +
                node.ErrorCode.Literal.Text);

            dictionary[exceptionName] = resolvedCode;

            OraDecorations.SetExceptionInitInformation(ctx.CurrentDeclareSection.Peek(), ctx.ItemInstance, dictionary);
            base.Visit(node, ctx);
        }

        private bool IsApplicable(OraPreprocessContext ctx)
        {
            return ctx.ShouldMigrateToSnowScript && ctx.CurrentProceduralSourceBodyNode != null;
        }
    }
}
