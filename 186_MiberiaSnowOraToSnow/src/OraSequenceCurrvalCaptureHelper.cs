using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Helper for managing sequence currval capture variables.
/// </summary>
public static class OraSequenceCurrvalCaptureHelper
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly OraEmit Ora = OraEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    private const string DefaultBaseName = "seq";

    /// <summary>
    /// Builds a deterministic identity key for a sequence name. Unquoted identifiers are canonicalized
    /// using upper-case comparison, while each quoted identifier part is treated as case-sensitive text.
    /// The encoded parts prevent different quoted values from colliding when their text is joined.
    /// </summary>
    /// <param name="sequenceName">The parsed sequence name.</param>
    /// <returns>A deterministic key suitable for dictionary and set comparisons.</returns>
    public static string BuildIdentityKey(SqlName sequenceName)
    {
        var identityKeyBuilder = new StringBuilder();
        foreach (var namePart in sequenceName.Names)
        {
            var canonicalName = CanonicalizeIdentifier(namePart);
            // Each part is written as its length, a colon, then its text, so a colon or dot inside
            // a quoted part cannot blur the boundary between parts; "a" then "b" gives "1:A1:B",
            // while one quoted part "A1:B" gives "4:A1:B".
            identityKeyBuilder.Append(canonicalName.Length).Append(':').Append(canonicalName);
        }

        return identityKeyBuilder.ToString();
    }

    /// <summary>
    /// Normalizes a sequence name into a stable Snowflake variable base name.
    /// Only the leaf part is used, quoted identifiers are unquoted, non-alphanumeric
    /// separators collapse to underscores, and the result is lowercased.
    /// </summary>
    public static string GetBaseName(SqlName sequenceName)
    {
        var rawName = sequenceName.GetName(NameFormat.FinalNamePart);
        // A null or empty leaf name falls back to the default base, so the variable name is never
        // empty.
        if (string.IsNullOrEmpty(rawName))
        {
            return DefaultBaseName;
        }

        var identifier = CanonicalizeIdentifier(rawName);

        var sb = new StringBuilder(identifier.Length);
        foreach (var c in identifier)
        {
            // Only ASCII letters, digits and underscores survive; every other character, including
            // a non-ASCII letter, becomes an underscore, so quoted names such as "My-Seq" give
            // "my_seq".
            if (char.IsAsciiLetterOrDigit(c) || c == '_')
            {
                sb.Append(char.ToLowerInvariant(c));
            }
            else
            {
                sb.Append('_');
            }
        }

        // Reached empty only when the quoted leaf was "" itself, since every other character
        // yields one output character.
        return sb.Length == 0 ? DefaultBaseName : sb.ToString();
    }

    /// <summary>
    /// Builds a stable capture variable name from the sequence name. The base uses the sequence's
    /// leaf name, normalized to lowercase with non-alphanumeric separators collapsed to underscores
    /// (e.g. <c>app.seq_id</c> → <c>sc_seq_id_currval</c>). <paramref name="occurrence"/> &gt; 1 adds
    /// a <c>_N</c> suffix so multiple occurrences within the same scope remain distinct.
    /// </summary>
    public static string BuildVariableName(SqlName sequenceName, int occurrence)
    {
        // Build variable name: sc_<base>_currval or sc_<base>_currval_N
        var baseName = "sc_" + GetBaseName(sequenceName) + "_currval";
        // Occurrence 1 or less keeps the bare name, so the first capture has no suffix; occurrence
        // 3 gives sc_seq_id_currval_3.
        return occurrence > 1 ? $"{baseName}_{occurrence}" : baseName;
    }

    /// <summary>
    /// Builds the declaration item that must be injected into a scope/CREATE FUNCTION
    /// for a captured sequence currval variable.
    /// Produces: <c>sc_seq_id_currval DECIMAL NULL;</c>
    /// </summary>
    public static SqlDeclarationItemWithSemiColon BuildDeclarationItem(string variableName)
    {
        var names = Sql.NameList(new List<SqlName>{Sql.SimpleName(Sql.Ident(variableName))});
        var dataType = Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.DECIMAL)));
        return Sql.DeclarationItemWithSemiColon(
            Sql.LocalVariableDeclare(names, dataType, null));
    }

    /// <summary>
    /// Builds declaration items for every sequence-currval capture variable decorated on the scope
    /// node, in occurrence-ordinal order. Returns nothing when none were decorated. The single place
    /// this lowering calls for a scope to declare its capture variables.
    /// </summary>
    public static IEnumerable<SqlDeclarationItemWithSemiColon> BuildDeclarationItems(
        ICompound scopeNode,
        IDecorable instance)
    {
        // A null scope node or a scope with no decorated variables yields no items rather than
        // failing.
        foreach (var variableName in (scopeNode is null ? null : Decorations.GetSequenceCurrvalDeclareVariables(scopeNode, instance))
                     ?? Enumerable.Empty<string>())
        {
            yield return BuildDeclarationItem(variableName);
        }
    }

    /// <summary>
    /// Builds a SET statement that captures the next sequence value into the named variable.
    /// Produces: <c>SET sc_seq_id_currval = SELECT seq_id.nextval;</c>
    /// </summary>
    public static ISqlStatement BuildSetStatement(SqlName sequenceName, string variableName, HSpacing? leadingSpacing = null)
    {
        // NEXTVAL is emitted even though the variable captures currval: the value taken here is
        // the one later reads of currval must see.
        var expr = Ora.SeqCurrvalNextvalExpr(sequenceName, Ora.CurrvalNextValKeyword(CurrValNextVal.Nextval));
        var body = Sql.SelectBody(columns: Sequence.Create<SqlExpr, SqlComma>(expr));
        var select = Sql.Select(body);
        var selectExpr = Sql.SelectExpr(select);
        return Sf.AssignStat(BuildAssignmentName(variableName, leadingSpacing), selectExpr);
    }

    private static SqlSimpleName BuildAssignmentName(string variableName, HSpacing? leadingSpacing)
    {
        // Null or the shared empty spacing instance means no leading spacing, so a plain
        // identifier is used; the check is by reference, so another empty instance still takes the
        // raw path.
        if (leadingSpacing is null || ReferenceEquals(leadingSpacing, HSpacingFactory.Empty))
        {
            return Sql.SimpleName(Sql.Ident(variableName));
        }

        var nameBuilder = new StringBuilder();
        // The spacing is written into the identifier text itself, with a two-space indent unit, so
        // the raw multi-line identifier keeps the original layout before the name.
        leadingSpacing.Write(new StringBuilderSpacingOutput(nameBuilder, "  "));
        nameBuilder.Append(variableName);
        return Sql.SimpleName(Sql.IdentMultipleLinesRaw(nameBuilder.ToString()));
    }

    /// <summary>
    /// Removes the surrounding double-quote characters from a raw Oracle identifier string,
    /// canonicalizing to upper-case (for non-quoted identifiers) or preserving the inner content
    /// exactly (for quoted identifiers).
    /// </summary>
    private static string CanonicalizeIdentifier(string identifier)
    {
        // A single double-quote character is shorter than two, so it is upper-cased rather than
        // treated as quoted.
        if (identifier.Length >= 2 && identifier[0] == '"' && identifier[^1] == '"')
        {
            return identifier[1..^1];
        }

        // Unquoted identifiers compare case-insensitively, so "seq", "Seq" and "SEQ" give the same
        // key.
        return identifier.ToUpperInvariant();
    }
}
