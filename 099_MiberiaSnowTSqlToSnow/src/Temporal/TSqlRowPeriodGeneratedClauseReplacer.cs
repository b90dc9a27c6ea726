using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Temporal;

/// <summary>
/// Replaces an inline GENERATED ALWAYS AS ROW START / END on a column with a DEFAULT
/// that fills the column: SYSDATE() for ROW START, and the end of time for ROW END,
/// cast to a timestamp of the column's precision. The column is marked with the
/// system-versioning EWI.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlRowPeriodGeneratedClauseReplacer
    : TSqlSingleReplaceAstDelegate<SqlGeneratedClause, ISqlColumnDefinitionOption, TSqlToSnowContext>
{
    /// <summary>
    /// The parent check is needed because the parent is cast to a column definition inside NewNode.
    /// </summary>
    protected override bool IsApplicable(SqlGeneratedClause node, TSqlToSnowContext context)
        => node.Value is SqlGeneratedAsRow && context.Parent is SqlColumnDefinition;

    protected override ISqlColumnDefinitionOption NewNode(SqlGeneratedClause node, TSqlToSnowContext ctx)
    {
        var column = (SqlColumnDefinition)ctx.Parent!;
        SqlDataType? columnType = null;
        // A column without a declared type leaves columnType null, which falls back to the default
        // precision of 7.
        if (column.ColumnType is { HasValue: true } opt)
            columnType = opt.Value;

        int precision = TSqlSystemVersioningUtils.ResolvePeriodPrecision(columnType);

        // Any keyword other than ROW_START, including ROW END, gets the end-of-time default.
        var defaultExpr = ((SqlGeneratedAsRow)node.Value).Keyword.Kind == (Miberia.AnsiSql.AST.Keyword)StartEndKeyword.Startt
            ? TSqlSystemVersioningUtils.BuildRowStartDefault(precision)
            : TSqlSystemVersioningUtils.BuildRowEndDefault(precision);

        // The EWI goes on the enclosing column, not on the returned constraint, so the warning
        // shows beside the column.
        EwiProcessor.AddEwiDecoration(column, ctx,
            IssueName.SystemVersioningNotSupported, CommentPos.Undefined);
        // The constraint is unnamed; the generated clause is replaced in place by this DEFAULT
        // option.
        return Sql.DefaultColumnConstraint(null,  Sql.DefaultClause(Sql.DefaultOptionExpression(defaultExpr)));
    }
}
