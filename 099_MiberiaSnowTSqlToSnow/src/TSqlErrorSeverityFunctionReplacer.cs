/*
 * Replaces a bare ERROR_SEVERITY() call with a NULL decimal literal and attaches a warning that
 * the function has no equivalent on the target. The two derived replacers reuse this applicability
 * test and add a check on the error scope recorded for the call.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Functions;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replace ERROR_SEVERITY Function
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlErrorSeverityFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        protected override object SelectionKey => TSqlFunctionNames.ErrorSeverity;
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Only an unqualified call with no arguments, outside an embedded-statement context,
            // matches. A call with arguments or a qualified name is left untouched by this class
            // and by its subclasses.
            return context is not IEmbeddedStatementContext
                && node.ArgumentList.Arguments.Count is 0
                && TSqlFunctionIdentity.HasUnqualifiedName(node);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var result = Sql.LiteralExpr(Sql.Literal(@"NULL", LiteralKind.Decimal));

            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ErrorSeverityHasNoSnowflakeEquivalent);

            return result;
        }
    }
}
