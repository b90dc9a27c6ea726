using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

/// <summary>
/// Helper that replaces literal DEFAULT constraints on BIT columns with
/// boolean literals.
/// </summary>
/// <remarks>
/// BIT columns are converted to Snowflake's booleans.
/// Attempting to set a boolean value to a number results in a compiler error.
/// For that reason, a default value equal to 1 becomes TRUE and any other
/// literal becomes FALSE.
/// </remarks>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlBitDefaultClauseReplacer : TSqlSingleReplaceAstDelegate<SqlDefaultColumnConstraint, SqlDefaultColumnConstraint, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override bool IsApplicable(SqlDefaultColumnConstraint node, TSqlToSnowContext context)
    {
        // Applies to any literal default on a BIT column, not only to 1; the variable name
        // reflects only half of the cases.
        bool isBitDefaultValueOne = (context.Parent as SqlColumnDefinition)?.ColumnType.Value is SqlSimpleDataType { TypeAlias.Kind: Keyword.Bit } &&
                                         node.DefaultClause.DefaultOption.Value is SqlDefaultOptionExpression valueExpression &&
                                         valueExpression.ValueExpression.GetSingleInnerExpr() is SqlLiteralExpr;
        return isBitDefaultValueOne;
    }

    protected override SqlDefaultColumnConstraint NewNode(SqlDefaultColumnConstraint node, TSqlToSnowContext ctx)
    {
        // Only text that parses as an integer equal to 1 becomes TRUE, so '1.0', 'true' or 2 all
        // become FALSE.
        var isLiteralOneValue = int.TryParse(((SqlLiteralExpr)((SqlDefaultOptionExpression)node.DefaultClause.DefaultOption.Value).ValueExpression.GetSingleInnerExpr()).Literal.Text, out var intValue) && intValue == 1;
        // The constraint name is not carried over; the new constraint is built with a null name.
        return Sql.DefaultColumnConstraint(null,
                  Sql.DefaultClause(
                      Sql.DefaultOptionExpression(
                          Sql.LiteralExpr(isLiteralOneValue))));
    }
}
