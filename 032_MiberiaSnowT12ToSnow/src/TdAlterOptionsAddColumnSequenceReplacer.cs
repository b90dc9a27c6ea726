/*
 * Replaces an ALTER TABLE option sequence with one ADD element when every option adds typed
 * columns whose types and options are supported. IsApplicable runs three checks on each option:
 * its shape, its fixed-point sizes and its column options. NewNode then rebuilds each column
 * through TransformColumnDefinition, which maps the type with the injected mapper and adjusts it
 * using timestamp state saved from the original column. That method also merges the Td column's
 * positional options, rewrites DECFLOAT defaults and drops COMPRESS.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>Replaces ALTER TABLE option sequences made only of typed ADD COLUMN options with a single ADD COLUMN element.</summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdAlterOptionsAddColumnSequenceReplacer : TdSingleReplaceAstDelegate<TdAlterTableSequenceAlterOptions, SqlAddTableElement, T12ToSnowReplacerContext> {
    /// <summary>
    /// Injected by MEF under the same contract name as the export; it decides which column types
    /// need mapping and maps them.
    /// </summary>
    private readonly ISqlDataTypeMapper DataTypeMapper;
    [ImportingConstructor]
    public TdAlterOptionsAddColumnSequenceReplacer([Import("T12->SqlSnow")] ISqlDataTypeMapper dataTypeMapper) {
        DataTypeMapper = dataTypeMapper;
    }
    public override PriorityLevel SCPriority => PriorityLevel.DEFAULT;

    protected override bool IsApplicable(TdAlterTableSequenceAlterOptions node, T12ToSnowReplacerContext context) {
        if (!base.IsApplicable(node, context)) {
            return false;
        }

        // An empty option list is rejected here, because All alone would accept it.
        if (node.AlterOptions.Count > 0) {
            return node.AlterOptions.All(option => IsAddColumnWithTypedColumns(option)
                && HasSupportedColumnTypes(option)
                && HasSupportedColumnOptions(option));
        }

        return false;
    }

    protected override SqlAddTableElement NewNode(TdAlterTableSequenceAlterOptions node, T12ToSnowReplacerContext ctx) {
        var addColumns = new System.Collections.Generic.List<SqlAddColumnElement>();
        foreach (TdAlterTableAlterOptions alterOption in node.AlterOptions) {
            if (alterOption is TdAlterOptionsAddColumnName columnOption) {
                foreach (SqlTableElement element in columnOption.ColumnValue) {
                    if (element is SqlColumnDefinition columnDefinition) {
                        addColumns.Add(Sql.AddColumnTableElement(TransformColumnDefinition(columnDefinition, ctx)));
                    }
                }
            }
        }

        return Sql.AddTableElement(
            true,
            default,
            Sequence.Create<SqlAddColumnElement, SqlComma>(addColumns));
    }

    /// <summary>
    /// Accepts only the plain column-list form: no keyword, no parentheses, no node value, at least
    /// one element, and every element a column definition with a declared type.
    /// </summary>
    private static bool IsAddColumnWithTypedColumns(TdAlterTableAlterOptions option) {
        if (option is not TdAlterOptionsAddColumnName addColumn) {
            return false;
        }

        return !addColumn.Keyword.HasValue
            && !addColumn.Lpar.HasValue
            && !addColumn.Rpar.HasValue
            && !addColumn.NodeValue.HasValue
            && addColumn.ColumnValue.Count > 0
            && addColumn.ColumnValue.All(element => element is SqlColumnDefinition column
                && column.ColumnType.HasValue);
    }

    /// <summary>
    /// The regular options, and the positional options of Td column definitions, must all pass
    /// IsSupportedColumnOption. OfType skips other elements, though the shape check has already
    /// excluded them.
    /// </summary>
    private static bool HasSupportedColumnOptions(TdAlterTableAlterOptions option) {
        if (option is not TdAlterOptionsAddColumnName addColumn) {
            return false;
        }

        return addColumn.ColumnValue
            .OfType<SqlColumnDefinition>()
            .All(column => column.ColumnOptions.All(IsSupportedColumnOption)
                && (column is not TdColumnDefinition teradataColumn
                    || teradataColumn.PosColumnOptions.All(IsSupportedColumnOption)));
    }

    private static bool HasSupportedColumnTypes(TdAlterTableAlterOptions option) {
        if (option is not TdAlterOptionsAddColumnName addColumn) {
            return false;
        }

        // Reading ColumnType.Value relies on the shape check, which runs first in the && chain and
        // requires a declared type.
        return addColumn.ColumnValue
            .OfType<SqlColumnDefinition>()
            .All(column => HasSupportedFixedPointSize(column.ColumnType.Value));
    }

    /// <summary>Snowflake does not support NUMERIC scale larger than 37.</summary>
    private static bool HasSupportedFixedPointSize(SqlDataType dataType) {
        // Types other than a simple DECIMAL, NUMERIC or FLOAT pass unchanged, for example
        // VARCHAR(10).
        if (dataType is not SqlSimpleDataType simpleDataType
            || (simpleDataType.Value != SqlType.Decimal
                && simpleDataType.Value != SqlType.Numeric
                && simpleDataType.Value != SqlType.Float)) {
            return true;
        }

        // A fixed-point type with no size is refused, so a bare DECIMAL keeps the whole sequence
        // from being replaced.
        if (!simpleDataType.DataTypeSize.HasValue) {
            return false;
        }

        SqlDataTypeSize sizeOption = simpleDataType.DataTypeSize.Value;

        // Needs a precision and no length unit. If a scale is given, the size must expose a scale
        // from 0 to 37: DECIMAL(10,2) passes, DECIMAL(40,38) fails on scale, and FLOAT(53) passes
        // with no scale.
        return !sizeOption.LengthUnit.HasValue
            && sizeOption.HasPrecision
            && (!sizeOption.HasScale
                || sizeOption is ITypeSize { Scale: >= 0 and <= 37 });
    }

    /// <summary>
    /// NOT NULL, NULL and COMPRESS are accepted as they are. Either DEFAULT form is accepted only
    /// when its value is a literal, so a default that calls a function blocks the replacement.
    /// </summary>
    private static bool IsSupportedColumnOption(ISqlColumnDefinitionOption columnOption) {
        return columnOption is ISqlNotNullColumnOption
            or SqlNullColumnConstraint
            or TdCompressColumnConstraint
            || (columnOption is TdDefaultClauseAttribute defaultOption
                && defaultOption.GetDefaultValueExpression() is SqlLiteralExpr)
            || (columnOption is SqlDefaultColumnConstraint defaultConstraint
                && defaultConstraint.DefaultClause.GetExpressionValue() is SqlLiteralExpr);
    }

    private SqlColumnDefinition TransformColumnDefinition(SqlColumnDefinition columnDefinition, T12ToSnowReplacerContext ctx) {
        var dataType = columnDefinition.ColumnType.Value;

        SqlDataType outputType = dataType;
        ColumnDefinitionContext contextBefore = default;
        // The state is read from the untouched column before the mapper runs, so the timestamp
        // step below can still use the source type's details.
        TdColumnDefinitionReplacementUtils.SaveTimestampInitialState(columnDefinition, ref contextBefore);
        if (DataTypeMapper.ShouldBeTransformed(dataType)) {
            outputType = DataTypeMapper.Transform(dataType, ctx);
        }
        outputType = TdColumnDefinitionReplacementUtils.ChangeTimestampDataType(contextBefore, outputType);

        // ToList makes a new list, so positional options can be appended and entries replaced
        // without changing the source node.
        var columnOptions = columnDefinition.ColumnOptions.ToList();
        if (columnDefinition is TdColumnDefinition teradataColumn) {
            columnOptions.AddRange(teradataColumn.PosColumnOptions);
        }

        // Decided from the source type: when it maps to DECFLOAT, each numeric DEFAULT literal
        // becomes a DECFLOAT literal built from its text.
        if (TdDecfloatLiteral.MapsToDecfloat(dataType, ctx)) {
            for (int i = 0; i < columnOptions.Count; i++) {
                columnOptions[i] = RewriteDecfloatDefault(columnOptions[i], ctx);
            }
        }

        // COMPRESS passed the checks but is left out of the output. OrderBy is stable, so options
        // with equal priority keep their source order.
        return Sql.ColumnDefinition(
            columnDefinition.ColumnName,
            outputType,
            Sequence.Create(
                columnOptions
                    .Where(option => option is not TdCompressColumnConstraint)
                    // A DEFAULT attribute is no order-sensitive option: it takes the interface's own Medium (the cast threw beside NOT NULL).
                    .OrderBy(option => (option as ISqlOrderSensitiveOption)?.GetOutputPriority() ?? OptionPriority.Medium)
                    .ToList()));
    }

    /// <summary>Rewrites decimal constants to DECFLOAT-string forms on a DEFAULT option.</summary>
    private static ISqlColumnDefinitionOption RewriteDecfloatDefault(ISqlColumnDefinitionOption option, T12ToSnowReplacerContext ctx) {
        // The DEFAULT constraint is copied with a new clause that holds the rewritten expression;
        // options whose default gives no numeric text come back unchanged.
        if (option is SqlDefaultColumnConstraint defaultConstraint) {
            SqlExpr? expression = defaultConstraint.DefaultClause.GetExpressionValue();
            if (expression is not null && TdDecfloatLiteral.TryGetNumericText(expression, out string text)) {
                SqlDefaultClause newClause = defaultConstraint.DefaultClause.Copy(
                    Sql.DefaultOptionExpression(TdDecfloatLiteral.Create(text)), ctx);
                return defaultConstraint.Copy(default, newClause, ctx);
            }
        }

        if (option is TdDefaultClauseAttribute teradataDefault) {
            SqlExpr? expression = teradataDefault.GetDefaultValueExpression();
            if (expression is not null && TdDecfloatLiteral.TryGetNumericText(expression, out string text)) {
                return teradataDefault.Copy(
                    Sql.DefaultOptionExpression(TdDecfloatLiteral.Create(text)), ctx);
            }
        }

        return option;
    }
}
