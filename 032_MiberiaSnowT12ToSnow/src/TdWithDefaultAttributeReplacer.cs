/*
 * Turns a WITH DEFAULT column attribute into an explicit DEFAULT clause holding the column type's
 * system default. It also reduces a CASE_N partition expression to a plain expression. The
 * column's type is resolved through the symbol resolver and mapped to a literal or function, which
 * is wrapped as a default clause. If the type is unknown or has no mapping, the original attribute
 * is kept with a leading issue comment naming the column type. The CASE_N replacer returns the
 * left operand of its first equality condition when the decorations mark it valid.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdWithDefaultAttributeReplacer : TdSingleReplaceAstDelegate<TdWithDefaultAttribute, TdDataTypeAttribute, T12ToSnowReplacerContext>
{
    /// <inheritdoc/>
    protected override bool IsApplicable(TdWithDefaultAttribute node, T12ToSnowReplacerContext context)
        => context.Parent is SqlColumnDefinition columnConstraintDef && columnConstraintDef.ColumnType.HasValue;

    /// <inheritdoc/>
    protected override TdDataTypeAttribute NewNode(TdWithDefaultAttribute node, T12ToSnowReplacerContext ctx)
    {
        // IsApplicable already required the parent to be a SqlColumnDefinition with a column type,
        // and both this cast and the later ColumnType.Value read rely on that check.
        var parentColumnDefinition = (SqlColumnDefinition)ctx.Parent!;
        // The type is looked up by column name through the symbol resolver. A null type skips
        // default generation and leads to the issue path below.
        var type = TdTypeSolver.Instance.GetTypeByName(
            parentColumnDefinition.ColumnName,
            key => ctx.SymbolResolver.GetSymbol(key));

        SqlDefaultOption? defaultOption = null;
        if (type != null)
        {
            defaultOption = GetDefaultOption(type, parentColumnDefinition, ctx);
        }

        TdDataTypeAttribute attribute;
        if (defaultOption is not null)
        {
            attribute = Td.DefaultClauseAttribute(Sql.DefaultClause(defaultOption));
        }
        else
        {
            // The original attribute is returned unchanged, with a leading WithDefaultNotGenerated
            // issue whose text includes the printed column type.
            attribute = node;
            this.EwiProcessor.AddEwiDecoration(
                attribute,
                ctx,
                IssueName.WithDefaultNotGenerated,
                CommentPos.Leading,
                "WITH DEFAULT FOR '" + NodePrinter.PrettyPrint(parentColumnDefinition.ColumnType.Value) + "'"
            );
        }

        return attribute;
    }

    /// <summary>
    /// Retrieves the default including the clause for default. i.e: DEFAULT 'value'.
    /// </summary>
    /// <param name="type">The type. from that can the default be extracted.</param>
    /// <param name="parent">The parent. From that can the type rules be inferred.</param>
    /// <returns>Returns the default option expression <see cref="SqlDefaultOption"/>.</returns>
    private SqlDefaultOption? GetDefaultOption(SqlSymbolType type, SqlColumnDefinition parent, T12ToSnowReplacerContext ctx)
    {
        // Null here means the type has no mapped default. It is passed up so the caller keeps the
        // original attribute.
        var @default = GetSystemDefaultValue(type, parent, ctx);
        if (@default == null)
        {
            return null;
        }

        return Sql.DefaultOptionExpression(@default);
    }

    /// <summary>
    /// Retrieves the default value given by the system.
    /// </summary>
    /// <param name="type">The type from which the default will be inferred.</param>
    /// <param name="parent">The parent which holds the other column definition attributes. It is useful to infer the specific rules of schema.</param>
    /// <returns>Returns the result expression of the default value.</returns>
    private SqlExpr? GetSystemDefaultValue(SqlSymbolType type, SqlColumnDefinition parent, T12ToSnowReplacerContext ctx)
    {
        switch (type.Value)
        {
            case SqlType.Numeric:
                SqlDataType parentLiteral = parent.ColumnType.Value;
                // A NUMERIC column whose declared data type maps to DECFLOAT gets a DECFLOAT zero
                // literal. Any other NUMERIC column gets integer 0, like the numeric types below.
                if (parentLiteral != null && TdDecfloatLiteral.MapsToDecfloat(parentLiteral, ctx))
                {
                    return TdDecfloatLiteral.Create("0");
                }
                else
                {
                    return Sql.LiteralExpr(0);
                }
            case SqlType.Float:
            case SqlType.Double:
            case SqlType.Integer:
            case SqlType.Bigint:
            case SqlType.Tinyint:
            case SqlType.Smallint:
            case SqlType.Byteint:
            // Boolean shares the integer 0 default with the numeric types.
            case SqlType.Boolean:
            case SqlType.Real:
            case SqlType.Decimal:
            case SqlType.Number:
                return Sql.LiteralExpr(0);
            case SqlType.Varchar:
            case SqlType.Char:
                // Character columns default to an empty string literal.
                return Sql.LiteralExpr(string.Empty);
            case SqlType.Date:
                // Date gives the bare name CURRENT_DATE rather than a function call.
                return Sql.SingleNameExpr("CURRENT_DATE");
            case SqlType.Time:
                // The time type's own precision decides whether CURRENT_TIME gets an argument.
                var timeTypePrecision = type.Size.Precision;
                return GetFunctionWithPrecision("CURRENT_TIME", timeTypePrecision);
            case SqlType.Timestamp:
                var timestampType = ((SqlTimestampSymbolType)type);
                var timestampTypePrecision = timestampType.Size.Precision;
                // Any non-empty WithWithoutTimezone text selects LOCALTIMESTAMP, whatever it says.
                // An empty text selects CURRENT_TIMESTAMP.
                if (timestampType.WithWithoutTimezone != string.Empty)
                {
                    return GetFunctionWithPrecision("LOCALTIMESTAMP", timestampTypePrecision);
                }
                return GetFunctionWithPrecision("CURRENT_TIMESTAMP", timestampTypePrecision);
            case SqlType.Interval:
                var intervalCast = ((SqlIntervalSymbolType)type);
                return GetIntervalDefault(intervalCast);
            // Types not listed give null, so the attribute is kept with an issue.
            default:
                return null;
        }
    }

    private SqlExpr GetFunctionWithPrecision(string functionName, long precision)
    {
        // A precision of -1 gives the bare name. Any other value becomes an integer argument, so
        // precision 6 gives CURRENT_TIMESTAMP(6).
        if (precision == -1)
        {
            return Sql.SingleNameExpr(functionName);
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList([Sql.Argument(Sql.LiteralExpr((int)precision))]));
    }

    private SqlExpr GetIntervalDefault(SqlIntervalSymbolType type)
    {
        // The start field's name is prefixed with 0, so a start named DAY gives the literal text
        // 0DAY.
        var literal = type.Start.Name;
        var intervalLiteral = Sql.LiteralExpr("0" + literal);
        return intervalLiteral;
    }
}

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPartitionByCaseToIcebergReplacer : SingleReplaceAstDelegate<TdCaseN, SqlExpr, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Minimum;
    protected override bool IsApplicable(TdCaseN node, T12ToSnowReplacerContext context)
        => TdDecorations.IsValidCaseN(node, context.ItemInstance);

    protected override SqlExpr? NewNode(TdCaseN node, T12ToSnowReplacerContext ctx)
    {
        // Only the first condition is read. If it is not an equality, the ?. yields null, and for
        // CASE_N(col = 1, ...) the result is col.
        var firstConditionExpression = node.ConditionalExpressions.First;
        var binaryOperation = firstConditionExpression as SqlEql;

        return binaryOperation?.Left;
    }
}
