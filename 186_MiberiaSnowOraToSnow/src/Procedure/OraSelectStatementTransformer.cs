/*
 * Translates a query used as a statement into JavaScript by passing the whole query node to
 * TransformNodeToSnowAndAddJSStat. Its children are skipped because postfixResult is never read.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraSelectStatementTransformer : OraBaseTransformAstDelegate<SqlSetQuery, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;
        protected override bool IsApplicable(SqlSetQuery delegator, OraToJsContext context)
        {
            // Accepts any query that is not a SqlSelect, any SqlSelect without an INTO clause, and
            // any set operation. For example, SELECT a FROM t applies, while SELECT a INTO v FROM
            // t does not.
            return delegator is not SqlSelect select || select.SelectBody.IntoClause is null || delegator is SqlSetOperation;
        }
        protected override void BeforeChildren(SqlSetQuery node, OraToJsContext ctx)
        {
            ctx.Visitor.SkipChildren();
        }
        protected override bool Transform(SqlSetQuery node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            result = OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat(node, context);
            return true;
        }
    }
}
