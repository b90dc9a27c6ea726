/*
 * Turns a SELECT that reads only the SID column of V$MYSTAT into SELECT CURRENT_SESSION(), keeping
 * any INTO target and dropping the FROM clause. IsApplicable checks the node's shape first and
 * only then the decoration that names the built-in view it uses; ReplaceNode relies on both checks
 * having passed. Like the error table replacer, it pushes the current select and a false NLSSORT
 * flag around child traversal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites <c>SELECT sid FROM v$mystat</c> into a Snowflake
    /// <c>CURRENT_SESSION()</c> function call.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSelectFromMyStatReplacer : OraSingleReplaceAstDelegate<OraSelectBody, SqlSelectBody, OraToSnowContext>
    {
        /// <summary>
        /// Compared ignoring case with the decoration's view name, so v$mystat matches as well.
        /// </summary>
        private const string MyStatViewName = "V$MYSTAT";
        private const string SidColumnName = "SID";

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override void BeforeChildren(OraSelectBody node, OraToSnowContext ctx)
        {
            ctx.CurrentSelect?.Push(node);
            ctx.ShouldNlssortBeConverted?.Push(false);
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(OraSelectBody node, OraToSnowContext ctx)
        {
            ctx.CurrentSelect?.Pop();
            ctx.ShouldNlssortBeConvertedPop();
        }

        protected override bool IsApplicable(OraSelectBody node, OraToSnowContext ctx)
        {
            var fromTables = node.FromClause?.Tables;
            // Requires exactly one FROM element, exactly one column that is the bare SID name, and
            // no clause besides FROM and INTO; a WHERE clause, for example, rules the rewrite out.
            if (fromTables is null || fromTables.Count != 1 || node.Columns.Count != 1 ||
                !IsSidColumn(node.Columns[0]) || !CarriesOnlyFromAndOptionalInto(node))
            {
                return false;
            }

            var usedName = OraDecorations.GetDecorationUsedBuiltInViewOrTable(node, ctx.ItemInstance);
            return MyStatViewName.Equals(usedName, StringComparison.OrdinalIgnoreCase);
        }

        protected override bool ReplaceNode(OraSelectBody node, OraToSnowContext ctx, out SqlSelectBody result)
        {
            var currentSession = Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_SESSION"));
            var columns = Sequence.Create<SqlExpr, SqlComma>(new List<SqlExpr> { currentSession });

            // Drop any set quantifier; keep the rest of the start-options.
            var startOptions = node.StartOptions
                .Where(option => option is not SqlSetQuantifier)
                .ToList();

            // Only the INTO clause goes into the new body, which is what removes FROM v$mystat;
            // the new start options drop any set quantifier.
            result = node.Copy(startOptions, columns, Sql.SelectBodySequence(node.IntoClause), ctx);
            return true;
        }

        private static bool IsSidColumn(SqlExpr column)
            => column is SqlExprName sqlName
               && SidColumnName.Equals(sqlName.GetName(NameFormat.Normal), StringComparison.OrdinalIgnoreCase);

        private static bool CarriesOnlyFromAndOptionalInto(OraSelectBody node)
        {
            // All is true for an empty clause list, so this test alone does not require a FROM
            // clause; the FROM count check above does that.
            return node.SelectBodyClauses.All(clause => clause is SqlFromClause || clause is SqlInto);
        }
    }
}
