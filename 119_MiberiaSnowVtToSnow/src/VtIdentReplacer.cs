/*
 * Rewrites quoted identifiers so that quotes are kept only where Snowflake needs them and dropped
 * elsewhere.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.VtToSnow;

[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class VtIdentReplacer : SingleReplaceAstDelegate<SqlIdent, SqlIdent, VtToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Only names wrapped in matching single or double quotes are rewritten; bare identifiers are
    /// left untouched.
    /// </summary>
    protected override bool IsApplicable(SqlIdent node, VtToSnowContext context)
    {
        return IsSingleQuoted(node.Text) || IsDoubleQuoted(node.Text);
    }

    protected override SqlIdent NewNode(SqlIdent node, VtToSnowContext ctx)
    {
        var nameWithoutQuotes = node.Text.RemoveQuotes();
        var isReservedKeyword = SnowflakeReservedKeywords.Instance.IsReservedKeyword(nameWithoutQuotes);
        var isReservedColumnName = SnowflakeReservedKeywords.Instance.IsASnowflakeReservedColumnName(nameWithoutQuotes);
        var onlyHasLettersDigts = CommonUtils.ContainsOnlyAlphaNumericCharacters(nameWithoutQuotes);
        // Quotes stay when the bare name is a reserved keyword, a reserved column name, or holds
        // any non-alphanumeric character; e.g. 'Total1' becomes Total1, while "my col" stays
        // quoted because of the space.
        var needsQuotes = isReservedKeyword || isReservedColumnName || !onlyHasLettersDigts;
        // The kept form always uses double quotes, so a single-quoted name that needs quoting
        // comes out double-quoted.
        return needsQuotes
            ? Sql.Ident((string)Sql.Ident($"\"{nameWithoutQuotes}\""))
            : Sql.Ident(nameWithoutQuotes);
    }

    private static bool IsSingleQuoted(string name) => name.StartsAndEndsWithSingleQuotes();
    private static bool IsDoubleQuoted(string name) => name.StartsAndEndsWithDoubleQuotes();
}
