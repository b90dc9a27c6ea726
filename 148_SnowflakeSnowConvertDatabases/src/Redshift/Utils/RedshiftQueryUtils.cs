using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Databases.Core.Identifiers;

namespace Snowflake.SnowConvert.Databases.Redshift.Utils;

public static class RedshiftQueryUtils
{
    private const string PrimaryKeyword = "PRIMARY";
    private const string UniqueKeyword = "UNIQUE";

    // the CREATE TABLE header of a statement, up to the table name
    private static readonly Regex CreateTableHeader = new Regex(
        @"^\s*CREATE\s+(?:(?:LOCAL\s+)?TEMP(?:ORARY)?\s+)?TABLE\s+(?:IF\s+NOT\s+EXISTS\s+)?",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    // opening of a PRIMARY KEY, UNIQUE, FOREIGN KEY, DISTKEY or SORTKEY column list
    private static readonly Regex ColumnListOpening = new Regex(
        @"\b(?:PRIMARY\s+KEY|UNIQUE|FOREIGN\s+KEY|DISTKEY|
            (?:COMPOUND\s+|INTERLEAVED\s+)?SORTKEY)
            \s*\(",
        RegexOptions.IgnoreCase | RegexOptions.Compiled |
        RegexOptions.IgnorePatternWhitespace);

    // characters that, inside a bare name, would otherwise be read as statement structure
    private static readonly char[] SqlStructureChars = ['\'', '"', '(', ')', ';'];

    /// <summary>
    /// Qualify an object name in a DDL statement. Supports both two-part names
    /// (schema.object) and three-part names (database.schema.object).
    /// </summary>
    /// <param name="ddlStatement">The DDL statement to fix</param>
    /// <param name="objectType">The type of object (View, MaterializedView, etc.)</param>
    /// <param name="defaultSchema">Default schema to use for two-part names</param>
    /// <param name="defaultDatabase">Default database to use for three-part names</param>
    /// <returns>The fixed DDL statement</returns>
    public static string GetDatabaseQualifiedObjectName(
        string ddlStatement,
        Databases.Abstractions.Models.TopLevelObjectType objectType,
        string defaultSchema,
        string defaultDatabase)
    {
        // Any type other than a materialized view or a procedure is matched as a VIEW.
        var objectTypePattern = objectType switch
        {
            Databases.Abstractions.Models.TopLevelObjectType.MaterializedView => @"CREATE\s+MATERIALIZED\s+VIEW",
            Databases.Abstractions.Models.TopLevelObjectType.Procedure => @"CREATE\s+(?:OR\s+REPLACE\s+)?PROCEDURE",
            _ => @"CREATE\s+(?:OR\s+REPLACE\s+)?VIEW"
        };

        var createMatch = Regex.Match(ddlStatement, objectTypePattern, RegexOptions.IgnoreCase);
        if (!createMatch.Success)
        {
            return ddlStatement;
        }

        var afterViewIndex = createMatch.Index + createMatch.Length;
        while (afterViewIndex < ddlStatement.Length && char.IsWhiteSpace(ddlStatement[afterViewIndex]))
        {
            afterViewIndex++;
        }

        var nameParts = RedshiftIdentifiers.GetIdentifierParts(ddlStatement[afterViewIndex..]);
        // The name length is the sum of the parts plus one dot between each pair. For example,
        // a.b.c gives 3 + 2 = 5. This assumes the text holds no spaces around the dots.
        var nameLength = nameParts.Sum(part => part.Length) + nameParts.Count - 1;

        string objectName;

        switch (nameParts.Count)
        {
            // A two-part name is schema.object, so only the default database is added in front.
            case 2:
                objectName = $"{defaultDatabase}.{nameParts[0]}.{nameParts[1]}";
                break;
            case 3:
                objectName = $"{nameParts[0]}.{nameParts[1]}.{nameParts[2]}";
                break;
            // This case assumes a one-part name. Four or more parts would keep only the first.
            default:
                objectName = $"{defaultDatabase}.{defaultSchema}.{nameParts[0]}";
                break;
        }

        return ddlStatement[..afterViewIndex]
            + objectName
            + ddlStatement[(afterViewIndex + nameLength)..];
    }

    /// <summary>
    /// Reformat DDL from SHOW TABLE command to complete Redshift syntax with database, schema, and table names.
    /// </summary>
    public static string FormatShowTableDdl(string showTableOutput, string database, string schemaName, string tableName, IReadOnlyList<string> columnNames, IReadOnlyList<string>? sortKey = null, string? distKey = null, IReadOnlyList<KeyConstraint>? keyConstraints = null)
    {
        string[] bareNames = [schemaName, tableName, .. columnNames];
        // Line endings are normalised to '\n' before scanning, because QuoteColumnDefinitions
        // splits definitions on '\n'.
        var statement = FirstStatement(showTableOutput.Replace("\r\n", "\n"), bareNames);
        var createMatch = CreateTableHeader.Match(statement);

        if (!createMatch.Success)
        {
            return statement;
        }

        var tableBody = statement[(createMatch.Index + createMatch.Length)..];

        // find the table name and the range of the original name
        var bodyLength = MatchTableName(tableBody, schemaName, tableName);
        var quotedName = string.Join(".", new[]
        {
            database,
            RedshiftIdentifiers.WriteCatalogName(schemaName),
            RedshiftIdentifiers.WriteCatalogName(tableName)
        }.Where(part => !string.IsNullOrEmpty(part)));
        // When no spelling of the name matches, the body is kept as it stands and no qualified
        // name is written in front of it.
        var rest = bodyLength == null ? tableBody : tableBody[bodyLength.Value..];

        const string createTable = "CREATE TABLE IF NOT EXISTS ";
        // The header is always rewritten as CREATE TABLE IF NOT EXISTS, whatever form of the
        // CREATE TABLE header was matched, including TEMP tables.
        var modifiedDdl = createTable
            + (bodyLength == null ? string.Empty : quotedName);

        // re-write column definitions
        var openParen = rest.IndexOf('(');
        if (openParen >= 0)
        {
            var columnsList = rest[(openParen + 1)..];
            rest = rest[..(openParen + 1)] + QuoteColumnDefinitions(columnsList, columnNames);
        }

        return QuoteColumnLists(modifiedDdl + rest, columnNames, sortKey, distKey, keyConstraints).TrimEnd() + '\n';
    }

    /// <summary>
    /// The first statement of the text, up to the first ';' outside quotes and parentheses.
    /// </summary>
    private static string FirstStatement(string sql, IReadOnlyList<string> bareNames)
    {
        var depth = 0;
        char? quote = null;

        for (var position = 0; position < sql.Length; position++)
        {
            var @char = sql[position];

            if (quote != null)
            {
                if (@char == quote)
                {
                    quote = null;
                }
                continue;
            }

            // Names holding quote, paren or ';' characters are stepped over before the switch.
            // Otherwise, a table named a;b for example would end the statement at its ';'.
            if (BareNameLength(sql, position, bareNames) is { } bareName)
            {
                // a known name may hold a quote, a paren or a ';' of its own: it is skipped whole
                position += bareName - 1;
                continue;
            }

            switch (@char)
            {
                case '"' or '\'':
                    quote = @char;
                    break;
                case '(':
                    depth++;
                    break;
                case ')':
                    depth--;
                    break;
                // Only a ';' at depth zero or below ends the statement. A ';' inside the column
                // list's parentheses is part of the definition.
                case ';' when depth <= 0:
                    return sql[..(position + 1)];
            }
        }

        // When no ';' ends a statement, the whole text is returned unchanged.
        return sql;
    }

    // the length of the name the statement names, under whichever spelling of the table or
    // schema-qualified table it is written in
    private static int? MatchTableName(string text, string schemaName, string tableName)
    {
        var candidates = SpellingsOf(schemaName)
            .SelectMany(schema => SpellingsOf(tableName).Select(table => schema + "." + table))
            .Concat(SpellingsOf(tableName))
            .Distinct()
            // never a prefix of a longer name: the longest candidate is tried first
            .OrderByDescending(candidate => candidate.Length);

        foreach (var candidate in candidates)
        {
            // The name must be followed by the end of text, whitespace or '('. This keeps a table
            // named t from matching the start of t2.
            if (text.StartsWith(candidate, StringComparison.Ordinal)
                && (text.Length == candidate.Length
                    || char.IsWhiteSpace(text[candidate.Length])
                    || text[candidate.Length] == '('))
            {
                return candidate.Length;
            }
        }

        return null;
    }

    // rewrites the leading name of each column definition, in column order, to its catalog spelling
    private static string QuoteColumnDefinitions(string columnList, IReadOnlyList<string> columnNames)
    {
        var lines = columnList.Split('\n');

        // Columns are matched strictly in order. A line that does not start with the next expected
        // column is skipped, and that column is still the one expected on the next line. A line
        // starting with ')' ends the column list.
        for (int index = 0, definition = 0; definition < lines.Length && index < columnNames.Count; definition++)
        {
            var line = lines[definition];
            var body = line.TrimStart();
            var indent = line.Length - body.Length;
            var nameLength = SpelledNameLength(body, columnNames[index]);

            // a definition may begin with the ',' that separates it from the previous one
            if (nameLength == null && body.StartsWith(','))
            {
                var afterComma = body[1..].TrimStart();
                nameLength = SpelledNameLength(afterComma, columnNames[index]);

                if (nameLength != null)
                {
                    // The comma and the spaces after it become part of the kept prefix, so only
                    // the name itself is replaced.
                    indent += body.Length - afterComma.Length;
                    body = afterComma;
                }
            }

            if (nameLength == null)
            {
                if (body.StartsWith(')'))
                {
                    break;
                }

                continue;
            }

            lines[definition] = line[..indent]
                + RedshiftIdentifiers.WriteCatalogName(columnNames[index])
                + body[nameLength.Value..];
            index++;
        }

        return string.Join('\n', lines);
    }

    // the name as it is, written as a catalog name, and quoted as one
    private static string[] SpellingsOf(string name)
    {
        return [name, RedshiftIdentifiers.WriteCatalogName(name), RedshiftIdentifiers.QuoteCatalogName(name)];
    }

    // the length of the (possibly quoted) name at the head of the text, matched exactly or
    // ignoring case, when whitespace follows it
    private static int? SpelledNameLength(string text, string name)
    {
        // The quoted spelling is tried before the bare one, and within each spelling the exact
        // match is tried before the case-insensitive one.
        foreach (var spelling in new[] { RedshiftIdentifiers.QuoteCatalogName(name), name })
        {
            foreach (var comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                // The spelling must be followed by whitespace. A definition line holding only the
                // name therefore does not match.
                if (text.Length > spelling.Length
                    && text.StartsWith(spelling, comparison)
                    && char.IsWhiteSpace(text[spelling.Length]))
                {
                    return spelling.Length;
                }
            }
        }

        return null;
    }

    // rewrites the names in key and constraint lists to their catalog spelling
    private static string QuoteColumnLists(string ddl, IReadOnlyList<string> columnNames, IReadOnlyList<string>? sortKey, string? distKey, IReadOnlyList<KeyConstraint>? keyConstraints)
    {
        var constraintLists = new List<(int Position, List<int> Candidates)>();

        // a first pass records which constraints each constraint list could be, so that
        // every list can then be given one of its own
        RewriteKeyLists(ddl, columnNames, sortKey, distKey, keyConstraints, null, constraintLists);

        var assigned = AssignConstraints(constraintLists);

        // The second pass sees the same text and the same matches, so list positions agree with
        // those recorded by the first pass.
        return RewriteKeyLists(ddl, columnNames, sortKey, distKey, keyConstraints, assigned, constraintLists: null);
    }

    private static string RewriteKeyLists(string ddl, IReadOnlyList<string> columnNames, IReadOnlyList<string>? sortKey, string? distKey, IReadOnlyList<KeyConstraint>? keyConstraints, IReadOnlyDictionary<int, int>? assigned, List<(int Position, List<int> Candidates)>? constraintLists)
    {
        // each column both quoted and bare, shortest written form first
        var knownSpellings = columnNames
            .SelectMany(name => new[]
            {
                (Written: RedshiftIdentifiers.QuoteCatalogName(name), Bare: name),
                (Written: name, Bare: name)
            })
            .OrderBy(spelling => spelling.Written.Length)
            .ToList();

        var result = new StringBuilder();
        var copied = 0;
        var quotedThrough = 0;

        foreach (Match opening in ColumnListOpening.Matches(ddl))
        {
            // overlapping clauses are already part of an earlier rewrite
            if (opening.Index < copied)
            {
                continue;
            }

            // and never the same words inside a quoted literal or name
            quotedThrough = SkipQuotedText(ddl, Math.Max(quotedThrough, copied), opening.Index);
            if (quotedThrough > opening.Index)
            {
                continue;
            }

            var items = opening.Index + opening.Length;
            result.Append(ddl, copied, items - copied);
            copied = items;

            // a constraint list is read against the table's constraints, a SORTKEY or DISTKEY
            // against the catalog's key; failing that, against the known columns, exact first
            var reading = IsConstraintList(opening.Value)
                ? ReadConstraintList(ddl, items, opening.Value, keyConstraints, assigned, constraintLists)
                : ReadCatalogKey(ddl, items, CatalogKeyFor(opening.Value, sortKey, distKey));
            reading ??= ReadKeyList(ddl, items, knownSpellings, StringComparison.Ordinal)
                        ?? ReadKeyList(ddl, items, knownSpellings, StringComparison.OrdinalIgnoreCase);

            if (reading is { } keys)
            {
                foreach (var (position, length, name) in keys)
                {
                    result.Append(ddl, copied, position - copied)
                          .Append(RedshiftIdentifiers.WriteCatalogName(name));
                    copied = position + length;
                }
            }
            else
            {
                // otherwise rewrite whichever items name a known column
                var closing = ddl.IndexOf(')', items);
                var end = closing < 0 ? ddl.Length : closing;

                result.Append(QuoteKnownItems(ddl[items..end], knownSpellings));
                copied = end;
            }
        }

        return result.Append(ddl, copied, ddl.Length - copied).ToString();
    }

    /// <summary>
    /// The order of the table's SORTKEY or its DISTKEY, when that is where the list's
    /// columns belong.
    /// </summary>
    private static IReadOnlyList<string>? CatalogKeyFor(string opening, IReadOnlyList<string>? sortKey, string? distKey)
    {
        if (opening.Contains("SORTKEY", StringComparison.OrdinalIgnoreCase))
        {
            return sortKey is { Count: > 0 } ? sortKey : null;
        }

        // A DISTKEY list is read against the single catalog DISTKEY column. An empty or null
        // distKey gives no catalog key.
        return opening.Contains("DISTKEY", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(distKey)
            ? [distKey]
            : null;
    }

    // a key list the catalog holds as an ordered unit, checked exact first, then ignoring case
    private static List<(int Position, int Length, string Name)>? ReadCatalogKey(string text, int position, IReadOnlyList<string>? key)
        => key != null
            ? ReadCatalogKeyList(text, position, key, anyOrder: false, StringComparison.Ordinal)
              ?? ReadCatalogKeyList(text, position, key, anyOrder: false, StringComparison.OrdinalIgnoreCase)
            : null;

    private static bool IsConstraintList(string opening)
        => opening.StartsWith(PrimaryKeyword, StringComparison.OrdinalIgnoreCase)
        || opening.StartsWith(UniqueKeyword, StringComparison.OrdinalIgnoreCase);

    private static List<(int Position, int Length, string Name)>? ReadConstraintList(string text, int position, string opening, IReadOnlyList<KeyConstraint>? keyConstraints, IReadOnlyDictionary<int, int>? assigned, List<(int, List<int>)>? constraintLists)
    {
        var isPrimaryKey = opening.StartsWith(PrimaryKeyword, StringComparison.OrdinalIgnoreCase);
        var readings = (keyConstraints ?? [])
            .Select((constraint, index) => (constraint, index))
            .Where(candidate => candidate.constraint.IsPrimaryKey == isPrimaryKey
                && candidate.constraint.Columns.Count > 0)
            .Select(candidate => (
                candidate.index,
                list: ReadCatalogKeyList(text, position, candidate.constraint.Columns, anyOrder: true, StringComparison.Ordinal)
                    ?? ReadCatalogKeyList(text, position, candidate.constraint.Columns, anyOrder: true, StringComparison.OrdinalIgnoreCase)))
            .Where(reading => reading.list != null)
            .ToList();

        // the constraints this list could be, recorded for the assignment
        constraintLists?.Add((position, readings.Select(reading => reading.index).ToList()));

        if (assigned != null && assigned.TryGetValue(position, out var constraintIndex))
        {
            var readingList = readings.FirstOrDefault(reading => reading.index == constraintIndex).list;
            if (readingList != null)
            {
                return readingList;
            }
        }

        // When this list has no assignment, or its assigned constraint cannot read it, the first
        // constraint that can read it is used. With no such constraint the result is null, and the
        // caller falls back to the column readings.
        return readings.FirstOrDefault().list;
    }

    // gives each constraint list a constraint of its own among those it could be, moving an
    // earlier claim to another of its candidates where that frees one; maps list position to constraint
    private static Dictionary<int, int> AssignConstraints(List<(int Position, List<int> Candidates)> lists)
    {
        var owner = new Dictionary<int, int>();

        // This is an augmenting-path search. The first loop takes a free candidate. The second
        // loop asks the current owner of a candidate to move to another one, and seen keeps a
        // constraint from being retried within one search. A list whose search fails stays
        // unassigned and falls back to its first reading.
        bool Claim(int list, HashSet<int> seen)
        {
            foreach (var constraint in lists[list].Candidates.Where(constraint => !owner.ContainsKey(constraint)))
            {
                owner[constraint] = list;
                return true;
            }

            foreach (var constraint in lists[list].Candidates)
            {
                if (seen.Add(constraint) && Claim(owner[constraint], seen))
                {
                    owner[constraint] = list;
                    return true;
                }
            }

            return false;
        }

        for (var list = 0; list < lists.Count; list++)
        {
            Claim(list, []);
        }

        // The owner map goes from constraint to list index. Inverting it gives list position to
        // constraint, which is the key ReadConstraintList looks up on the second pass.
        return owner.ToDictionary(entry => lists[entry.Value].Position, entry => entry.Key);
    }

    // reads a list holding exactly the key's columns, in the key's order or, with anyOrder,
    // in any order; the last column is followed by the closing paren
    private static List<(int Position, int Length, string Name)>? ReadCatalogKeyList(string text, int position, IReadOnlyList<string> keyColumns, bool anyOrder, StringComparison comparison)
    {
        position = SkipWhiteSpace(text, position);

        // Without anyOrder, only the first remaining key column may come next, so the key's order
        // is enforced. With anyOrder, any remaining column may come next. Distinct keeps a
        // duplicated column from being tried twice at the same place.
        foreach (var requested in anyOrder ? keyColumns.Distinct() : keyColumns.Take(1))
        {
            foreach (var spelling in new[] { RedshiftIdentifiers.QuoteCatalogName(requested), requested }.Distinct())
            {
                if (position + spelling.Length <= text.Length
                    && string.Compare(text, position, spelling, 0, spelling.Length, comparison) == 0)
                {
                    var rest = keyColumns.ToList();
                    // Remove drops only one occurrence, so a column listed twice in the key must
                    // appear twice in the text.
                    rest.Remove(requested);

                    var next = SkipWhiteSpace(text, position + spelling.Length);
                    // The last key column has to be followed by ')'. A list that holds more items
                    // than the key therefore does not match.
                    var separator = rest.Count == 0 ? ')' : ',';
                    var tail = next < text.Length && text[next] == separator
                        ? (rest.Count == 0 ? [] : ReadCatalogKeyList(text, next + 1, rest, anyOrder, comparison))
                        : null;

                    if (tail != null)
                    {
                        tail.Insert(0, (position, spelling.Length, requested));
                        return tail;
                    }
                }
            }
        }

        return null;
    }

    private static int SkipWhiteSpace(string text, int position)
    {
        while (position < text.Length && char.IsWhiteSpace(text[position]))
        {
            position++;
        }

        return position;
    }

    // rewrites the items of a list that name a known column
    private static string QuoteKnownItems(string list, List<(string Written, string Bare)> spellings)
        => string.Join(",", list.Split(',')
            .Select(item =>
            {
                var name = item.Trim();

                // items that name no known column stay as they are
                var (_, bare) = spellings.FirstOrDefault(spelling => spelling.Written == name);

                // Only exact written spellings are rewritten here. Replace changes every
                // occurrence of the name within the item, which keeps the surrounding whitespace.
                return bare != null && name.Length > 0
                    ? item.Replace(name, RedshiftIdentifiers.WriteCatalogName(bare))
                    : item;
            }));

    // the (position, length) of each name in the list, the last column's with the closing
    // paren; null when the text is not a whole list of known names at the given position
    private static List<(int Position, int Length, string Name)>? ReadKeyList(string text, int position, List<(string Written, string Bare)> spellings, StringComparison comparison)
    {
        while (position < text.Length && char.IsWhiteSpace(text[position]))
        {
            position++;
        }

        foreach (var spelling in spellings)
        {
            var after = position + spelling.Written.Length;

            if (after <= text.Length
                && string.Compare(text, position, spelling.Written, 0, spelling.Written.Length, comparison) == 0)
            {
                var next = after;
                while (next < text.Length && char.IsWhiteSpace(text[next]))
                {
                    next++;
                }

                var tail = next == text.Length
                    ? null
                    : text[next] switch
                    {
                        ')' => [],
                        ',' => ReadKeyList(text, next + 1, spellings, comparison),
                        _ => null
                    };

                if (tail != null)
                {
                    tail.Insert(0, (position, spelling.Written.Length, spelling.Bare));
                    return tail;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// The position reached scanning from <paramref name="from"/> to <paramref name="until"/>,
    /// stepping over each quoted text whole (a doubled delimiter is one escape); it lies past
    /// <paramref name="until"/> when that is inside quotes.
    /// </summary>
    private static int SkipQuotedText(string sql, int from, int until)
    {
        var position = from;

        while (position < until)
        {
            var delimiter = sql[position++];

            if (delimiter != '"' && delimiter != '\'')
            {
                continue;
            }

            while (position < sql.Length)
            {
                if (sql[position] != delimiter)
                {
                    position++;
                    continue;
                }

                // A doubled delimiter such as '' inside a literal is an escape, so scanning goes
                // on past both characters. An unclosed quote runs to the end of the text.
                if (position + 1 >= sql.Length || sql[position + 1] != delimiter)
                {
                    break;
                }

                position += 2;
            }

            // This steps past the closing delimiter, capped at the text length, so that an
            // unclosed quote returns sql.Length.
            position = Math.Min(position + 1, sql.Length);
        }

        return position;
    }

    /// <summary>
    /// The length of the longest known bare name SHOW TABLE spells at the position, so that a
    /// column or table named after a word of the definition list cannot close it.
    /// </summary>
    private static int? BareNameLength(string sql, int position, IReadOnlyList<string> bareNames)
    {
        // A name only counts when it starts a token, that is after whitespace, '(', ',' or '.', or
        // at the very start. A known name embedded in a longer word is not skipped.
        if (position > 0
            && !char.IsWhiteSpace(sql[position - 1])
            && sql[position - 1] is not ('(' or ',' or '.'))
        {
            return null;
        }

        int? longest = null;

        foreach (var name in bareNames)
        {
            var ends = position + name.Length;

            // only names holding a quote, a paren or a ';' could throw the scan off
            if (name.IndexOfAny(SqlStructureChars) >= 0 && name.Length > longest.GetValueOrDefault()
                && ends <= sql.Length && string.CompareOrdinal(sql, position, name, 0, name.Length) == 0
                && (ends == sql.Length || char.IsWhiteSpace(sql[ends]) || sql[ends] is '(' or ')' or ',' or '.' or ';'))
            {
                longest = name.Length;
            }
        }

        return longest;
    }
}
