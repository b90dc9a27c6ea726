/*
 * Recognizes a narrow T-SQL batch shape and records it as ordered steps plus one query
 * description. The batch has parameters taken from a definition text, then DECLARE and SET
 * statements on scalar variables, then exactly one SELECT that assigns variables and has a FROM
 * clause. TryRead is the entry point: it seeds a name-to-index scope with the parameters, reads
 * each split statement in order, and rejects the whole batch on any statement it cannot classify
 * or any @name outside the scope. Variables are numbered with parameters first and locals after
 * them in declaration order, and InnerName and the two rewrite methods depend on that numbering.
 * The lexical helpers share one scanner for quotes, comments and parentheses, so words, commas and
 * @names inside literals are ignored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SqlLowering = Miberia.Snow.TSqlToSnow.Procedure.TSqlSpExecuteSqlNativeLowering;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// Runtime scalar batch with one SELECT that owns all local-variable writes.
public sealed class TSqlRuntimeAssembledBatch
{
    /// <summary>
    /// Projection items are aliased with this prefix plus a 1-based position, so the first assigned
    /// value becomes SSC_RAF_VALUE_1.
    /// </summary>
    public const string ValueAliasPrefix = "SSC_RAF_VALUE_";
    private const string LocalVariablePrefix = "__SSC_EXEC_LOCAL_";
    private const string SelectKeyword = "SELECT";
    private const string FromKeyword = "FROM";
    private static readonly Regex DeclarePattern = new(
        @"^DECLARE\s+(@[A-Za-z_][A-Za-z0-9_]*)\s+(.+?)(?:\s*=\s*(.+))?$",
        RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    private static readonly Regex SetPattern = new(
        @"^SET\s+(@[A-Za-z_][A-Za-z0-9_]*)\s*=\s*(.+)$",
        RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    private static readonly Regex SelectPattern = new(@"^SELECT\s", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    private static readonly Regex AssignedItemPattern = new(
        @"^\s*(@[A-Za-z_][A-Za-z0-9_]*)\s*=\s*(.+?)\s*$",
        RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
    /// <summary>
    /// Lookup from normalized variable name to its index in Variables. It is filled once in the
    /// constructor and read by IndexOf.
    /// </summary>
    private readonly Dictionary<string, int> variableIndexByName = new(StringComparer.OrdinalIgnoreCase);

    private TSqlRuntimeAssembledBatch(IReadOnlyList<SqlLowering.ParameterDeclaration> variables, int parameterCount, IReadOnlyList<Step> steps, Query query)
    {
        Variables = variables;
        for (var index = 0; index < variables.Count; index++)
        {
            // Keys are normalized here and normalized again in IndexOf, so lookups go through the
            // same normalization on both sides.
            variableIndexByName[TSqlRuntimeAssembledSqlPlanner.NormalizeName(variables[index].Name)] = index;
        }

        ParameterCount = parameterCount;
        // The first parameterCount entries of variables are the parameters, because TryRead adds
        // them before any DECLAREd local.
        DeclaredParameterNames = variables
            .Take(parameterCount)
            .Select(parameter => TSqlRuntimeAssembledSqlPlanner.NormalizeName(parameter.Name))
            .ToList();
        Steps = steps;
        QueryStatement = query;
    }

    public IReadOnlyList<SqlLowering.ParameterDeclaration> Variables { get; }
    public int ParameterCount { get; }
    public IReadOnlyList<string> DeclaredParameterNames { get; }
    public IReadOnlyList<Step> Steps { get; }
    public Query QueryStatement { get; }

    public static bool TryRead(string sourceText, string definitionText, [NotNullWhen(true)] out TSqlRuntimeAssembledBatch? batch)
    {
        batch = null;
        // A definition with no parameters, or with any parameter of a kind IsSupported rejects,
        // ends the read before the body is examined.
        var parameters = SqlLowering.ParseDeclarations(definitionText);
        if (parameters.Count == 0 || parameters.Any(parameter => !IsSupported(parameter.Kind)))
        {
            return false;
        }

        var variables = new List<SqlLowering.ParameterDeclaration>();
        var scope = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var parameter in parameters)
        {
            // Parameter names that repeat case-insensitively are refused, so every name in scope
            // maps to exactly one index.
            if (!scope.TryAdd(parameter.Name, variables.Count))
            {
                return false;
            }

            variables.Add(parameter);
        }

        var steps = new List<Step>();
        Query? query = null;
        var cursor = 0;
        foreach (var statement in SqlLowering.SplitSqlStatements(sourceText))
        {
            // Each statement is located by searching forward from the end of the previous one,
            // which keeps offsets absolute in sourceText even when the same text occurs twice. If
            // a statement cannot be found verbatim, the batch is rejected.
            var statementStart = sourceText.IndexOf(statement, cursor, StringComparison.Ordinal);
            if (statementStart < 0)
            {
                return false;
            }

            cursor = statementStart + statement.Length;

            if (!TryReadStatement(statement, statementStart, scope, variables, steps, ref query))
            {
                return false;
            }
        }

        // A batch made only of DECLARE and SET statements is rejected, because the assigning
        // SELECT is required.
        if (query is null)
        {
            return false;
        }

        batch = new TSqlRuntimeAssembledBatch(variables, parameters.Count, steps, query);
        return true;
    }

    /// <summary>
    /// Parameters and locals share one index space. For example, with ParameterCount 2, index 1
    /// gives __SSC_EXEC_BIND_1 and index 3 gives __SSC_EXEC_LOCAL_1.
    /// </summary>
    public string InnerName(int variable) =>
        variable < ParameterCount ? $"__SSC_EXEC_BIND_{variable}" : $"{LocalVariablePrefix}{variable - ParameterCount}";

    public bool TryRewriteReferences(string expression, out string rewritten) =>
        TryMapTypedReferences(expression, InnerName, out rewritten);

    public bool TryTypeQueryReferences(string text, out string typed) =>
        TryMapTypedReferences(text, variable => Variables[variable].Name, out typed);

    public int IndexOf(string name) =>
        variableIndexByName.TryGetValue(TSqlRuntimeAssembledSqlPlanner.NormalizeName(name), out var index) ? index : -1;

    /// <summary>
    /// Date variables are emitted bare; every other kind is wrapped in CAST to its declared type.
    /// An unknown name makes the mapper return null, which fails the whole rewrite.
    /// </summary>
    private bool TryMapTypedReferences(string text, Func<int, string> reference, out string rewritten) =>
        TryMapReferences(text, name =>
        {
            var variable = IndexOf(name);
            return variable < 0 ? null :
                Variables[variable].Kind == SqlLowering.ParameterKind.Date ? reference(variable) :
                $"CAST({reference(variable)} AS {TypeText(Variables[variable])})";
        }, out rewritten);

    /// <summary>
    /// Date has no case here; the CAST path in TryMapTypedReferences is never taken for Date, so
    /// that kind never reaches this switch. A Varchar without a positive width becomes plain
    /// VARCHAR.
    /// </summary>
    private static string TypeText(SqlLowering.ParameterDeclaration declaration) => declaration.Kind switch
    {
        SqlLowering.ParameterKind.Integer => "INT",
        SqlLowering.ParameterKind.Decimal => $"DECIMAL({declaration.Precision}, {declaration.Scale})",
        SqlLowering.ParameterKind.Money => "MONEY",
        SqlLowering.ParameterKind.Char => $"CHAR({declaration.Width})",
        SqlLowering.ParameterKind.Varchar when declaration.Width > 0 => $"VARCHAR({declaration.Width})",
        _ => "VARCHAR"
    };

    private static bool IsSupported(SqlLowering.ParameterKind kind) =>
        kind switch
        {
            SqlLowering.ParameterKind.Integer or
            SqlLowering.ParameterKind.Decimal or
            SqlLowering.ParameterKind.Money or
            SqlLowering.ParameterKind.Date or
            SqlLowering.ParameterKind.Varchar or
            SqlLowering.ParameterKind.Char => true,
            _ => false
        };

    private static bool TryReadStatement(
        string statement,
        int statementStart,
        Dictionary<string, int> scope,
        List<SqlLowering.ParameterDeclaration> variables,
        List<Step> steps,
        ref Query? query)
    {
        // DECLARE is tried before SET, and SET before SELECT. Any statement matching none of the
        // three fails the batch.
        var declare = DeclarePattern.Match(statement);
        if (declare.Success)
        {
            return TryReadDeclare(declare, scope, variables, steps);
        }

        var set = SetPattern.Match(statement);
        if (set.Success)
        {
            return TryReadSet(set, scope, steps);
        }

        // A second SELECT fails because query is already set. The query becomes a step whose
        // Expression is null, placed at its position among the DECLARE and SET steps.
        if (query is not null || !SelectPattern.IsMatch(statement) || !TryReadQuery(statement, statementStart, scope, out query))
        {
            return false;
        }

        steps.Add(new Step(query.Targets, null));
        return true;
    }

    private static bool TryReadSet(Match set, Dictionary<string, int> scope, List<Step> steps)
    {
        var expression = set.Groups[2].Value;
        // The target must already be in scope, and the expression may not contain SELECT at any
        // depth. Every @name in the expression must resolve to a declared variable.
        if (!scope.TryGetValue(set.Groups[1].Value, out var target)
            || !IsScalarExpression(expression)
            || !TryReadReferences(expression, scope, out _))
        {
            return false;
        }

        steps.Add(new Step([target], expression.Trim()));
        return true;
    }

    private static bool TryReadDeclare(Match declare, Dictionary<string, int> scope, List<SqlLowering.ParameterDeclaration> variables, List<Step> steps)
    {
        var name = declare.Groups[1].Value;
        // The captured type text is re-parsed as a one-item declaration list, so the same parser
        // and kind checks apply to locals as to parameters. OUTPUT and redeclared names are
        // refused.
        var parameter = SqlLowering.ParseDeclarations($"{name} {declare.Groups[2].Value.Trim()}");
        if (parameter.Count != 1 || parameter[0].IsOutput || !IsSupported(parameter[0].Kind) || scope.ContainsKey(name))
        {
            return false;
        }

        // The initializer is checked before the new name enters the scope, so a DECLARE that
        // references its own variable fails.
        if (declare.Groups[3].Success)
        {
            var expression = declare.Groups[3].Value;
            if (!IsScalarExpression(expression) || !TryReadReferences(expression, scope, out _))
            {
                return false;
            }

            // variables.Count is the index the variable receives two lines below, so the step
            // targets the new local.
            steps.Add(new Step([variables.Count], expression.Trim()));
        }

        scope[name] = variables.Count;
        variables.Add(parameter[0]);
        return true;
    }

    private static bool TryReadQuery(string statement, int statementStart, Dictionary<string, int> scope, [NotNullWhen(true)] out Query? query)
    {
        query = null;
        // The projection begins right after the six letters of SELECT. A depth-0 SELECT after
        // FROM, such as a UNION branch, rejects the query, while subqueries inside parentheses are
        // allowed.
        var projectionStart = SelectKeyword.Length;
        var fromStart = FindTopLevelWord(statement, FromKeyword, projectionStart);
        if (fromStart < 0 || FindTopLevelWord(statement, SelectKeyword, fromStart) >= 0)
        {
            return false;
        }

        var targets = new List<int>();
        var values = new List<string>();
        foreach (var item in SplitTopLevelCommas(statement[projectionStart..fromStart]))
        {
            // Every item must have the form @var = expression. Text such as TOP or DISTINCT before
            // the first item, or an empty projection like SELECT FROM t, fails this match.
            // Assigning the same variable twice also fails.
            var assignment = AssignedItemPattern.Match(item);
            if (!assignment.Success
                || !scope.TryGetValue(assignment.Groups[1].Value, out var target)
                || targets.Contains(target))
            {
                return false;
            }

            targets.Add(target);
            values.Add(assignment.Groups[2].Value);
        }

        // Target names are recovered by reverse lookup in scope. A value or the FROM clause that
        // reads any assigned variable is rejected, so no item can observe another item's
        // assignment.
        var targetNames = targets.Select(target => scope.First(pair => pair.Value == target).Key).ToList();
        var bindNames = new List<string>();
        foreach (var text in values.Append(statement[fromStart..]))
        {
            if (!TryReadReferences(text, scope, out var localNames)
                || localNames.Any(name => targetNames.Contains(name, StringComparer.OrdinalIgnoreCase)))
            {
                return false;
            }

            bindNames.AddRange(localNames);
        }

        // For example, SELECT @a = x, @b = y FROM t yields ' x AS SSC_RAF_VALUE_1, y AS
        // SSC_RAF_VALUE_2 ', padded with spaces on both ends.
        var projection = string.Join(", ", values.Select((value, index) =>
            $"{value} AS {ValueAliasPrefix}{index + 1}"));
        query = new Query(
            targets,
            bindNames.Select(name => name.TrimStart('@')).Distinct(StringComparer.OrdinalIgnoreCase).ToList(),
            statementStart,
            statementStart + statement.Length,
            statementStart + projectionStart,
            statementStart + fromStart,
            $" {projection} ");
        return true;
    }

    /// <summary>
    /// Rejects blank text and any SELECT, including one nested in parentheses, which keeps
    /// initializers and SET values free of subqueries.
    /// </summary>
    private static bool IsScalarExpression(string expression) =>
        !string.IsNullOrWhiteSpace(expression) && FindTopLevelWord(expression, SelectKeyword, 0, includeNested: true) < 0;

    private static bool TryReadReferences(string text, IReadOnlyDictionary<string, int> scope, out List<string> names)
    {
        var found = new List<string>();
        var result = TryMapReferences(text, name =>
        {
            if (!scope.ContainsKey(name))
            {
                return null;
            }

            found.Add(name);
            return name;
        }, out _);
        names = found;
        return result;
    }

    private static bool TryMapReferences(string text, Func<string, string?> map, out string rewritten)
    {
        rewritten = string.Empty;
        var builder = new StringBuilder(text.Length);
        var index = 0;
        while (index < text.Length)
        {
            var literalEnd = SkipQuotedOrComment(text, index);
            if (literalEnd > index)
            {
                builder.Append(text, index, literalEnd - index);
                index = literalEnd;
                continue;
            }

            if (text[index] != '@')
            {
                builder.Append(text[index++]);
                continue;
            }

            var end = index + 1;
            // A name runs over letters, digits and _ @ # $, the same set IsWordCharacter accepts.
            while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] is '_' or '@' or '#' or '$'))
            {
                end++;
            }

            if (end == index + 1 || text[index + 1] == '@' || map(text[index..end]) is not { } mapped)
            {
                return false;
            }

            builder.Append(mapped);
            index = end;
        }

        rewritten = builder.ToString();
        return true;
    }

    /// <summary>
    /// Returns the index just past a quoted run or comment that starts at index, or index itself
    /// when nothing starts there. A doubled closing character such as '' or ]] is an escape, and an
    /// unterminated run extends to the end of the text.
    /// </summary>
    private static int SkipQuotedOrComment(string text, int index)
    {
        var opening = text[index];
        var next = index + 1 < text.Length ? text[index + 1] : '\0';
        if (opening is '\'' or '"' or '[')
        {
            var closing = opening == '[' ? ']' : opening;
            for (var cursor = index + 1; cursor < text.Length; cursor++)
            {
                if (text[cursor] != closing)
                {
                    continue;
                }

                if (cursor + 1 < text.Length && text[cursor + 1] == closing)
                {
                    cursor++;
                    continue;
                }

                return cursor + 1;
            }

            return text.Length;
        }

        if (opening == '-' && next == '-')
        {
            var end = text.IndexOf('\n', index);
            // The newline itself is not consumed, so callers still see it as ordinary text.
            return end < 0 ? text.Length : end;
        }

        if (opening == '/' && next == '*')
        {
            var end = text.IndexOf("*/", index + 2, StringComparison.Ordinal);
            return end < 0 ? text.Length : end + 2;
        }

        return index;
    }

    /// <summary>
    /// Finds word case-insensitively, outside quotes and comments, and only where neither neighbour
    /// is a word character. Unless includeNested is set, the match must also be at parenthesis
    /// depth 0, so FROM inside a subquery is not found.
    /// </summary>
    private static int FindTopLevelWord(string text, string word, int start, bool includeNested = false)
    {
        var depth = 0;
        for (var index = start; index < text.Length; index++)
        {
            var literalEnd = SkipQuotedOrComment(text, index);
            if (literalEnd > index)
            {
                index = literalEnd - 1;
                continue;
            }

            if (text[index] == '(')
            {
                depth++;
            }
            else if (text[index] == ')')
            {
                depth--;
            }
            else if ((depth == 0 || includeNested) && index + word.Length <= text.Length
                && text.AsSpan(index, word.Length).Equals(word.AsSpan(), StringComparison.OrdinalIgnoreCase)
                && (index == 0 || !IsWordCharacter(text[index - 1]))
                && (index + word.Length == text.Length || !IsWordCharacter(text[index + word.Length])))
            {
                return index;
            }
        }

        return -1;
    }

    /// <summary>
    /// Splits on depth-0 commas that are outside literals. The last piece is always yielded, so
    /// empty input gives one empty item rather than none.
    /// </summary>
    private static IEnumerable<string> SplitTopLevelCommas(string text)
    {
        var depth = 0;
        var itemStart = 0;
        for (var index = 0; index < text.Length; index++)
        {
            var literalEnd = SkipQuotedOrComment(text, index);
            if (literalEnd > index)
            {
                index = literalEnd - 1;
                continue;
            }

            if (text[index] == '(')
            {
                depth++;
            }
            else if (text[index] == ')')
            {
                depth--;
            }
            else if (text[index] == ',' && depth == 0)
            {
                yield return text[itemStart..index];
                itemStart = index + 1;
            }
        }

        yield return text[itemStart..];
    }

    private static bool IsWordCharacter(char character) =>
        char.IsLetterOrDigit(character) || character is '_' or '@' or '#' or '$';

    /// <summary>
    /// Targets are variable indices in execution order. Expression is the trimmed scalar text, or
    /// null for the step that stands for the SELECT.
    /// </summary>
    public sealed record Step(IReadOnlyList<int> Targets, string? Expression);
    public sealed record Query(
        IReadOnlyList<int> Targets,
        IReadOnlyList<string> BindNames,
        int Start,
        int End,
        int ProjectionStart,
        int FromStart,
        string Projection);
}
