/*
 * Comments out foreign-key constraints in table definitions and attaches a ForeignKeyNotSupported
 * issue. It runs at the lowest priority.
 */
namespace Miberia.Snow.RSToSnow
{
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using System.ComponentModel.Composition;

    /// <summary>
    /// This transformation comments out Referential Constraint/Foreign Keys   
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSForeignKeyReplacer : BaseCommentOutEwiReplacer<SqlTableConstraintDefinition, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lowest; //We want to run this one as last as possible.

        protected override bool IsApplicable(SqlTableConstraintDefinition node, ToSnowContext ctx)
        {
            // The constraint is kept only when the context is an RSToSnowContext with
            // KeepCreateTableForeignKeys set. Any other ToSnowContext always has referential
            // constraints commented out.
            if (node.TableConstraint is SqlReferentialConstraintDefinition
                && ctx is not RSToSnowContext { KeepCreateTableForeignKeys: true })
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override IssueName IssueToApply(SqlTableConstraintDefinition node, ToSnowContext ctx)
            => IssueName.ForeignKeyNotSupported;
    }
}
