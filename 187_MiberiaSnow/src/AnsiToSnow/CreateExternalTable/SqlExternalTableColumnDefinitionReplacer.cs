/*
 * Rewrites each external table column definition, when the context flag asks for it, so that its
 * first column option is an AS expression. The expression reads the value from the staged row with
 * GET_IGNORE_CASE on $1 and casts it to the column's declared type. For CSV files the lookup key
 * is "c" followed by a counter kept in the context, which advances once per column. For any other
 * file type the key is the column's own simple name.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow.CreateExternalTable;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class SqlExternalTableColumnDefinitionReplacer : SingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, ToSnowContext>
{
    private const string DollarOne = "$1";
    protected override bool IsApplicable(SqlColumnDefinition node, ToSnowContext context)
    {
        // The decision rests only on the context flag, so either every column definition visited
        // is rewritten or none is.
        return context.TransformExternalTableColumns;
    }

    protected override SqlColumnDefinition NewNode(SqlColumnDefinition node, ToSnowContext ctx)
    {
        var columnName = node.ColumnName.GetName(NameFormat.Simple);
        var columnType = node.ColumnType.Value;

        var columnOption = CreateAsExpressionColumnOption(columnName, columnType, ctx);
        var columnOptions = node.ColumnOptions.ToList();
        // Inserting at index 0 puts the AS expression before any options the column already had.
        columnOptions.Insert(0, columnOption);

        return node.Copy(columnOptions: columnOptions, trackerTokenSource: ctx);
    }

    private SqlAsExpressionColumnOption CreateAsExpressionColumnOption(string columnName, SqlDataType columnType, ToSnowContext context)
    {
        // The counter is post-incremented, so a counter of 3 yields "c3" and leaves 4; the order
        // in which columns are visited therefore fixes their keys.
        var identifier = (context.ExternalTableFileType == (int)FileType.Csv)
            ? $"c{context.ExternalTableColumnsCounter++}"
            : columnName;

        var getIgnoreCaseFunction = Sql.FunctionExpr(Sql.SingleNameExpr("GET_IGNORE_CASE"),
            Sql.ArgumentList(
                new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.SingleNameExpr(DollarOne)),
                    Sql.Argument(Sql.LiteralExpr(identifier))
                }
            )
        );

        var castExpression = Sql.CastSpecification(Sql.CastOperand(getIgnoreCaseFunction), Sql.CastTargetType(columnType));
        var columnOption = Sql.AsExpressionColumnOption(castExpression);
        return columnOption;
    }
}
