/*
 * Adds the column of an enabled CHECK constraint definition of the form col IS NOT NULL to
 * ctx.CheckConstraintColumnNames, the list that the column-level rule also fills.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Records the columns checked by enabled IS NOT NULL check constraint definitions.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraCheckConstraintDefinitionPreProcess :
    BaseSearchAstDelegate<SqlCheckConstraintDefinition, OraPreprocessContext>
{
    protected override void Visit(SqlCheckConstraintDefinition node, OraPreprocessContext ctx)
    {
        // Unlike the column-level rule, the disabled flag is read from this node itself.
        if (OraDecorations.GetIsConstraintDisabled(node, ctx.ItemInstance))
        {
            return;
        }

        // For example, CHECK (qty IS NOT NULL) adds qty, while CHECK (qty IS NULL) or CHECK (qty >
        // 0) adds nothing.
        if (node.SearchCondition is { Value.BooleanValueExpression: SqlNullPredicate nullPredicate} &&
            nullPredicate.NullPredicateOption is SqlNullPredicateIsNotNull { Not.HasValue: true } &&
            nullPredicate.RowValuePredicand is SqlSingleNameExpr columnNameExpr)
        {
            ctx.CheckConstraintColumnNames.Add(columnNameExpr.Name.Text);
        }

        // Children are visited whether or not a column was added.
        base.Visit(node, ctx);
    }
}
