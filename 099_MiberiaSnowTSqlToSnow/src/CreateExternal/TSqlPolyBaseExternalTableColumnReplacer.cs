/*
 * Rewrites each column of a PolyBase external table into a Snowflake computed column, but only
 * while the table replacer has switched column transformation on. Character types become the
 * Snowflake string type, and bracketed names that hold an escaped "]]" are decoded and
 * double-quoted. Each column gets an AS expression that casts a field of VALUE to the column type.
 * For CSV files the field is chosen by position through the shared context counter, so columns
 * must be visited in order; for Parquet the field is the column's own name.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.CreateExternal;

[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlPolyBaseExternalTableColumnReplacer : SingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, TSqlToSnowContext, TSqlPolyBaseExternalTableColumnContext>
{
    private const string Value = "VALUE";
    private static readonly SfEmit Sf = SfEmit.Instance;

    public override PriorityLevel SCPriority => PriorityLevel.P10000;

    protected override bool IsApplicable(SqlColumnDefinition node, TSqlToSnowContext context, out TSqlPolyBaseExternalTableColumnContext localCtx)
    {
        localCtx = default;
        // The flag is true only between the table replacer's BeforeChildren and AfterChildren, so
        // columns of other tables are left alone.
        if (!context.TransformExternalTableColumns)
        {
            return false;
        }

        if (node.ColumnName is SqlSimpleName simpleName &&
            simpleName.Name is TSqlBracketedIdent bracketedIdent)
        {
            string rawText = bracketedIdent.GetText();
            // Inside brackets "]]" stands for one "]"; names without it keep their original form
            // and are not decoded.
            if (rawText.Contains("]]", StringComparison.Ordinal))
            {
                localCtx.DecodedBracketIdentifier = rawText.Replace("]]", "]", StringComparison.Ordinal);
            }
        }

        // CSV maps columns by position, so any name works, while Parquet needs a simple name to
        // use as the field key.
        return context.ExternalTableFileType == SfFileFormatType.Csv
            || node.ColumnName is SqlSimpleName;
    }

    protected override SqlColumnDefinition NewNode(SqlColumnDefinition node, TSqlToSnowContext ctx, ref TSqlPolyBaseExternalTableColumnContext localCtx)
    {
        SqlDataType columnType = node.ColumnType.Value;
        if (IsCharacterType(node.ColumnType.Value.Value))
        {
            columnType = Sf.StringType();
        }

        SqlName columnName = node.ColumnName;
        if (localCtx.DecodedBracketIdentifier != null)
        {
            columnName = Sql.SimpleName(QuoteIdentifier(localCtx.DecodedBracketIdentifier));
        }

        // A column called VALUE in any letter case is renamed to the quoted lowercase "value", the
        // same word as the VALUE source named in the expression below.
        if (columnName is SqlSimpleName existingSimpleName
            && existingSimpleName.GetName(NameFormat.Original).Equals(Value, StringComparison.OrdinalIgnoreCase))
        {
            columnName = Sql.SimpleName(QuoteIdentifier("value"));
        }

        SqlExpr valueExpression;
        if (ctx.ExternalTableFileType == SfFileFormatType.Csv)
        {
            // The counter is post-incremented, so with it starting at 1 the first column reads c1,
            // the second c2, and so on.
            valueExpression = Sf.SemiStructuredAccessExpression(
                Sql.SingleNameExpr(Value),
                Sql.SimpleName($"c{ctx.ExternalTableColumnsCounter++}"));
        }
        else
        {
            if (node.ColumnName is not SqlSimpleName originalSimpleName)
            {
                // IsApplicable already rejects Parquet columns whose name is not simple, so this
                // return only guards that case.
                return node;
            }

            var semiStructuredKey = originalSimpleName.GetName(NameFormat.Original);
            if (localCtx.DecodedBracketIdentifier != null)
            {
                semiStructuredKey = QuoteIdentifier(localCtx.DecodedBracketIdentifier);
            }

            var sqlIdent = Sql.SimpleName(semiStructuredKey);
            valueExpression = Sf.SemiStructuredAccessExpression(
                Sql.SingleNameExpr(Value),
                sqlIdent);
        }

        var explicitCast = Sql.ExplicitCast(valueExpression, columnType);
        var asExpressionOption = Sql.AsExpressionColumnOption(
            Sql.ParenthesizedExpr([explicitCast]));

        return node.Copy(
            columnName,
            columnType,
            [asExpressionOption],
            ctx);
    }

    /// <summary>
    /// Doubles any embedded double quote and wraps the result in double quotes, so a"b becomes
    /// "a""b".
    /// </summary>
    private static string QuoteIdentifier(string identifier)
    {
        return "\"" + identifier.Replace("\"", "\"\"", StringComparison.Ordinal) + "\"";
    }

    private static bool IsCharacterType(SqlType type)
    {
        return type is SqlType.Char or SqlType.NChar or SqlType.Text or SqlType.NText or SqlType.Varchar or SqlType.NVarchar;
    }
}
