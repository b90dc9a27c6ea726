using System.Text;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql;

// Make a statement's variable parts explainable, without guessing.
// Each value part is spliced in as a sample literal: "WHERE ID = " + X + " AND CODE = 'A'" becomes
// "WHERE ID = 1 AND CODE = 'A'".
internal static class DynamicSqlRenderer
{
    private const string Placeholder = "?";
    private const string DateType = "DATE";
    private const string TimeType = "TIME";
    private const string BooleanType = "BOOLEAN";
    private const string IdentifierFunction = "IDENTIFIER";

    // One piece of the statement's text.
    internal abstract record Part;

    // SQL text, used exactly as written
    internal sealed record LiteralPart(string Text) : Part;

    // A var, and what its declaration says it holds
    internal sealed record ValuePart(string Name, string? Type, string? TextReason = null) : Part;

    // A value whose text can't be produced, so the statement can't be compiled for it
    internal sealed record OpaquePart(string Reason) : Part;

    internal sealed record Rendering(string? Statement, string? NotCheckedReason)
    {
        public static Rendering NotChecked(string reason) => new Rendering(null, reason);
    }

    // True when the first `count` tokens end in IDENTIFIER(.
    private static bool EndsInIdentifierCall(List<SqlToken> tokens, int count) =>
        count >= 2 && tokens[count - 1].IsSymbol("(") && tokens[count - 2].IsWord(IdentifierFunction);

    // A value right after FROM, INTO, JOIN and the like supplies an object name.
    private static bool EndsInNameKeyword(List<SqlToken> tokens) =>
        tokens.Count > 0 && tokens[tokens.Count - 1].Kind == SqlTokenKind.Word && NameKeywords.Contains(tokens[tokens.Count - 1].Text);

    private static string IdentifierReason(string name) =>
        $"`{name}` supplies an object name to {IdentifierFunction}(...), which is known only at run time";

    // Splices sample values into the parts, binds the USING values to the ? placeholders and
    // checks that the result is a single statement EXPLAIN can compile.
    public static Rendering Render(IReadOnlyList<Part> parts, IReadOnlyList<Part> usingValues)
    {
        var sql = new StringBuilder();

        for (int i = 0; i < parts.Count; i++)
        {
            if (parts[i] is LiteralPart literalPart)
            {
                sql.Append(literalPart.Text);
                continue;
            }

            if (parts[i] is OpaquePart opaque)
            {
                return Rendering.NotChecked(opaque.Reason);
            }

            if (parts[i] is not ValuePart valuePart)
            {
                continue;
            }

            // Only a literal right after the value can show that it runs straight into a name
            // character, as in "+ item + "_t"".
            var next = i + 1 < parts.Count && parts[i + 1] is LiteralPart nextLiteral
                ? nextLiteral.Text
                : null;
            // The check reads everything appended so far, so parts have to be spliced in order;
            // the first part that can't be sampled ends the whole rendering.
            if (SpliceValue(sql, valuePart, next) is { } reason)
            {
                return Rendering.NotChecked(reason);
            }
        }

        // The trailing semicolon and whitespace go before binding and classifying, so "SELECT 1;"
        // is still one statement while "SELECT 1; SELECT 2" isn't.
        var statement = sql.ToString().Trim().TrimEnd(';').TrimEnd();
        if (BindPlaceholders(statement, usingValues, out statement) is { } unbindable)
        {
            return Rendering.NotChecked(unbindable);
        }

        return Classify(statement);
    }

    // Appends a sample for the value that fits where it lands in the SQL, or returns why it can't.
    private static string? SpliceValue(StringBuilder sql, ValuePart value, string? next)
    {
        var prefix = sql.ToString();
        // The prefix is lexed again for every value, so an earlier splice that opened or closed a
        // quote decides how this one is read.
        var tokens = SqlLexer.Tokenize(prefix, out var stateAtEnd);

        if (stateAtEnd == SqlOpenAtEnd.QuotedIdentifier)
        {
            return $"`{value.Name}` supplies part of a quoted name, which is known only at run time";
        }

        // Inside a comment, the value is read as comment text - there's nothing to replace
        if (stateAtEnd == SqlOpenAtEnd.Comment)
        {
            sql.Append(SampleText(value.Type));
            return null;
        }

        // Inside a string, the value becomes part of the string
        if (stateAtEnd == SqlOpenAtEnd.String)
        {
            // The last token is the open string, so IDENTIFIER( has to sit just before it:
            // IDENTIFIER('db.' + x + '') still names an object.
            if (EndsInIdentifierCall(tokens, tokens.Count - 1))
            {
                return IdentifierReason(value.Name);
            }

            // Quotes are doubled so the sample can't end the string early.
            sql.Append(SampleText(value.Type).Replace("'", "''"));
            return null;
        }

        // Outside one, a value touching a name character on either side
        // ("orders.prefix" + item + "_t") supplies part of the name itself
        var followsNameChar = (prefix.Length > 0 && IsNameChar(prefix[^1])) ||
                              (!string.IsNullOrEmpty(next) && IsNameChar(next[0]));

        if (EndsInIdentifierCall(tokens, tokens.Count))
        {
            return IdentifierReason(value.Name);
        }

        if (followsNameChar || EndsInNameKeyword(tokens))
        {
            return $"`{value.Name}` supplies a table or column name, which is known only at run time";
        }

        if (SqlLiteral(value.Type) is { } literal)
        {
            sql.Append(literal);
            return null;
        }

        // No literal form: a text value is SQL text of its own, anything else has a type
        // that can't be sampled.
        return IsText(value.Type)
            ? value.TextReason ??
              $"`{value.Name}` is spliced in as SQL text, which is known only at run time"
            : $"`{value.Name}` has a type ({value.Type ?? "unknown"}) this check can't sample";
    }

    /// <summary>
    /// The quote mark counts as a name character, so a value right after a closing quoted name is
    /// read as part of that name.
    /// </summary>
    private static bool IsNameChar(char c) => char.IsLetterOrDigit(c) || c is '_' or '$' or '.' or '"';

    // Each ? placeholder in the statement takes the next USING value, written as a literal.
    private static string? BindPlaceholders(string statement, IReadOnlyList<Part> usingValues, out string bound)
    {
        bound = statement;
        var text = new StringBuilder();
        int written = 0;
        int consumed = 0;
        var tokens = SqlLexer.Tokenize(statement);
        for (int i = 0; i < tokens.Count; i++)
        {
            var token = tokens[i];

            if (!token.IsSymbol(Placeholder))
            {
                continue;
            }

            // The text between the previous placeholder and this one is copied untouched; the tail
            // is added after the loop.
            text.Append(statement, written, token.Start - written);
            written = token.End;

            // Extra USING values are never reported; only a shortage stops the binding.
            if (consumed >= usingValues.Count)
            {
                return "it has more ? placeholders than USING values";
            }

            var value = usingValues[consumed++];
            // The ? itself is token i, so checking the first i tokens finds an IDENTIFIER( right
            // before it.
            if (value is ValuePart valueToBind && EndsInIdentifierCall(tokens, i))
            {
                return IdentifierReason(valueToBind.Name);
            }

            switch (value)
            {
                case LiteralPart literal:
                    // Only a non-empty all-digit literal goes in bare; anything else, an empty
                    // text included, is quoted.
                    text.Append(literal.Text.Length > 0 && literal.Text.All(char.IsDigit) ? literal.Text : $"'{literal.Text.Replace("'", "''")}'");
                    break;
                case ValuePart valuePart when BindLiteral(valuePart.Type) is { } literal:
                    text.Append(literal);
                    break;
                case ValuePart untyped:
                    return $"`{untyped.Name}` has a type ({untyped.Type ?? "unknown"}) this check can't sample";
                case OpaquePart opaque:
                    return opaque.Reason;
            }
        }

        // With no placeholders this copies the whole statement, so `bound` comes back unchanged.
        text.Append(statement, written, statement.Length - written);
        bound = text.ToString();
        return null;
    }

    private static Rendering Classify(string statement)
    {
        var tokens = SqlLexer.Tokenize(statement);
        if (tokens.Count == 0)
        {
            return Rendering.NotChecked("the statement is empty");
        }

        // Any ; still left after trimming separates statements, since EXPLAIN takes only one.
        if (tokens.Exists(t => t.IsSymbol(";")))
        {
            return Rendering.NotChecked("it holds more than one statement");
        }

        // Leading parentheses are skipped so "(SELECT ...)" is judged by SELECT.
        var first = tokens.FindIndex(t => !t.IsSymbol("("));
        if (first < 0 || tokens[first].Kind != SqlTokenKind.Word)
        {
            return Rendering.NotChecked("it doesn't start with a SQL keyword");
        }

        var keyword = tokens[first];
        if (!ExplainableKeywords.Contains(keyword.Text))
        {
            return Rendering.NotChecked($"EXPLAIN can't compile a {keyword.Text.ToUpperInvariant()} statement");
        }

        return new Rendering(statement, null);
    }

    private static readonly HashSet<string> ExplainableKeywords =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "SELECT", "INSERT", "UPDATE", "DELETE", "MERGE", "WITH" };

    private static readonly HashSet<string> NumericTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "NUMBER", "NUMERIC", "DECIMAL", "DEC", "INT", "INTEGER", "BIGINT", "SMALLINT",
        "TINYINT", "BYTEINT", "INT2", "INT4", "INT8", "FLOAT", "FLOAT4", "FLOAT8", "DOUBLE", "REAL"
    };

    private static readonly HashSet<string> TextTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "VARCHAR", "VARCHAR2", "NVARCHAR", "NVARCHAR2", "CHAR", "CHARACTER", "NCHAR", "STRING", "TEXT"
    };

    private static readonly HashSet<string> TimestampTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "TIMESTAMP", "TIMESTAMP_NTZ", "TIMESTAMP_LTZ", "TIMESTAMP_TZ",
        "TIMESTAMPNTZ", "TIMESTAMPLTZ", "TIMESTAMPTZ", "DATETIME"
    };

    // Keywords that are followed by an object name.
    private static readonly HashSet<string> NameKeywords =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "FROM", "INTO", "JOIN", "UPDATE", "TABLE", "USING" };

    private static bool IsText(string? type) => type is null || TextTypes.Contains(type);

    /// <summary>
    /// The text has no quotes or casts, as it's written inside a string or comment that already
    /// supplies them.
    /// </summary>
    private static string SampleText(string? type) => type switch
    {
        null => "1",
        _ when type.Equals(DateType, StringComparison.OrdinalIgnoreCase) => "2000-01-01",
        _ when type.Equals(TimeType, StringComparison.OrdinalIgnoreCase) => "00:00:00",
        _ when TimestampTypes.Contains(type) => "2000-01-01 00:00:00",
        _ when type.Equals(BooleanType, StringComparison.OrdinalIgnoreCase) => "TRUE",
        _ => "1"
    };

    // An operand has to be a literal of the right kind, as this is spliced where 1 would go
    private static string? SqlLiteral(string? type) => type switch
    {
        null => null,
        _ when NumericTypes.Contains(type) => "1",
        _ when type.Equals(BooleanType, StringComparison.OrdinalIgnoreCase) => "TRUE",
        _ when type.Equals(DateType, StringComparison.OrdinalIgnoreCase) => $"'2000-01-01'::{DateType}",
        _ when type.Equals(TimeType, StringComparison.OrdinalIgnoreCase) => $"'00:00:00'::{TimeType}",
        _ when TimestampTypes.Contains(type) => $"'2000-01-01 00:00:00'::{type.ToUpperInvariant()}",
        _ => null
    };

    // A USING value stands for a whole operand, so a text value becomes a quoted string.
    private static string? BindLiteral(string? type) =>
        type is not null && TextTypes.Contains(type) ? "'1'" : SqlLiteral(type);
}
