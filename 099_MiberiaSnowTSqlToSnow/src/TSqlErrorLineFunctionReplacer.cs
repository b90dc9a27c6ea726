/*
 * Replaces an unqualified, argument-less ERROR_LINE() with a NULL literal carrying a NoEquivalence
 * EWI. Contexts implementing IEmbeddedStatementContext are left alone, and so are calls that are
 * qualified or have arguments.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlErrorLineFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        protected override object SelectionKey => "ERROR_LINE";

        public override PriorityLevel SCPriority => PriorityLevel.ContextRequired;

        /// <summary>
        /// All three conditions must hold; a qualified name or any argument keeps the original
        /// call.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
             context is not IEmbeddedStatementContext && TSqlFunctionIdentity.HasUnqualifiedName(node) && node.ArgumentList.Arguments.Count == 0;

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The NULL literal takes the place of the whole call expression, which is why the
            // result type is SqlExpr rather than SqlFunctionExpr.
            var newNode = Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null));
            EwiProcessor.AddEwiDecoration(newNode, ctx, Issues.IssueName.NoEquivalence);
            return newNode;
        }
    }
}
