using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{

    /// <summary>
    /// Removes all table exclusion constraints from nodes as they are unsupported in Snowflake.
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgExcludeConstraintDefinitionReplacer : BaseCommentOutEwiReplacer<SqlTableConstraintDefinition, PgToSnowContext>
    {
        /// <summary>
        /// Constraints other than EXCLUDE are left for other rules; only the constraint type is
        /// checked, with no context.
        /// </summary>
        protected override bool IsApplicable(SqlTableConstraintDefinition node, PgToSnowContext context)
            // consider that only inside CREATE TABLE the SqlTableConstraintDefinition node will be found, that's why there's no context for this AST node
            // if this behavior is modified, a context should be checked here before executing NewNode
            => node.TableConstraint is PgExcludeConstraintDefinition;

        protected override IssueName IssueToApply(SqlTableConstraintDefinition node, PgToSnowContext ctx)
        {
            // The constraint is commented out with this issue rather than deleted, so the output
            // still shows it.
            return IssueName.ConstraintExclusionRemoved;
        }
    }
}
