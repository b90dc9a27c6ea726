/*
 * Reads a procedure's DDL text and, for the first EXECUTE IMMEDIATE in each top-level statement of
 * an SQL body, works out the dynamic statement's text, along with the tables and views the body
 * creates. Extract makes two passes. First it splits the body string at top-level semicolons. It
 * records arguments, declarations, LET, `:=`, INTO and FOR targets in one shared name-to-Variable
 * map, and keeps each EXECUTE IMMEDIATE as a Candidate. Then it expands each candidate's `||`
 * terms against the finished map. Single-assignment string variables are inlined, and other terms
 * become literal, value or opaque parts for DynamicSqlRenderer. Literal parts are lexed again so
 * CREATE statements inside dynamic text join the created set.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql;

internal static class DynamicSqlExtractor
{
    /// <summary>
    /// Caps how many variables deep ExpandTermInline follows single-assignment variables; past it
    /// the name stays a value part.
    /// </summary>
    const int MaxInlineDepth = 8;
    /// <summary>
    /// Longest expression text kept in Candidate.Source; longer text is cut to this length and gets
    /// "..." appended.
    /// </summary>
    const int MaxSourceLength = 500;
    const string AssignSymbol = ":=";
    const string ConcatSymbol = "||";
    const string OpenParen = "(";
    const string CloseParen = ")";
    const string Comma = ",";
    const string StatementSeparator = ";";
    const string DefaultKeyword = "DEFAULT";

    /// <summary>
    /// Finds the EXECUTE IMMEDIATE statements in the body of a SQL procedure
    /// and expands each statement's expression over the procedure's
    /// arguments and variables. The tables and views the body creates,
    /// directly or in the text of a dynamic statement, are collected too.
    /// </summary>
    public static ProcedureDynamicSql Extract(string procedureDdl)
    {
        // The whole DDL is lexed for the header; the body string is lexed again below so token
        // offsets match the body text used for Source.
        var tokens = SqlLexer.Tokenize(procedureDdl);
        var procedureAt = tokens.FindIndex(t => t.IsWord("PROCEDURE"));
        if (procedureAt < 0)
        {
            return ProcedureDynamicSql.None;
        }

        // Shared by the header, declarations and assignments; expansion runs only after every
        // statement is read, so assignments made after an EXECUTE IMMEDIATE also count when
        // deciding whether to inline.
        var variables = new Dictionary<string, Variable>(StringComparer.Ordinal);
        var bodyStart = ReadArguments(tokens, procedureAt, variables);
        if (!IsSqlLanguage(tokens, bodyStart) || ReadBody(tokens, bodyStart) is not { } body)
        {
            return ProcedureDynamicSql.None;
        }

        var bodyTokens = SqlLexer.Tokenize(body);
        var created = new HashSet<string>(StringComparer.Ordinal);
        var candidates = new List<Candidate>();
        // Carries across statements: a leading DECLARE switches it on and a leading BEGIN off, so
        // in `DECLARE a NUMBER; b TEXT; BEGIN ...` the statement for b, which has no keyword, is
        // still read as a declaration.
        var declaringSection = false;
        foreach (var statement in SplitTopLevel(bodyTokens, StatementSeparator))
        {
            // Runs on the whole statement, before the DECLARE/BEGIN prefix is cut off.
            CollectCreatedTables(statement, created);

            var beginAt = 0;
            while (beginAt < statement.Count &&
                   (statement[beginAt].IsWord("DECLARE") || statement[beginAt].IsWord("BEGIN")))
            {
                declaringSection = statement[beginAt].IsWord("DECLARE");
                beginAt++;
            }

            // A statement of nothing but these keywords updates the flag and is then skipped; an
            // empty piece from `;;` is skipped too.
            if (beginAt >= statement.Count)
            {
                continue;
            }

            var s = statement.GetRange(beginAt, statement.Count - beginAt);
            if (declaringSection)
            {
                ReadDeclaration(s, variables);
            }
            else
            {
                ReadAssignments(s, variables);
                if (FindExecuteImmediate(s, body) is { } candidate)
                {
                    candidates.Add(candidate);
                }
            }
        }

        var statements = new List<DynamicSqlStatement>();
        foreach (var candidate in candidates)
        {
            // Each candidate starts at depth 0 with a fresh visiting set.
            var builder = Expand(candidate.Expression, variables, 0, new HashSet<string>());
            // Literal parts include text inlined from variables, so a CREATE TABLE spelled out in
            // a string lands in created; a name that reaches the text through a value part is not
            // seen.
            foreach (var literal in builder.OfType<DynamicSqlRenderer.LiteralPart>())
            {
                CollectCreatedTables(SqlLexer.Tokenize(literal.Text), created);
            }

            // USING values go through ExpandTerm directly, so they are never inlined, only named
            // or marked opaque.
            var usingParts = SplitTopLevel(candidate.UsingValues, Comma)
                .Select(value => ExpandTerm(value, variables))
                .ToList();

            var output = DynamicSqlRenderer.Render(builder, usingParts);
            // Statements are numbered from 1 in the order their candidates were found in the body.
            statements.Add(
                new DynamicSqlStatement(
                    statements.Count + 1,
                    candidate.Source,
                    output.Statement,
                    output.NotCheckedReason));
        }

        return new ProcedureDynamicSql(statements, created);
    }

    static int ReadArguments(
        List<SqlToken> ddl,
        int procedureAt,
        Dictionary<string, Variable> variables)
    {
        // Searches from PROCEDURE for the first "("; without one there is no argument list, and
        // the body search starts right after PROCEDURE.
        var paramsAt = ddl.FindIndex(procedureAt, t => t.IsSymbol(OpenParen));
        if (paramsAt < 0)
        {
            return procedureAt + 1;
        }

        var closingAt = FindClosingParen(ddl, paramsAt);
        foreach (var argument in
            SplitTopLevel(ddl.GetRange(paramsAt + 1, closingAt - paramsAt - 1), Comma))
        {
            // Each argument is read as `name type ...`; only the first word after the name is kept
            // as its upper-cased type, so `p NUMBER(10,2)` records NUMBER. A repeated name
            // overwrites the earlier entry.
            if (argument.Count > 0 && IsIdentifier(argument[0]))
            {
                var name = argument[0].IdentifierName;
                var type = argument.Count > 1 && argument[1].Kind == SqlTokenKind.Word
                    ? argument[1].Text.ToUpperInvariant()
                    : null;

                variables[name] = new Variable(type, isArgument: true);
            }
        }

        // Index just past the argument list; when its ")" is missing, FindClosingParen gives the
        // last index, so this is the list's length.
        return Math.Min(closingAt + 1, ddl.Count);
    }

    /// <summary>
    /// A procedure with no LANGUAGE clause before its body is taken as SQL.
    /// </summary>
    static bool IsSqlLanguage(List<SqlToken> ddl, int from)
    {
        // Stops at the `AS '<body>'` pair, so only a LANGUAGE clause before the body decides; any
        // language but SQL makes Extract return None.
        for (var i = from; i < ddl.Count - 1; i++)
        {
            if (ddl[i].IsWord("LANGUAGE"))
            {
                return ddl[i + 1].IsWord("SQL");
            }

            if (ddl[i].IsWord("AS") && ddl[i + 1].Kind == SqlTokenKind.String)
            {
                break;
            }
        }

        return true;
    }

    static string? ReadBody(List<SqlToken> ddl, int from)
    {
        // The body is the procedure's string constant after "AS".
        for (var i = from; i < ddl.Count - 1; i++)
        {
            // The first AS followed by a string wins; a null return makes Extract report None.
            if (ddl[i].IsWord("AS") && ddl[i + 1].Kind == SqlTokenKind.String)
            {
                return ddl[i + 1].Value;
            }
        }

        return null;
    }

    static void ReadDeclaration(
        List<SqlToken> declaration,
        Dictionary<string, Variable> variables)
    {
        // A declaration that doesn't start with a name adds nothing.
        if (!IsIdentifier(declaration[0]))
        {
            return;
        }

        var variable = Declare(declaration, 0, variables);

        // Type, CONSTANT, [NOT] NULL may precede DEFAULT or `:=`; both
        // end it, and the expression runs to the top-level semicolon.
        var valueAt = declaration.FindIndex(1, t => t.IsWord(DefaultKeyword) || t.IsSymbol(AssignSymbol));
        // FindIndex starts at 1, so valueAt is positive exactly when a value was found; without
        // DEFAULT or `:=` the variable keeps zero assignments.
        if (valueAt > 0)
        {
            variable.Assignments.Add(
                declaration.GetRange(valueAt + 1, declaration.Count - valueAt - 1));
        }
    }

    static Variable Declare(
        List<SqlToken> tokens,
        int nameAt,
        Dictionary<string, Variable> variables)
    {
        var name = tokens[nameAt].IdentifierName;
        // The word right after the name is taken as the type unless it is DEFAULT; for `x := 1`
        // the next token is a symbol, so the type stays null.
        var declaredType = nameAt + 1 < tokens.Count &&
                           (tokens[nameAt + 1].Kind == SqlTokenKind.Word &&
                            !tokens[nameAt + 1].IsWord(DefaultKeyword))
            ? tokens[nameAt + 1].Text.ToUpperInvariant()
            : null;

        // A name seen before, as an argument or through Lookup, keeps its entry and its IsArgument
        // flag; a new type only fills a missing one.
        if (!variables.TryGetValue(name, out var variable))
        {
            variable = new Variable(declaredType, isArgument: false);
            variables[name] = variable;
        }
        else if (declaredType is not null)
        {
            variable.Type ??= declaredType;
        }

        return variable;
    }

    static void ReadAssignments(
        List<SqlToken> statement,
        Dictionary<string, Variable> variables)
    {
        // LET may sit anywhere in the statement; its text after DEFAULT or `:=` is recorded, or
        // null when there is none, so `LET c CURSOR FOR ...` counts as an unknown value.
        var value = statement.FindIndex(t => t.IsWord("LET"));
        if (value >= 0 && value + 1 < statement.Count && IsIdentifier(statement[value + 1]))
        {
            var variable = Declare(statement, value + 1, variables);
            var assignAt = statement.FindIndex(
                value + 2,
                t => t.IsWord(DefaultKeyword) || t.IsSymbol(AssignSymbol));

            variable.Assignments.Add(
                assignAt > 0 ? statement.GetRange(assignAt + 1, statement.Count - assignAt - 1) : null);
        }
        else
        {
            // Anything but `identifier :=` is left alone.
            var assignAt = statement.FindIndex(t => t.IsSymbol(AssignSymbol));
            // assignAt > 0 also guarantees a token exists before the `:=`.
            if (assignAt > 0 && IsIdentifier(statement[assignAt - 1]))
            {
                Lookup(variables, statement[assignAt - 1]).Assignments.Add(
                    statement.GetRange(assignAt + 1, statement.Count - assignAt - 1));
            }
        }

        // Bare INTO targets are accepted only when FETCH appears somewhere in the statement;
        // elsewhere only `:name` targets count.
        var fetches = statement.Exists(t => t.IsWord("FETCH"));
        for (var i = 0; i < statement.Count - 1; i++)
        {
            if (statement[i].IsWord("INTO"))
            {
                for (var j = i + 1; j < statement.Count; j++)
                {
                    // An INTO target is `:name`, or a bare name in a FETCH.
                    var explicitTarget = statement[j].IsSymbol(":");
                    var target = explicitTarget ? j + 1 : j;
                    if (target >= statement.Count ||
                        !IsIdentifier(statement[target]) ||
                        (!explicitTarget && !fetches))
                    {
                        break;
                    }

                    Lookup(variables, statement[target]).Assignments.Add(null);
                    // j lands on the token after the target; if that token is a comma, the loop's
                    // increment steps past it to the next target, so `INTO :a, :b` records both a
                    // and b.
                    j = target + 1;
                    if (j >= statement.Count || !statement[j].IsSymbol(Comma))
                    {
                        break;
                    }
                }
            }
            else if (statement[i].IsWord("FOR") && IsIdentifier(statement[i + 1]))
            {
                // A FOR loop's variable gets an unknown value, which keeps it from being inlined.
                Lookup(variables, statement[i + 1]).Assignments.Add(null);
            }
        }
    }

    static Variable Lookup(Dictionary<string, Variable> variables, SqlToken name)
    {
        // Creates an untyped, non-argument entry for a name assigned without a declaration, so its
        // assignments still count.
        if (!variables.TryGetValue(name.IdentifierName, out var variable))
        {
            variable = new Variable(null, isArgument: false);
            variables[name.IdentifierName] = variable;
        }

        return variable;
    }

    static Candidate? FindExecuteImmediate(List<SqlToken> statement, string bodyText)
    {
        // Only the first EXECUTE in the statement is checked; if it isn't followed by IMMEDIATE,
        // there is no candidate.
        var executeAt = statement.FindIndex(t => t.IsWord("EXECUTE"));
        if (executeAt < 0 ||
            executeAt + 1 >= statement.Count ||
            !statement[executeAt + 1].IsWord("IMMEDIATE"))
        {
            return null;
        }

        var expressionAt = executeAt + 2;
        var statementEnd = statement.Count;
        // When EXECUTE IMMEDIATE sits inside parentheses, the expression and the USING search end
        // at the matching ")". The symbol check is needed because FindClosingParen returns the
        // last index when nothing matches.
        if (executeAt > 0 && statement[executeAt - 1].IsSymbol(OpenParen))
        {
            var wrapCloseAt = FindClosingParen(statement, executeAt - 1);
            if (statement[wrapCloseAt].IsSymbol(CloseParen))
            {
                statementEnd = wrapCloseAt;
            }
        }

        // USING is searched only inside the expression's range, so one after the wrapping ")" is
        // ignored.
        var usingAt = statement.FindIndex(expressionAt, statementEnd - expressionAt, t => t.IsWord("USING"));
        var expressionEnd = usingAt < 0 ? statementEnd : usingAt;
        var expression = statement.GetRange(expressionAt, expressionEnd - expressionAt);

        var usingValues = new List<SqlToken>();
        if (usingAt >= 0 &&
            usingAt + 1 < statement.Count &&
            statement[usingAt + 1].IsSymbol(OpenParen))
        {
            var close = FindClosingParen(statement, usingAt + 1);
            // Takes the tokens between the USING parentheses; Math.Max keeps the count at 0 when
            // "(" is the statement's last token and FindClosingParen returns that same index.
            usingValues = statement.GetRange(usingAt + 2, Math.Max(0, close - usingAt - 2));
        }

        // Source is cut from the body text by token offsets, so it keeps the original spacing
        // between the first and last expression tokens.
        var source = expression.Count == 0
            ? string.Empty
            : bodyText.Substring(
                expression[0].Start,
                expression[^1].End - expression[0].Start);

        if (source.Length > MaxSourceLength)
        {
            source = source.Substring(0, MaxSourceLength) + "...";
        }

        return new Candidate(expression, usingValues, source);
    }

    static List<DynamicSqlRenderer.Part> Expand(
        List<SqlToken> expression,
        Dictionary<string, Variable> variables,
        int depth,
        HashSet<string> visiting)
    {
        // An empty expression becomes one opaque part rather than no parts.
        if (expression.Count == 0)
        {
            return [new DynamicSqlRenderer.OpaquePart("the statement is empty")];
        }

        var builder = new List<DynamicSqlRenderer.Part>();
        // Splits on `||` at depth 0 only, so `f(a || b)` stays one term.
        foreach (var term in SplitTopLevel(expression, ConcatSymbol))
        {
            builder.AddRange(ExpandTermInline(term, variables, depth, visiting));
        }

        return builder;
    }

    static IEnumerable<DynamicSqlRenderer.Part> ExpandTermInline(
        List<SqlToken> term,
        Dictionary<string, Variable> variables,
        int depth,
        HashSet<string> visiting)
    {
        term = StripParens(term);
        // Inlines only a non-argument variable with exactly one known assignment whose tokens
        // include a string literal. visiting.Add comes last, so a name is added only when it will
        // also be removed after the recursion.
        if (VariableName(term) is { } name &&
            variables.TryGetValue(name, out var variable) &&
            !variable.IsArgument &&
            variable.Assignments is [var single and not null] &&
            single.Exists(t => t.Kind == SqlTokenKind.String) &&
            depth < MaxInlineDepth &&
            visiting.Add(name))
        {
            // With `LET q := 'SELECT * FROM ' || t;` and `EXECUTE IMMEDIATE :q`, q expands to a
            // literal part and a value part for t. A cycle such as a := b || 'x' with b := a ||
            // 'y' stops when a is met again, leaving a as a value part.
            var expanded = Expand(single, variables, depth + 1, visiting);
            // Removing the name afterwards lets a later sibling term inline the same variable
            // again.
            visiting.Remove(name);
            return expanded;
        }

        return [ExpandTerm(term, variables)];
    }

    static DynamicSqlRenderer.Part ExpandTerm(
        List<SqlToken> term,
        Dictionary<string, Variable> variables)
    {
        term = StripParens(term);
        if (term is [{ Kind: SqlTokenKind.String } literal])
        {
            return new DynamicSqlRenderer.LiteralPart(literal.Value);
        }

        if (term is [{ Kind: SqlTokenKind.Number } number])
        {
            return new DynamicSqlRenderer.LiteralPart(number.Text);
        }

        // Anything that isn't a plain name, optionally with a leading ":" and a trailing cast, is
        // opaque and described by its tokens.
        var name = VariableName(term);
        if (name is null)
        {
            return new DynamicSqlRenderer.OpaquePart(
                "`" + Describe(term) + "` is computed at run time");
        }

        if (!variables.TryGetValue(name, out var variable))
        {
            return new DynamicSqlRenderer.OpaquePart(
                "`" + name + "` isn't an argument or variable of this procedure");
        }

        // A declared type wins over the cast: for `n::VARCHAR` where n was declared NUMBER, the
        // part's type is NUMBER.
        var castType = CastType(term);
        // Zero or one assignments, even an unknown one, give no note; the count covers assignments
        // anywhere in the body, before or after the EXECUTE.
        var note = variable.Assignments.Count > 1
            ? "`" + name + "` is assigned in more than one place, so the statement's text is known only at run time"
            : null;

        return new DynamicSqlRenderer.ValuePart(name, variable.Type ?? castType, note);
    }

    static string? VariableName(List<SqlToken> term)
    {
        var start = term.Count > 0 && term[0].IsSymbol(":") ? 1 : 0;
        if (start >= term.Count || !IsIdentifier(term[start]))
        {
            return null;
        }

        // `:x + 1` and `COALESCE(x, '')` are expressions; `x::NUMBER` is
        // still a variable's value, carrying the cast it will be run as.
        var cast = start + 1;
        // Accepts `x`, `:x`, `x::T` and `:x::T`; for `x::` with nothing after the cast, cast + 1
        // equals Count and the term is rejected.
        if (cast != term.Count && !(term[cast].IsSymbol("::") && cast + 1 < term.Count))
        {
            return null;
        }

        // NULL, TRUE, and FALSE are keywords, not values.
        if (term[start].IsWord("NULL") || term[start].IsWord("TRUE") || term[start].IsWord("FALSE"))
        {
            return null;
        }

        return term[start].IdentifierName;
    }

    static string? CastType(List<SqlToken> term)
    {
        // The first `::` followed by a word gives the upper-cased type, so `x::number` yields
        // NUMBER.
        var castAt = term.FindIndex(t => t.IsSymbol("::"));
        return castAt >= 0 && castAt + 1 < term.Count && term[castAt + 1].Kind == SqlTokenKind.Word
            ? term[castAt + 1].Text.ToUpperInvariant()
            : null;
    }

    static string Describe(List<SqlToken> term)
    {
        // Puts a space only between two non-symbol tokens, so `UPPER ( name )` reads
        // `UPPER(name)`; text past 80 characters is cut and ends in "...".
        var text = string.Join(
            string.Empty,
            term.Select((t, i) => i > 0 && NeedsSpace(term[i - 1], t) ? " " + t.Text : t.Text));

        return text.Length <= 80 ? text : text.Substring(0, 80) + "...";
    }

    static bool NeedsSpace(SqlToken previous, SqlToken current)
    {
        return previous.Kind != SqlTokenKind.Symbol && current.Kind != SqlTokenKind.Symbol;
    }

    static void CollectCreatedTables(List<SqlToken> tokens, HashSet<string> created)
    {
        for (var i = 0; i < tokens.Count; i++)
        {
            if (!tokens[i].IsWord("CREATE"))
            {
                continue;
            }

            var kindAt = i + 1;
            // Skips modifiers in any letter case, so CREATE OR REPLACE TEMP TABLE reaches TABLE at
            // i + 4.
            while (kindAt < tokens.Count && tokens[kindAt].Kind == SqlTokenKind.Word &&
                   CreateModifiers.Contains(tokens[kindAt].Text))
            {
                kindAt++;
            }

            if (kindAt >= tokens.Count || (!tokens[kindAt].IsWord("TABLE") && !tokens[kindAt].IsWord("VIEW")))
            {
                continue;
            }

            var nameAt = kindAt + 1;
            // IF NOT EXISTS is skipped only as a full three-word run.
            if (nameAt + 2 < tokens.Count &&
                tokens[nameAt].IsWord("IF") && tokens[nameAt + 1].IsWord("NOT") && tokens[nameAt + 2].IsWord("EXISTS"))
            {
                nameAt += 3;
            }

            // The name may be qualified; the last word is the table's own.
            string? name = null;
            while (nameAt < tokens.Count && IsIdentifier(tokens[nameAt]))
            {
                name = tokens[nameAt].IdentifierName;
                if (nameAt + 1 >= tokens.Count || !tokens[nameAt + 1].IsSymbol("."))
                {
                    break;
                }

                // Steps over the "." to the next part, so for `db.sch.t` the loop ends with name =
                // t.
                nameAt += 2;
            }

            if (name is not null)
            {
                created.Add(name);
            }
        }
    }

    static bool IsIdentifier(SqlToken token)
    {
        // Keywords lex as words too, so callers screen out words such as NULL themselves where
        // that matters.
        return token.Kind == SqlTokenKind.Word || token.Kind == SqlTokenKind.QuotedIdentifier;
    }

    static List<SqlToken> StripParens(List<SqlToken> term)
    {
        // Removes outer parentheses only when the first "(" closes at the last token, so `((x))`
        // becomes `x` but `(a) + (b)` is kept whole.
        while (term.Count >= 2 && term[0].IsSymbol(OpenParen) &&
               FindClosingParen(term, 0) == term.Count - 1)
        {
            term = term.GetRange(1, term.Count - 2);
        }

        return term;
    }

    static int FindClosingParen(List<SqlToken> tokens, int open)
    {
        var depth = 0;
        // Counting starts at the opening paren itself, which sets depth to 1.
        for (var i = open; i < tokens.Count; i++)
        {
            if (tokens[i].IsSymbol(OpenParen))
            {
                depth++;
                continue;
            }

            if (tokens[i].IsSymbol(CloseParen) && --depth == 0)
            {
                return i;
            }
        }

        // With no match the last index comes back; callers that care check whether that token is
        // ")".
        return tokens.Count - 1;
    }

    static List<List<SqlToken>> SplitTopLevel(List<SqlToken> tokens, string separator)
    {
        var result = new List<List<SqlToken>>();
        var current = new List<SqlToken>();
        var depth = 0;

        foreach (var token in tokens)
        {
            if (token.IsSymbol(OpenParen))
            {
                depth++;
            }
            else if (token.IsSymbol(CloseParen))
            {
                // Clamping at 0 keeps a stray ")" from pushing depth negative and hiding every
                // later separator.
                depth = Math.Max(0, depth - 1);
            }

            // Pieces between adjacent separators are kept even when empty, but a trailing empty
            // piece is dropped: `a;;b;` gives [a], [], [b].
            if (depth == 0 && token.IsSymbol(separator))
            {
                result.Add(current);
                current = [];
            }
            else
            {
                current.Add(token);
            }
        }

        if (current.Count > 0)
        {
            result.Add(current);
        }

        return result;
    }

    /// <summary>
    /// Words allowed between CREATE and TABLE or VIEW, matched case-insensitively.
    /// </summary>
    static readonly HashSet<string> CreateModifiers = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "OR",
        "REPLACE",
        "TEMPORARY",
        "TEMP",
        "TRANSIENT",
        "LOCAL",
        "GLOBAL",
        "VOLATILE",
    };

    /// <summary>
    /// Per-name state shared across the whole body; Type is settable so a later declaration can
    /// fill a missing type.
    /// </summary>
    sealed class Variable
    {
        public Variable(string? type, bool isArgument)
        {
            Type = type;
            IsArgument = isArgument;
            Assignments = new List<List<SqlToken>?>();
        }

        public string? Type { get; set; }

        /// <summary>
        /// Arguments are never inlined, since their value comes from the caller.
        /// </summary>
        public bool IsArgument { get; }

        /// <summary>
        /// Everything assigned to the variable, in statement order. A null
        /// entry is a value not known from the text - a LET without a value,
        /// an INTO target, or a FOR loop's variable.
        /// </summary>
        public List<List<SqlToken>?> Assignments { get; }
    }

    /// <summary>
    /// One EXECUTE IMMEDIATE: its expression tokens, the tokens inside USING ( ... ), which may be
    /// empty, and the capped source text.
    /// </summary>
    sealed record Candidate(
        List<SqlToken> Expression,
        List<SqlToken> UsingValues,
        string Source);
}
