/*
 * Adds the column of an enabled column-level CHECK (col IS NOT NULL) to
 * ctx.CheckConstraintColumnNames, the list that the table-level definition rule also fills.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Records the columns checked by enabled column-level IS NOT NULL check constraints.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraCheckColumnConstraintPreProcess:
    BaseSearchAstDelegate<SqlCheckColumnConstraint, OraPreprocessContext>
{
    protected override void Visit(SqlCheckColumnConstraint node, OraPreprocessContext ctx)
    {
        // The disabled flag is read from the parent node, not from this constraint.
        if (OraDecorations.GetIsConstraintDisabled(ctx.Parent, ctx.ItemInstance))
        {
            return;
        }

        // This matches only when the body is present, the IS NULL predicate carries NOT, and the
        // operand is a single bare name; IS NULL or expression operands add nothing.
        if (node.Body is { HasValue: true, Value.SeachCondition: SqlNullPredicate nullPredicate} &&
            nullPredicate.NullPredicateOption is SqlNullPredicateIsNotNull { Not.HasValue: true } &&
            nullPredicate.RowValuePredicand is SqlSingleNameExpr columnNameExpr)
        {
            // The name token's text is stored as written, and repeats are not filtered here.
            ctx.CheckConstraintColumnNames.Add(columnNameExpr.Name.Text);
        }

        base.Visit(node, ctx);
    }
}
