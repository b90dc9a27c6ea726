/*
 * Turns Oracle virtual columns into Snowflake computed columns. A virtual column is an AS
 * expression given either directly or wrapped in a generated clause. IsApplicable skips columns
 * whose original node is already flagged as an unsupported computed column. NewNode extracts the
 * expression, resolves a type, parenthesizes the expression and emits the computed column
 * definition. Columns that call UDF helpers are flagged on the original node and on the parent
 * table. Because that flag lives in ctx.ItemInstance, later visits of the same column fail
 * IsApplicable.
 */
namespace Miberia.Snow.OraToSnow.Tables;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.ComponentModel.Composition;

/// <summary>
/// Provides functionality for replacing SQL column definitions in Oracle to Snowflake conversions.
/// </summary>
/// <remarks>This class specializes in converting virtual columns in an Oracle table definition to Snowflake. It
/// replaces virtual column definitions with their Snowflake equivalent which are the computed columns.</remarks>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraVirtualColumnDefinitionReplacer
    : OraSingleReplaceAstDelegate<SqlColumnDefinition, ISqlTableElement, OraToSnowContext>
{
    private readonly ISqlDataTypeMapper dataTypeMapper;

    /// <summary>
    /// Initializes a new instance of the <see cref="OraVirtualColumnDefinitionReplacer"/> class.
    /// </summary>
    /// <param name="dataTypeMapper">The data type mapper to convert the data types from Oracle to Snowflake.</param>
    [ImportingConstructor]
    public OraVirtualColumnDefinitionReplacer(
        [Import("Ora->Snow", typeof(ISqlDataTypeMapper))] ISqlDataTypeMapper dataTypeMapper)
    {
        this.dataTypeMapper = dataTypeMapper;
    }

    /// <inheritdoc/>
    protected override bool IsApplicable(SqlColumnDefinition node, OraToSnowContext context)
    {
        // When OriginalNode is not a column definition, the cast gives null and the
        // unsupported-column check is skipped.
        var originalNode = context.OriginalNode as SqlColumnDefinition;

        if (originalNode != null
            && originalNode.IsUnsupportedComputedColumn(context.ItemInstance))
        {
            return false;
        }

        var oraAsColumnExpression = node.ColumnOptions.FirstOrDefault(x => x is OraAsExpressionColumnOption);
        var oraVirtualColumnExpression = node.ColumnOptions.FirstOrDefault(x => x is SqlGeneratedClause { Value: OraAsExpressionColumnOption });
        return oraAsColumnExpression != null || oraVirtualColumnExpression != null;
    }

    /// <inheritdoc/>
    protected override ISqlTableElement? NewNode(SqlColumnDefinition node, OraToSnowContext ctx)
    {
        // This is a direct cast, so OriginalNode must be a column definition here; anything else
        // throws.
        var originalNode = ((SqlColumnDefinition)ctx.OriginalNode);
        var columnExpr = GetColumnExpression(node);

        if (columnExpr is null)
        {
            return null;
        }

        // TypeRequired is true only when no type could be found and VARIANT was chosen.
        var (columnType, typeRequired) = this.GetColumnType(node, originalNode, columnExpr, ctx);

        var expressionNode = SqlUnsupportedComputedColumnHelper.EnsureParenthesized(columnExpr.ColumnExpression);

        var computedColumDefinitionNode = SfEmit.Instance.ComputedColumnDefinition(node.ColumnName, columnType, expressionNode);

        // A column is flagged at most once: the check is skipped when the original node is already
        // marked, and marking it also records it on the parent table.
        if (!originalNode.IsUnsupportedComputedColumn(ctx.ItemInstance) &&
            expressionNode.ContainsUdfHelperInvocation(ctx.ItemInstance))
        {
            originalNode.SetUnsupportedComputedColumn(UnsupportedComputedColumnReason.UdfHelperFunction, ctx.ItemInstance);
            originalNode.AddToParentTableAsUnsupported(UnsupportedComputedColumnReason.UdfHelperFunction, ctx.GetParents(), ctx.ItemInstance);
        }

        // This runs after the UDF check, so a column that was just flagged unsupported gets no
        // missing-type warning.
        if (!originalNode.IsUnsupportedComputedColumn(ctx.ItemInstance) && typeRequired)
        {
            this.EwiProcessor.AddEwiDecoration(computedColumDefinitionNode, ctx, Issues.IssueName.OraVirtualColumnDefinitionTypeAbsent, CommentPos.Inline);
        }

        return computedColumDefinitionNode;
    }

    private OraAsExpressionColumnOption? GetColumnExpression(SqlColumnDefinition node)
    {
        if (node.ColumnOptions.FirstOrDefault(x => x is OraAsExpressionColumnOption) is OraAsExpressionColumnOption oraAsColumnExpression)
        {
            return oraAsColumnExpression;
        }

        var oraVirtualColumnExpression = ((node.ColumnOptions.FirstOrDefault(x => x is SqlGeneratedClause) as SqlGeneratedClause)?
            .Value as OraAsExpressionColumnOption);
        return oraVirtualColumnExpression ?? null;
    }

    /// <summary>
    /// Tries four sources in order: the declared type, then the type inferred from the original
    /// expression without symbols, then the same inference with symbol lookup, then the column's
    /// own symbol. If none gives a type, it falls back to VARIANT.
    /// </summary>
    private (SqlDataType Type, bool TypeRequired) GetColumnType(SqlColumnDefinition node, SqlColumnDefinition originalNode, OraAsExpressionColumnOption columnExpr, OraToSnowContext ctx)
    {
        // A declared type on the converted node wins outright and needs no warning.
        if (node.ColumnType is Option<SqlDataType> type && type.HasValue)
        {
            return (type.Value, false);
        }

        // The passed-in expression is replaced with the original Oracle one, because type
        // inference runs on the Oracle expression rather than on the converted one.
        columnExpr = GetColumnExpression(originalNode);
        if (columnExpr is not null)
        {
            var oraType = OraTypeSolver.Instance.GetType(columnExpr.ColumnExpression);
            if (oraType is not null)
            {
                return (dataTypeMapper.Transform(Miberia.Snow.AnsiToSnow.DataTypes.SqlDataTypeMapper.AstType(oraType), ctx), false);
            }

            // The second attempt lets column references in the expression resolve through the
            // symbol table, for example a virtual column defined as a + 1.
            oraType = OraTypeSolver.Instance.GetType(
                columnExpr.ColumnExpression,
                key => ctx.SymbolResolver.GetSymbol(key));

            if (oraType is not null)
            {
                return (dataTypeMapper.Transform(Miberia.Snow.AnsiToSnow.DataTypes.SqlDataTypeMapper.AstType(oraType), ctx), false);
            }
        }

        // Looks up the column's own symbol by its unquoted name and uses its type when one is
        // recorded.
        var columnName = node.ColumnName.GetName(NameFormat.Never);
        var type2 = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(columnName) as ISqlTypeSymbol;
        if (type2 is not null && type2.Type is not null)
        {
            return (dataTypeMapper.Transform(Miberia.Snow.AnsiToSnow.DataTypes.SqlDataTypeMapper.AstType(type2.Type), ctx), false);
        }

        // VARIANT is returned with TypeRequired set, which makes NewNode attach an inline
        // missing-type warning.
        return (Sql.VariantType(), true);
    }
}
