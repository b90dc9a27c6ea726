/*
 * Comments out table-level CHECK constraints, in both the DB2 and the ANSI form, with a
 * Db2WarningTableLevelCheckConstraint issue.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2TableCheckConstraintReplacer : BaseCommentOutEwiReplacer<SqlTableConstraintDefinition, Db2ToSnowContext>
{
    protected override bool IsApplicable(SqlTableConstraintDefinition node, Db2ToSnowContext context)
    {
        // Other constraint kinds, such as the foreign keys handled by
        // Db2ForeignKeyConstraintReplacer, are not matched here.
        return node.TableConstraint is Db2CheckConstraintDefinition || node.TableConstraint is SqlCheckConstraintDefinition;
    }

    protected override IssueName IssueToApply(SqlTableConstraintDefinition node, Db2ToSnowContext ctx)
    {
        return IssueName.Db2WarningTableLevelCheckConstraint;
    }
}
