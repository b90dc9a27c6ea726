/*
 * Rewrites a REGEXP_SPLIT_TO_TABLE table function into a derived table, but only when every
 * argument is a literal or a typed NULL. IsApplicable first calls TryCreatePlan, which checks the
 * RETURNS shape, reads the literal arguments and computes the tokens with Split. It then calls
 * IsTerminalRowProjection, which checks that the enclosing SELECT only reads the generated rows in
 * shapes the rewrite can reproduce. The resulting Plan is handed to NewNode through localCtx.
 * NewNode passes it to BuildRows and joins the one-row SELECTs with UNION ALL under the original
 * alias.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.Globalization;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replaces a REGEXP_SPLIT_TO_TABLE call whose arguments are statically known
/// with a derived table that lists the resulting rows. The user alias is
/// preserved and applied to the derived table.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdRegexpSplitToTableReplacer : TdSingleReplaceAstDelegate<TdTableFunction, SqlDerivedTableFactor, T12ToSnowReplacerContext, TdRegexpSplitToTableReplacer.Plan>
{
    /// <summary>
    /// Columns are the three declared RETURNS columns in the order key, sequence, token. Key is the
    /// literal expression emitted for the first column. KeyMayBePadded marks a character key
    /// shorter than its declared size. Tokens may hold a single null entry. NullRow makes the
    /// sequence column NULL.
    /// </summary>
    public readonly record struct Plan(TdColumnNameDataType[] Columns,
        SqlExpr Key, bool KeyMayBePadded, string[] Tokens, bool NullRow);

    private const string UnicodeCharacterSet = "UNICODE";
    private const int MaximumProjectionColumns = 128;
    private const int MaximumProjectionNodes = 128;
    private const int MaximumLiteralTokens = 128;
    private const int MaximumVarcharSize = 64000;
    private const int MaximumLiteralLength = 4096;
    /// <summary>
    /// These patterns and flags are compared as exact strings and are never run as regular
    /// expressions; Split reproduces their effect by hand.
    /// </summary>
    private const string CommaOrSpacePattern = "[, ]";
    private const string ColonRunPattern = "::+";
    private const string CommaPattern = ",";
    private const string LetterXPattern = "x";
    private const string CaseInsensitiveFlag = "i";
    private const string CaseSensitiveFlag = "c";
    private const string NoFlags = "";

    public override PriorityLevel SCPriority => PriorityLevel.AssessmentLevel_10;

    protected override bool IsApplicable(TdTableFunction node, T12ToSnowReplacerContext context, out Plan localCtx)
    {
        // TryCreatePlan must run first, because IsTerminalRowProjection indexes plan.Columns and
        // that array only exists once a plan was created.
        return TryCreatePlan(node, out localCtx) &&
            IsTerminalRowProjection(node, context, localCtx);
    }

    // This rewrite is a row source. In any other table-factor position, or in
    // any SELECT body shape other than the tested projection, the ancestors
    // could observe or alter the generated projection.
    private static bool IsTerminalRowProjection(TdTableFunction node,
        T12ToSnowReplacerContext context, Plan plan)
    {
        var ancestors = context.GetParents();
        // The nearest enclosing SELECT body must use no start option other than ALL, have only
        // FROM, WHERE and ORDER BY clauses, and read from this function alone. A null body also
        // fails, because a null result compared with true counts as not true.
        var body = ancestors.FirstOfType<SqlSelectBody>(context);
        var from = body?.FromClause?.Tables;
        if (body?.StartOptions
                .All(option => option is SqlSetQuantifierAll) != true ||
            body.SelectBodyClauses.All(clause => clause is SqlFromClause or
                SqlWhereClause or SqlOrderBy) != true ||
            from?.Count != 1 || from.First != node)
        {
            return false;
        }

        // Only a WHERE condition that compares a column name with a literal,
        // in either orientation, is accepted.
        var where = body.WhereClause;
        // A single equality with a name on one side and a literal on the other is the only WHERE
        // shape allowed; AND, OR or any other comparison rejects the rewrite.
        if (where is not null && !(where.Condition is SqlEql equality &&
            ((equality.Left is SqlExprName &&
                equality.Right is SqlLiteralExpr) ||
            (equality.Left is SqlLiteralExpr &&
                equality.Right is SqlExprName))))
        {
            return false;
        }

        // Between 1 and 128 projected columns are allowed. Any other SELECT body among the
        // ancestors means this query is nested inside another one, and any enclosing statement
        // other than a SELECT or a set operation with zero parts is refused.
        int projectedColumnCount = body.Columns.Count;
        if (projectedColumnCount is 0 or > MaximumProjectionColumns ||
            ancestors.Any(context, (_, parent) =>
            {
                var ancestorBody = parent as SqlSelectBody;
                return ancestorBody is not null &&
                    !ReferenceEquals(ancestorBody, body) ||
                    (parent is ISqlStatement && parent is not
                        (SqlSelect or SqlSetOperation
                        { Parts.Count: 0 }));
            }))
        {
            return false;
        }

        // The sequence column is matched both bare and qualified by the correlation name, so ORDER
        // BY seq and ORDER BY t.seq are both recognised.
        var sequenceKey = SqlSymbolKeyFactory.Instance.CreateKey(
            plan.Columns[1].ColumnName
            .GetName(NameFormat.OriginalNamesButWithoutDelimiters));
        var qualifiedSequenceKey = SqlSymbolKeyFactory.Instance.CreateKey(
            Sql.QualifiedNameExpr(node.AsClause!.Value.Name.ToNameExpr(),
                plan.Columns[1].ColumnName
                    .ToNameExpr())
            .GetName(NameFormat.OriginalNamesButWithoutDelimiters));
        if (sequenceKey is null || qualifiedSequenceKey is null)
        {
            return false;
        }

        // ORDER BY may only name the sequence column, in any direction; ordering by any other
        // column or expression rejects the rewrite.
        var order = body.OrderByClause;
        if (order is not null && !order.Columns.All(column => column is
            SqlOrderDirection
            {
                Expr: SqlExprName name
            } direction && SqlSymbolKeyFactory.Instance.CreateKey(
                name.GetName(NameFormat.OriginalNamesButWithoutDelimiters)) is
                    { } key && (key.Equals(sequenceKey) ||
                        key.Equals(qualifiedSequenceKey))))
        {
            return false;
        }

        // allColumns holds every returned column both bare and qualified. exactColumns holds the
        // columns with a character type of known size. paddedKeyMayMatchNull holds the key column
        // when it may be padded and so must not be projected as is.
        var allColumns = new HashSet<ISymbolKey>();
        var exactColumns = new HashSet<ISymbolKey>();
        var paddedKeyMayMatchNull = new HashSet<ISymbolKey>();
        foreach (var (column, position) in plan.Columns.Select((column, position) => (column, position)))
        {
            var columnKey = SqlSymbolKeyFactory.Instance.CreateKey(
                column.ColumnName.GetName(
                    NameFormat.OriginalNamesButWithoutDelimiters));
            var qualifiedKey = SqlSymbolKeyFactory.Instance.CreateKey(
                Sql.QualifiedNameExpr(node.AsClause!.Value.Name.ToNameExpr(),
                    column.ColumnName.ToNameExpr())
                .GetName(NameFormat.OriginalNamesButWithoutDelimiters));
            if (columnKey is null || qualifiedKey is null)
            {
                return false;
            }

            allColumns.Add(columnKey);
            allColumns.Add(qualifiedKey);
            if (plan.KeyMayBePadded && position == 0)
            {
                paddedKeyMayMatchNull.Add(columnKey);
                paddedKeyMayMatchNull.Add(qualifiedKey);
            }
            // Only columns typed CHAR or VARCHAR with a size between 1 and 64000 land in
            // exactColumns; integer columns never do.
            if (TryVarcharSize(column.DataType!.Value, out _))
            {
                exactColumns.Add(columnKey);
                exactColumns.Add(qualifiedKey);
            }
        }

        ISymbolKey? invalidFilterKey = null;
        if (where?.Condition is SqlEql filter)
        {
            // Whichever side of the equality is a name is the filtered column; the literal side is
            // not inspected.
            var filterColumn = filter.Left as SqlExprName ?? filter.Right as
                SqlExprName;
            if (filterColumn is null ||
                SqlSymbolKeyFactory.Instance.CreateKey(
                    filterColumn.GetName(
                        NameFormat.OriginalNamesButWithoutDelimiters)) is not
                    { } filterKey || !allColumns.Contains(filterKey) ||
                exactColumns.Contains(filterKey))
            {
                return false;
            }
            // The filter must name a projected column that is not character
            // typed, and no projected alias may reuse that name.
            invalidFilterKey = filterKey;
        }

        // Depth-first walk over the projection. Character marks an expression used as text, for
        // example inside a concatenation, a trim or the argument of CHARACTER_LENGTH. Null marks
        // the direct source of a TRAILING trim of the null character.
        var projection = new Stack<(SqlExpr Expression, bool Character,
            bool Null)>(body.Columns.Select(expression => (expression,
            false, false)));
        int remainingNodes = MaximumProjectionNodes;
        while (projection.TryPop(out var item))
        {
            var (expression, character, @null) = item;
            // Each popped expression spends one unit of the budget. With a budget of 128, the
            // 129th expression makes the counter negative and the rewrite is refused.
            if (--remainingNodes < 0 || expression.IsError)
            {
                return false;
            }

            switch (expression)
            {
                // A star is accepted only outside a text context and only when the key is not
                // padded, because a star would project the padded key untrimmed.
                case ISqlSelectAllColumns { HasAsterisk: true } when !character &&
                        !plan.KeyMayBePadded:
                    break;
                case SqlExprName name:
                    // A name must refer to one of the returned columns. In a text context it must
                    // be a character column. The padded key may appear only as the source of a
                    // trailing null-character trim.
                    if (SqlSymbolKeyFactory.Instance.CreateKey(
                            name.GetName(
                                NameFormat.OriginalNamesButWithoutDelimiters)) is
                        not { } key || !allColumns.Contains(key) ||
                        (character && !exactColumns.Contains(key)) ||
                        (!@null && paddedKeyMayMatchNull.Contains(key)))
                    {
                        return false;
                    }
                    break;
                case SqlLiteralExpr literal:
                    // Inside a text context only string, national string or NULL literals are
                    // accepted; a numeric literal there rejects the rewrite.
                    if (character &&
                        literal.Literal.Kind is not (LiteralKind.String or
                            LiteralKind.NString or
                            LiteralKind.Null))
                    {
                        return false;
                    }
                    break;
                // An alias that reuses the sequence column name while ORDER BY is present, or that
                // reuses the filtered column name, is refused, because ORDER BY or WHERE could
                // then resolve to the alias instead of the column.
                case SqlExprAlias alias when SqlSymbolKeyFactory.Instance
                        .CreateKey(alias.GetAliasName()) is { } aliasKey &&
                    ((body.OrderByClause is not null &&
                        aliasKey.Equals(sequenceKey)) ||
                        aliasKey.Equals(invalidFilterKey)):
                    return false;
                case SqlExprAlias alias:
                    // The aliased expression is checked in the same text context, and the
                    // trimmed-null allowance is cleared.
                    projection.Push((alias.Expr, character, false));
                    break;
                case SqlConcatenation concatenation:
                    // Both operands of a concatenation are checked as text.
                    projection.Push((concatenation.Left, true, false));
                    projection.Push((concatenation.Right, true, false));
                    break;
                // A TRAILING trim of the null character allows a padded key
                // to be projected.
                case SqlTrimFunction trim:
                    var specification = trim.Operands.Specification;
                    bool trimsNullCharacter = specification.HasValue &&
                        specification.Value.Specification.Value is
                            SqlTrailingTrimSpecification &&
                        specification.Value.Character.HasValue &&
                        TdNullCharacterRecognizer.IsNullCharacter(
                            specification.Value.Character.Value);
                    // The trim source inherits the allowance for a padded key only when this trim
                    // removes trailing null characters. The trim character, if given, is checked
                    // as text as well.
                    projection.Push((trim.Operands.Source, true,
                        trimsNullCharacter));
                    if (specification.HasValue &&
                        specification.Value.Character.HasValue)
                    {
                        projection.Push((specification.Value.Character.Value,
                            true, false));
                    }
                    break;
                case SqlFunctionExpr { Name: SqlSingleNameExpr functionName }
                    // CHARACTER_LENGTH with exactly one regular argument is accepted outside a
                    // text context, and its argument is checked as text.
                    characterLength when !character &&
                    characterLength.ArgumentList.Arguments.Count == 1 &&
                    characterLength.ArgumentList.Arguments.First
                        .ToRegularArgument()?.Expr is { } argument &&
                    functionName.Name.Text.Equals("CHARACTER_LENGTH",
                        StringComparison.OrdinalIgnoreCase):
                    projection.Push((argument, true, false));
                    break;
                case SqlFunctionExpr function when
                    TdNullCharacterRecognizer.IsNullCharacter(function):
                    projection.Push(
                        (function.ArgumentList.Arguments.First.
                        ToRegularArgument()!.Expr, false, false));
                    break;
                default:
                    return false;
            }
        }

        return true;
    }

    protected override SqlDerivedTableFactor NewNode(TdTableFunction node,
        T12ToSnowReplacerContext ctx, ref Plan localCtx)
    {
        // The migration status is set on the function inside the original node, not on the copy
        // being replaced.
        if (ctx.OriginalNode is TdTableFunction
            { Function: SqlFunctionExpr original })
        {
            AssessmentDecorations.SetMigrationStatus(original,
                ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }
        // BuildRows always yields at least one SELECT, so rows[0] exists. Every later row is
        // attached with UNION ALL.
        var rows = BuildRows(localCtx);
        ISqlQuery[] remainingRows = rows.Skip(1).Select(row =>
            (ISqlQuery)Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()),
                row)).ToArray();
        var union = Sql.SetOperation(rows[0], remainingRows);
        // The derived table keeps the original correlation name and whether it was written with
        // AS.
        var alias = Sql.AsCorrelationName((bool)node.AsClause!.Value.Aas,
            node.AsClause!.Value.Name);
        return Sql.DerivedTableFactor(Sql.SubQuery(union, true, true),
            TableFactorOptionEmitter.CreateSequence(
                new ISqlTableFactorOption[] { alias }));
    }

    // Only the three-column RETURNS form with four statically known
    // arguments is planned.
    public static bool TryCreatePlan(TdTableFunction node, out Plan plan)
    {
        plan = default;
        // The node must be a REGEXP_SPLIT_TO_TABLE call with four arguments and a simple alias. It
        // must have no column name list and exactly one option, a RETURNS list of three columns.
        if (!node.IsError &&
            node.Function is SqlFunctionExpr
            {
                Name: SqlSingleNameExpr { Name.Text: { } name },
                ArgumentList.Arguments.Count: var argumentCount
            } function &&
            name.Equals("REGEXP_SPLIT_TO_TABLE",
                StringComparison.OrdinalIgnoreCase) &&
            node.AsClause.HasValue &&
            node.AsClause.Value.Name is SqlSimpleName &&
            !node.ColumnNamesSequence.HasValue &&
            node.Options.Count == 1 &&
            node.Options.First is TdReturnsNameOrList returns &&
            returns.ReturnsValue.HasValue2 &&
            returns.ReturnsValue.Value2.Columns.Count == 3 &&
            argumentCount == 4)
        {
            var columns = returns.ReturnsValue.Value2.Columns.ToArray();
            // Every column needs a simple name and a type. The sequence column must be INTEGER or
            // SMALLINT and the token column a sized character type. Only the token column may
            // declare a character set, and that set must be UNICODE.
            if (columns.Any(column => column.ColumnName is not
                    SqlSimpleName || !column.DataType.HasValue) ||
                !IsInteger(columns[1].DataType!.Value) ||
                !TryVarcharSize(columns[2].DataType!.Value,
                    out int tokenSize) ||
                columns.Take(2).Any(column => column.CharacterSet.HasValue) ||
                (columns[2].CharacterSet.HasValue &&
                !columns[2].CharacterSet.Value.ServerCharacterSet.Alias.Text
                    .Equals(UnicodeCharacterSet,
                    StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            // A named or other non-regular argument converts to null here and makes the rewrite
            // fail.
            var arguments = function.ArgumentList.Arguments.Select(argument =>
                argument.ToRegularArgument()?.Expr).ToArray();
            if (arguments.Any(argument => argument is null) ||
                !TryText(arguments[1]!, out string? source) ||
                !TryText(arguments[2]!, out string? pattern) ||
                !TryText(arguments[3]!, out string? flags) ||
                !IsMeasuredPatternAndFlags(pattern, flags))
            {
                return false;
            }

            bool keyMayBePadded = false;
            SqlExpr key;
            // An integer key must be a typed NULL or an integer literal.
            if (IsInteger(columns[0].DataType!.Value))
            {
                // An integer key must be NULL, NULL cast to an integer type, or an unsigned
                // integer literal that fits an int; NumberStyles.None rejects signs and
                // whitespace.
                if (IsTypedNull(arguments[0]!, IsInteger))
                {
                    key = Null();
                }
                else if (arguments[0] is SqlLiteralExpr
                        { Literal.Kind: LiteralKind.Integer } integer &&
                    int.TryParse(integer.GetLiteral(), NumberStyles.None,
                        CultureInfo.InvariantCulture, out int value))
                {
                    key = Sql.LiteralExpr(Sql.Literal((LiteralValue)value));
                }
                else
                {
                    return false;
                }
            }
            else if (TryVarcharSize(columns[0].DataType!.Value, out int keySize) &&
                TryText(arguments[0]!, out string? src) &&
                (src is null || src.Length <= keySize))
            {
                key = TextOrNull(src);
                // A key shorter than its declared size may be padded.
                keyMayBePadded = src is not null && src.Length < keySize;
            }
            else
            {
                return false;
            }

            var tokens = Split(source, pattern, flags ?? string.Empty);
            // Refuses more than 128 tokens, any token longer than the token column, or a source
            // longer than the token column.
            if (tokens.Length > MaximumLiteralTokens ||
                tokens.Any(token => token is not null &&
                    token.Length > tokenSize) ||
                source is not null && source.Length > tokenSize)
            {
                return false;
            }

            // A NULL source or pattern yields a row with a NULL sequence.
            plan = new Plan(columns, key, keyMayBePadded, tokens,
                source is null || pattern is null);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only INTEGER and SMALLINT count as integer here; BIGINT, BYTEINT and DECIMAL do not.
    /// </summary>
    private static bool IsInteger(SqlDataType type) =>
        type.Value is SqlType.Integer or SqlType.Smallint;

    // Only the pattern and flag combinations emulated by Split are accepted.
    private static bool IsMeasuredPatternAndFlags(string? pattern,
        string? flags) => (pattern, flags) is (ColonRunPattern or
        CommaOrSpacePattern or null, CaseInsensitiveFlag) or
        (CommaPattern, CaseInsensitiveFlag or NoFlags) or
        (LetterXPattern, CaseInsensitiveFlag or CaseSensitiveFlag);

    private static bool TryVarcharSize(SqlDataType type, out int size)
    {
        size = 0;
        // CHAR, CHARACTER VARYING and VARCHAR qualify only with an explicit size from 1 to 64000.
        // The size is returned as an int.
        if (type.Value is SqlType.Char or SqlType.CharacterVarying or
                SqlType.Varchar &&
            type.GetSize() is { HasPrecision: true } varcharSize
            && varcharSize.Precision is > 0 and <= MaximumVarcharSize)
        {
            size = Convert.ToInt32(varcharSize.Precision);
            return true;
        }
        return false;
    }

    private static bool IsTypedNull(SqlExpr expr, Func<SqlDataType, bool>
        acceptsType) =>
        expr is SqlLiteralExpr { Literal.Kind: LiteralKind.Null } ||
        expr is SqlCastSpecification
        {
            Target: SqlCastTargetType { TypeTarget: { } type },
            CastOperand.Operand: { HasValue1: true } operand
        } && acceptsType(type) &&
        operand.Value1 is SqlLiteralExpr { Literal.Kind: LiteralKind.Null };

    // Accepts a printable quoted string literal, or NULL cast to a character
    // type of known size.
    private static bool TryText(SqlExpr expr, out string? text)
    {
        text = null;
        // A typed NULL succeeds with text set to null, so callers must treat null as the SQL NULL
        // value.
        if (IsTypedNull(expr, type => TryVarcharSize(type, out _)))
        {
            return true;
        }
        // The literal must be a string or national string whose raw text starts and ends with a
        // single quote.
        if (expr is not SqlLiteralExpr
            {
                Literal: { Kind: LiteralKind.String or LiteralKind.NString, Text: { Length: >= 2 } literal }
            } value || literal[0] != '\'' ||
            literal[literal.Length - 1] != '\'')
        {
            return false;
        }

        // Backslashes and non-printable characters are not accepted.
        text = value.GetLiteral().Replace("''", "'");
        // At most 4096 characters, each in the printable ASCII range from space to tilde, with
        // backslash excluded.
        return text.Length <= MaximumLiteralLength && text.All(character =>
            character is >= ' ' and <= '~' && character != '\\');
    }

    // Emulates the accepted patterns; empty tokens are dropped.
    private static string[] Split(string? text, string? pattern, string flags)
    {
        // A NULL text or pattern gives one null token, so a single row is emitted. TryCreatePlan
        // sets NullRow for this case.
        if (text is null || pattern is null)
        {
            return new string?[1];
        }
        // An empty source yields one empty token rather than no rows.
        if (text.Length == 0)
        {
            return [string.Empty];
        }

        // For example, 'a, b,,c' with [, ] gives a, b and c. With x and flag i, '1X2x3' gives 1, 2
        // and 3. Input that is only separators gives an empty array, which BuildRows handles.
        return pattern switch
        {
            CommaOrSpacePattern => text.Split(new[] { ',', ' ' },
                StringSplitOptions.RemoveEmptyEntries),
            CommaPattern => text.Split(',', StringSplitOptions.RemoveEmptyEntries),
            ColonRunPattern => SplitColonRuns(text),
            LetterXPattern => (flags == CaseInsensitiveFlag ?
                text.Split('x', 'X') : text.Split('x')).
                Where(token => token.Length > 0).ToArray(),
            _ => Array.Empty<string>(),
        };
    }

    private static string[] SplitColonRuns(string text)
    {
        var tokens = new List<string>();
        int start = 0;
        for (int i = 0; i < text.Length; i++)
        {
            // A run starts only at two adjacent colons; a single colon stays inside the token.
            if (text[i] != ':' || i + 1 >= text.Length || text[i + 1] != ':')
            {
                continue;
            }
            // The i > start test keeps empty tokens out when a run opens the text or follows
            // another run.
            if (i > start)
            {
                tokens.Add(text[start..i]);
            }
            while (i < text.Length && text[i] == ':')
            {
                i++;
            }
            // start moves to the first character after the run. i is stepped back so the loop
            // increment lands on that same character. For example, 'a::b:c:::d' gives a, b:c and
            // d.
            start = i--;
        }
        // Text after the last run becomes the final token. A text ending in a run adds nothing
        // here.
        if (start < text.Length)
        {
            tokens.Add(text[start..]);
        }
        return tokens.ToArray();
    }

    // Each token becomes one SELECT of the key, the sequence number and the
    // token, cast to the declared return column types.
    private static System.Collections.Generic.List<SqlSelect> BuildRows(Plan plan)
    {
        var rows = new System.Collections.Generic.List<SqlSelect>();
        // With no tokens, one null placeholder is used so that the union still has a typed first
        // SELECT.
        var tokens = plan.Tokens.Length == 0 ? new string?[1] : plan.Tokens;
        for (int row = 0; row < tokens.Length; row++)
        {
            // Sequence numbers start at 1, so the second token gets 2. When NullRow is set, they
            // are replaced with NULL.
            SqlExpr ordinal = Sql.LiteralExpr(Sql.Literal(row + 1));
            if (plan.NullRow)
            {
                ordinal = Null();
            }

            // Each value is cast to its declared RETURNS type and aliased with the declared column
            // name. For example, key 7 with token 'a' gives CAST(7 AS INTEGER) AS k, CAST(1 AS
            // INTEGER) AS n, CAST('a' AS VARCHAR(10)) AS t.
            var columns = new[] { plan.Key, ordinal, TextOrNull(tokens[row])
            }.Select((value, position) => Sql.ExprAlias(
                Sql.ExplicitCast(value, plan.Columns[position].DataType!.Value),
                Sql.AsClause(plan.Columns[position].ColumnName, true))).Cast<
                    SqlExpr>().ToArray();
            var clauses = new System.Collections.Generic.
                List<SqlSelectBodyClause>();
            // WHERE 1 = 0 keeps the column types of the placeholder row while making the derived
            // table empty.
            if (plan.Tokens.Length == 0)
            {
                // Without tokens, the typed row is kept but filtered out.
                clauses.Add(Sql.WhereClause(Sql.Eql(Sql.LiteralExpr(
                    Sql.Literal(1)), Sql.LiteralExpr(Sql.Literal(0)))));
            }
            rows.Add(Sql.Select(Sql.SelectBody(null, columns, clauses)));
        }
        return rows;
    }

    private static SqlExpr Null() => Sql.LiteralExpr(Sql.Literal("NULL",
        LiteralKind.Null));
    /// <summary>
    /// Single quotes are doubled again and the text is wrapped in quotes. A null text becomes the
    /// NULL literal.
    /// </summary>
    private static SqlExpr TextOrNull(string? text) => text is null ? Null() :
        Sql.LiteralExpr(Sql.Literal("'" + text.Replace("'", "''") + "'",
            LiteralKind.String));
}
