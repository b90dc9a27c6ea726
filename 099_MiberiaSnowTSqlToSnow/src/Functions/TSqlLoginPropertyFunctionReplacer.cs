/*
 * Keeps LOGINPROPERTY calls unchanged but flags them: the original node's migration status becomes
 * Pending and a LoginPropertyNotSupported issue is added in the header. No translation is
 * produced, so the returned node is the one received.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlLoginPropertyFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        protected override object SelectionKey => "LOGINPROPERTY";

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Only unqualified single-name calls match, compared case-insensitively; a name that
            // is not an ISqlSingleNameExpr is skipped.
            return node.Name is ISqlSingleNameExpr name &&
                   name.GetName(NameFormat.Default).Equals("LOGINPROPERTY", StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The status is recorded only when the context's original node is itself a function
            // expression.
            if (ctx.OriginalNode is SqlFunctionExpr original)
            {
                original.SetMigrationStatus(
                    ctx.ItemInstance,
                    FunctionMigrationStatus.Pending);
            }

            EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                IssueName.LoginPropertyNotSupported,
                CommentPos.Header);

            // Returning the input node means the call text stays as written, now carrying the
            // issue decoration.
            return node;
        }
    }
}
