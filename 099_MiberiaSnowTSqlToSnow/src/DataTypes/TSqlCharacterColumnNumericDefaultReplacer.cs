using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

/// <summary>
/// Helper that handles DEFAULT constraints on string columns
/// whose default value is numeric (e.g. DEFAULT 0, DEFAULT 123).
/// </summary>
/// <remarks>
/// T-SQL implicitly converts numeric literals to varchar when assigned
/// to a varchar column. Snowflake does not allow numeric DEFAULT values on
/// string columns, producing SyntaxException::BAD_DEFAULT_EXPRESSION.
///
/// This replacer rewrites the numeric default into a string-compatible
/// expression and adds an issue marker when the rewrite requires it.
/// </remarks>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCharacterColumnNumericDefaultReplacer :
    TSqlSingleReplaceAstDelegate<SqlDefaultColumnConstraint, SqlDefaultColumnConstraint, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <summary>
    /// Needs all three: a column-definition parent, a character or sysname column type, and a
    /// literal default that the utility accepts.
    /// </summary>
    protected override bool IsApplicable(SqlDefaultColumnConstraint node, TSqlToSnowContext context)
    {
        if (context.Parent is not SqlColumnDefinition columnDef)
        {
            return false;
        }

        if (!columnDef.ColumnType.HasValue || !IsCharacterColumnType(columnDef.ColumnType.Value))
        {
            return false;
        }

        return HasNumericDefaultValue(node);
    }

    protected override SqlDefaultColumnConstraint NewNode(SqlDefaultColumnConstraint node, TSqlToSnowContext ctx)
    {
        if (node.DefaultClause.DefaultOption.Value is not SqlDefaultOptionExpression valueExpr)
        {
            // A null result here is reached only when the default is not an expression, which
            // IsApplicable already rules out.
            return null!;
        }

        // Length and Unicode-ness steer how the numeric literal is turned into a string, so it is
        // measured against the column's declared size.
        var (columnMaxLength, isNonUnicode) = GetColumnInfo(ctx.Parent as SqlColumnDefinition);

        if (!TSqlCharacterColumnNumericDefaultUtils.TryRewriteNumericDefault(
                node.DefaultClause, valueExpr.ValueExpression, isNonUnicode, columnMaxLength,
                out var newDefaultClause, out bool emitEwi))
        {
            // When the rewrite utility declines, null is returned instead of a new node.
            return null!;
        }

        // The constraint name is passed as default, so the copy keeps everything except the newly
        // built default clause.
        var newNode = node.Copy(default(Option<SqlConstraintNameDefinition>?), newDefaultClause, ctx);
        // The issue marker is added only when the utility reports that the rewrite changes
        // behaviour, not on every rewrite.
        if (emitEwi)
        {
            EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.NumericDefaultForCharacterColumn);
        }
        return newNode;
    }

    private static bool IsCharacterColumnType(SqlDataType? dataType)
    {
        if (dataType is null)
        {
            return false;
        }

        if (dataType is SqlSimpleDataType sqlSimple)
        {
            return TSqlPlusSemantics.IsCharacterType(sqlSimple.Value);
        }

        // Non-simple types count as character columns only when they are sysname.
        return TSqlPlusSemantics.IsSysname(dataType);
    }

    private static bool HasNumericDefaultValue(SqlDefaultColumnConstraint node)
    {
        if (node.DefaultClause.DefaultOption.Value is not SqlDefaultOptionExpression valueExpr)
        {
            return false;
        }

        // Only the success of literal detection matters here; the extracted details are read again
        // during rewriting.
        return TSqlCharacterColumnNumericDefaultUtils.TryGetLiteralInfo(
            valueExpr.ValueExpression,
            out _, out _, out _);
    }

    /// <summary>
    /// Extracts column max length and whether the source is a non-unicode string type.
    /// Returns (maxLength, isNonUnicode). maxLength is null when length cannot be determined.
    /// </summary>
    private static (long? maxLength, bool isNonUnicode) GetColumnInfo(SqlColumnDefinition? cd)
    {
        if (cd is not { ColumnType.HasValue: true })
        {
            return (null, false);
        }

        // Only SqlSimpleDataType has the TypeAlias.Kind pattern needed for non-unicode detection.
        // Custom types (SqlDataTypeWithIdentifier), aliases (SqlUserDefinedType), etc. don't match,
        // so they get no length and are not treated as non-unicode.
        if (cd.ColumnType.Value is SqlSimpleDataType sqlSimple)
        {
            bool nonUnicode = TSqlCharacterColumnNumericDefaultUtils.IsNonUnicodeSourceKind(sqlSimple.Value);
            return (TSqlCharacterColumnNumericDefaultUtils.ExtractLengthFromDataType(sqlSimple), nonUnicode);
        }

        // Sysname and other non-simple types get no length and are treated as Unicode.
        return (null, false);
    }
}
