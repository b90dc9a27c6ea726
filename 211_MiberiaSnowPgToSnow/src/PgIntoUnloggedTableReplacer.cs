/*
 * Comments out a SELECT ... INTO UNLOGGED clause and flags it with an issue marker, because an
 * unlogged target has no equivalent here. Other INTO clauses are left to other replacers.
 */
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgIntoUnloggedTableReplacer : BaseCommentOutEwiReplacer<PgIntoClause, PgToSnowContext>
    {
        /// <summary>
        /// Sets this replacer's priority to Medium.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(PgIntoClause node, PgToSnowContext context)
        {
            // The clause must sit directly under a select body and carry the UNLOGGED option.
            return context.Parent is SqlSelectBody && IsUnloggedTable(node);
        }

        protected override IssueName IssueToApply(PgIntoClause node, PgToSnowContext ctx)
        {
            return IssueName.UnloggedTableNotSupported;
        }

        private static bool IsUnloggedTable(PgIntoClause node)
        {
            // When no table option is present, this returns false. The option text is compared
            // without regard to case, so unlogged matches as well as UNLOGGED.
            return node.TableOptions.HasValue && node.TableOptions.Value.Text.Equals("UNLOGGED", System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
