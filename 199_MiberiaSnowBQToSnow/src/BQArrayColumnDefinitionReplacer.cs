/*
 * Gives every array-typed column definition that has no DEFAULT constraint a DEFAULT clause
 * holding the array literal built by BQEmit.ArrayLiteralExpr(), appended after the column's
 * existing options.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// The MEF export under the BQ-&gt;Snow contract lets composition discover this class as an
/// IExtensibleAstDelegate.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQArrayColumnDefinitionReplacer : SingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, BQToSnowContext>
{
    private static readonly BQEmit BQ = BQEmit.Instance;

    protected override bool IsApplicable(SqlColumnDefinition node, BQToSnowContext context)
    {
        // Columns that already carry a DEFAULT are skipped, so a second default constraint is
        // never added.
        return node.ColumnType.Value is SqlArrayType && !node.ColumnOptions.Any(x => x is SqlDefaultColumnConstraint);
    }

    protected override SqlColumnDefinition NewNode(SqlColumnDefinition node, BQToSnowContext ctx)
    {
        var defaultOption = Sql.DefaultColumnConstraint(defaultClause: Sql.DefaultClause(
            defaultOption: Sql.DefaultOptionExpression(BQ.ArrayLiteralExpr()))
        );

        // The options are copied into a new list so the new constraint can be appended last.
        var newConstraints = node.ColumnOptions.ToList();
        newConstraints.Add(defaultOption);

        return node.Copy(columnOptions: newConstraints);
    }
}
