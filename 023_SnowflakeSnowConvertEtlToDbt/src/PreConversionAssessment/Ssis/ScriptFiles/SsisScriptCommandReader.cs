/*
 * Finds the single `SqlCommand` created within a syntax node of an SSIS script and parses its text
 * as either an `INSERT ... VALUES` or an `EXEC` statement. It then traces each value position back
 * to the parameter mapping that feeds it and classifies that value's origin. `Read` drives the
 * flow: locate the creation, resolve the text, parse it with the two regexes, and collect
 * `AddWithValue` mappings. For an `INSERT`, it also resolves the database from the connection
 * argument and asks the schema resolver for the target table. `Source` classifies each mapped
 * value against the scope's file, subfolder, match, row and JSON variables, after `Converted` has
 * peeled off casts, conversions, coalescing and `ToString` calls.
 */
using System.ComponentModel.Composition;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

/// <summary>Reads a SQL command, its parameter mappings, and the qualified name of the table it inserts into.</summary>
[Export(typeof(ISsisScriptCommandReader))]
public sealed class SsisScriptCommandReader : ISsisScriptCommandReader
{
    private const string CommandType = "SqlCommand";
    private const string ConnectionType = "SqlConnection";
    /// <summary>
    /// Only value items starting with this prefix are looked up among the `AddWithValue` mappings;
    /// any other item is kept verbatim as a literal.
    /// </summary>
    private const string ParameterPrefix = "@";
    /// <summary>
    /// `Cell` accepts labels of the form F1..Fn only when the scope has no header row.
    /// </summary>
    private const string DefaultColumnPrefix = "F";
    private const char PathSeparator = '.';
    private const char ListSeparator = ',';

    /// <summary>
    /// Consulted only for `INSERT` commands, to turn the target into a known table's qualified
    /// name.
    /// </summary>
    private readonly IEtlSchemaFallbackResolver registry;

    [ImportingConstructor]
    public SsisScriptCommandReader(IEtlSchemaFallbackResolver registry) => this.registry = registry;

    /// <summary>
    /// Returns null when no command is created inside `within`. It returns a result with a null
    /// command and `CommandUnresolved` when there are several commands, when the first constructor
    /// argument cannot be reduced to text, or when that text does not parse.
    /// </summary>
    public SsisScriptCommandReadResult Read(SyntaxNode within, SsisScriptSource script, SsisScriptValueScope scope)
    {
        // The index covers the whole enclosing method, or `within` itself if there is none, so
        // `Database` can find a connection created outside `within`; commands are filtered back to
        // `within`'s span below.
        var method = within.AncestorsAndSelf().OfType<BaseMethodDeclarationSyntax>().FirstOrDefault();
        var index = SsisSyntaxIndex.Of(method ?? within);

        var commands = index.Creations
            .Where(each => within.Span.Contains(each.Node.Span) && SsisCSharpSyntax.Named(each.Node, CommandType))
            .Select(each => each.Node)
            .ToList();
        if (commands.Count == 0)
        {
            return null;
        }
        // The list pattern `[var creation]` requires exactly one command creation, so a second
        // `SqlCommand` in the span also yields `CommandUnresolved`.
        if (commands is not [var creation] || creation.ArgumentList is not { } queryArguments
            || queryArguments.Arguments.Count <= 0
            || Text(queryArguments.Arguments[0].Expression, script) is not { } text
            || Parsed(text) is not var (kind, target, columns, arguments))
        {
            return new SsisScriptCommandReadResult(null, [TestbedScriptInputFileIssue.CommandUnresolved]);
        }

        // Only the method's own parameter mappings: a later method may re-declare a connection or
        // SqlCommand variable of the same name, and the declarations map by name alone.
        var values = Values(within, index, SsisCSharpSyntax.AssignedTo(creation));
        var parameters = new List<TestbedScriptCommandParameter>();
        // `index2` is the value's 0-based position. For `EXEC`, columns is null and mapped stays
        // null; for `INSERT`, `Parsed` guarantees equal counts, so `mappedColumns[index2]` is in
        // range.
        for (var index2 = 0; index2 < arguments.Count; index2++)
        {
            var name = arguments[index2];
            string mapped = null;
            if (columns is { } mappedColumns)
            {
                mapped = mappedColumns[index2];
            }

            TestbedScriptValueSource source;
            // For example, in `VALUES (@a, 'x')` the item `'x'`, quotes included, becomes a
            // literal source without any lookup.
            if (!name.StartsWith(ParameterPrefix, StringComparison.Ordinal))
            {
                source = new TestbedScriptValueSource(TestbedScriptValueSourceKind.Literal) { Value = name };
            }
            else if (values.TryGetValue(name, out var expression))
            {
                source = Source(expression, scope);
            }
            else
            {
                source = new TestbedScriptValueSource(TestbedScriptValueSourceKind.Unresolved);
            }

            parameters.Add(new TestbedScriptCommandParameter(name, index2, mapped, source));
        }

        // The connection is taken from the command's second constructor argument; when that
        // argument is absent, the expression passed is null and `Database` returns null.
        var database = Database(index, queryArguments.Arguments.Skip(1).FirstOrDefault()?.Expression, script);
        string expectedColumns = null;
        if (kind == TestbedScriptCommandKind.Insert)
        {
            // The target is qualified with the resolved database before lookup; expectedColumns
            // stays null when the resolver finds no table.
            expectedColumns = registry.ResolveDdlTable(SsisBulkCopySinkBuilder.Qualified(target, database), database)?.GetQualifiedName();
        }

        var issues = new List<TestbedScriptInputFileIssue>();
        // A single unresolved parameter is enough to report the issue once; fully resolved
        // commands carry an empty issue list.
        if (parameters.Any(parameter => parameter.Source.Kind == TestbedScriptValueSourceKind.Unresolved))
        {
            issues.Add(TestbedScriptInputFileIssue.ParameterUnresolved);
        }
        return new SsisScriptCommandReadResult(
            new TestbedScriptCommand(kind, text, target, expectedColumns, database, parameters),
            issues);
    }

    /// <summary>The worksheet column after <paramref name="first"/>: a letter stands for its 1-based position.</summary>
    public static string ColumnAfter(string first, int index)
    {
        // Reads `first` as a bijective base-26 number and adds the offset. For example, `"Z"` with
        // index 1 gives 26 + 1 = 27, and `"A"` with index 2 gives 1 + 2 = 3.
        var position = first.Aggregate(0, (total, letter) => total * 26 + (char.ToUpperInvariant(letter) - 'A' + 1)) + index;
        var builder = new System.Text.StringBuilder();
        // Each step emits the last letter and shifts: 27 gives `'A'` and then 1, which gives
        // `'A'`, so the result is `"AA"`; 3 gives `"C"`. Index 0 returns `first` in upper case.
        for (; position > 0; position = (position - 1) / 26)
        {
            builder.Insert(0, (char)('A' + (position - 1) % 26));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Accepts a string literal, or an identifier whose script assignment consists only of literal
    /// terms, which are concatenated; anything else, including an assignment with no terms, gives
    /// null.
    /// </summary>
    private static string Text(ExpressionSyntax expression, SsisScriptSource script)
    {
        if (SsisCSharpSyntax.StringValue(expression) is { } literal)
        {
            return literal;
        }
        if (expression is IdentifierNameSyntax name && script.Assignments.TryGetValue(name.Identifier.ValueText, out var resolved)
            && resolved.Terms.Count > 0 && resolved.Terms.All(term => term.Kind == SsisScriptTermKind.Literal))
        {
            return string.Concat(resolved.Terms.Select(term => term.Text));
        }
        return null;
    }

    /// <summary>The target table, its column names, and the parameter names a text's column list maps.</summary>
    private static (TestbedScriptCommandKind Kind, string Target, IReadOnlyList<string> Columns, IReadOnlyList<string> Parameters)? Parsed(string text)
    {
        // Both lists must have the same, non-zero number of items, or the whole command is
        // unresolved. Because neither list may contain `)`, a value like `GETDATE()` makes the
        // pattern fail.
        if (Insert.Match(text) is { Success: true } statement)
        {
            // Brackets are trimmed from the ends only, so `[Name]` becomes `Name`.
            var columns = Split(statement.Groups["columns"].Value).Select(column => column.Trim('[', ']')).ToList();
            var values = Split(statement.Groups["values"].Value);
            return columns.Count == values.Count && values.Count > 0
                ? (TestbedScriptCommandKind.Insert, statement.Groups["target"].Value, columns, values)
                : null;
        }
        if (Exec.Match(text) is { Success: true } execute)
        {
            // For example, `EXEC dbo.p @a = @x, 5` yields the arguments `@x` and `5`; `EXEC`
            // carries no column list.
            var arguments = Split(execute.Groups["values"].Value).Select(ArgumentValue).ToList();
            return (TestbedScriptCommandKind.Exec, execute.Groups["target"].Value, null, arguments);
        }
        return null;
    }

    /// <summary>
    /// Empty items are dropped, so `"a,,b"` gives two items and an empty list gives none. Commas
    /// inside quoted literals still split.
    /// </summary>
    private static List<string> Split(string list) => list.Split(ListSeparator).Select(item => item.Trim()).Where(item => item.Length > 0).ToList();

    /// <summary>An <c>EXEC</c> argument is one value: a named argument carries it after <c>=</c>.</summary>
    private static string ArgumentValue(string argument)
    {
        // Only the first `=` separates a name from its value; an argument without one is returned
        // unchanged.
        var separator = argument.IndexOf('=', StringComparison.Ordinal);
        return separator < 0 ? argument : argument[(separator + 1)..].Trim();
    }

    /// <summary>The parameter mappings of one command: the first value assigned to each parameter name.</summary>
    private static Dictionary<string, ExpressionSyntax> Values(SyntaxNode within, SsisSyntaxIndex index, string command)
    {
        // Names compare case-insensitively, and `TryAdd` keeps the first value seen for each name.
        // With no command variable, the dictionary stays empty and every `@` parameter ends up
        // `Unresolved`.
        var values = new Dictionary<string, ExpressionSyntax>(StringComparer.OrdinalIgnoreCase);
        if (command is null)
        {
            return values;
        }
        foreach (var call in index.Invocations.Where(call => within.Span.Contains(call.Span)))
        {
            // <c>command.Parameters.AddWithValue("@foo", value)</c>, the <c>@foo</c> name first.
            if (call.Expression is MemberAccessExpressionSyntax
                {
                    Name.Identifier.Text: "AddWithValue",
                    Expression: MemberAccessExpressionSyntax { Name.Identifier.Text: "Parameters", Expression: IdentifierNameSyntax receiver },
                } && receiver.Identifier.ValueText == command
                && call.ArgumentList is { Arguments.Count: 2 } arguments
                && SsisCSharpSyntax.StringValue(arguments.Arguments[0]) is { } name)
            {
                // Only calls with exactly two arguments, whose receiver is the command's variable
                // name and whose first argument is a string, are recorded.
                values.TryAdd(name, arguments.Arguments[1].Expression);
            }
        }
        return values;
    }

    /// <summary>The database of the only connection created and assigned to the variable the command uses.</summary>
    private static string Database(SsisSyntaxIndex index, ExpressionSyntax connection, SsisScriptSource script)
    {
        // Only a variable reference is followed; a connection constructed inline in the argument
        // yields null.
        if (connection is not IdentifierNameSyntax variable)
        {
            return null;
        }
        // The whole method is searched, not just `within`. Exactly one creation of that variable
        // with a first argument is required; a second assignment or a parameterless constructor
        // gives null.
        var created = index.Creations
            .Where(each => SsisCSharpSyntax.Named(each.Node, ConnectionType) && SsisCSharpSyntax.AssignedTo(each.Node) == variable.Identifier.ValueText)
            .Select(each => each.Node.ArgumentList?.Arguments.FirstOrDefault()?.Expression)
            .ToList();
        if (created is not [{ } argument])
        {
            return null;
        }
        if (SsisCSharpSyntax.StringValue(argument) is { } literal)
        {
            // A literal connection string is wrapped as a single literal term, so both branches
            // share `DatabaseOf`.
            return SsisBulkCopySinkBuilder.DatabaseOf([SsisScriptTerm.Literal(literal)]);
        }
        if (argument is IdentifierNameSyntax assigned && script.Assignments.TryGetValue(assigned.Identifier.ValueText, out var value))
        {
            return SsisBulkCopySinkBuilder.DatabaseOf(value.Terms);
        }
        return null;
    }

    /// <summary>What one parameter value is, with the C# conversions around it stripped.</summary>
    private static TestbedScriptValueSource Source(ExpressionSyntax value, SsisScriptValueScope scope)
    {
        // Checks run in a fixed order: string constant, file or subfolder variable, regex group,
        // reader cell, then JSON member, and the first match wins. The fallback records the
        // original, unstripped expression text.
        var expression = Converted(value);
        if (SsisCSharpSyntax.StringValue(expression) is { } constant)
        {
            return new TestbedScriptValueSource(TestbedScriptValueSourceKind.Literal) { Value = constant };
        }
        if (SsisScriptNameConditionReader.NamedVariable(expression) is { } path)
        {
            if (path == scope.FileVariable)
            {
                return new TestbedScriptValueSource(TestbedScriptValueSourceKind.FileName);
            }
            if (path == scope.SubfolderVariable)
            {
                return new TestbedScriptValueSource(TestbedScriptValueSourceKind.SubfolderName);
            }
        }
        if (Group(expression, scope.MatchVariable) is { } group)
        {
            return new TestbedScriptValueSource(TestbedScriptValueSourceKind.FileNameGroup) { Group = group };
        }
        if (Cell(expression, scope.RowVariable, scope.HeaderRow) is { } column)
        {
            // With a known first column the cell names its worksheet column; without one only the index counts.
            string name = null;
            if (scope.FirstColumn is { } first)
            {
                name = ColumnAfter(first, column);
            }
            return new TestbedScriptValueSource(TestbedScriptValueSourceKind.Cell) { Column = name, Index = column };
        }
        // The CLR type comes from the first scope member with exactly this path; it is null when
        // nothing matches or no members are known.
        if (scope.JsonVariable is { } content && MemberPath(expression, content) is { } member)
        {
            return new TestbedScriptValueSource(TestbedScriptValueSourceKind.Json)
            {
                Path = member,
                ClrType = scope.JsonMembers?.FirstOrDefault(each => each.Path == member)?.ClrType,
            };
        }
        return new TestbedScriptValueSource(TestbedScriptValueSourceKind.Unresolved) { Expression = value.ToString() };
    }

    /// <summary>The value with conversions and their coalescing stripped.</summary>
    public static ExpressionSyntax Converted(ExpressionSyntax value)
    {
        // Layers are peeled from the outside in until none matches. For example,
        // `(string)(Convert.ToString(row[2]) ?? "")` goes through the cast, the parentheses, the
        // coalesce's left side and the conversion, giving `row[2]`.
        while (true)
        {
            switch (value)
            {
                case ParenthesizedExpressionSyntax { Expression: var inner }:
                    value = inner;
                    continue;
                case CastExpressionSyntax { Expression: var inner }:
                    value = inner;
                    continue;
                // Only the left operand is kept; the fallback value is discarded.
                case BinaryExpressionSyntax coalesce when coalesce.IsKind(SyntaxKind.CoalesceExpression):
                    value = coalesce.Left;
                    continue;
                // Any single-argument member starting with `To`, on a receiver whose rightmost
                // name is `Convert`, counts as a conversion.
                case InvocationExpressionSyntax { ArgumentList.Arguments.Count: 1 } conversion
                    when conversion.Expression is MemberAccessExpressionSyntax member && member.Name.Identifier.Text.StartsWith("To", StringComparison.Ordinal)
                         && SsisCSharpSyntax.RightmostName(member.Expression) == "Convert":
                    value = conversion.ArgumentList.Arguments[0].Expression;
                    continue;
                // `x?.ToString()` reduces to `x`.
                case ConditionalAccessExpressionSyntax
                {
                    WhenNotNull: InvocationExpressionSyntax { ArgumentList.Arguments: [] } invocation,
                } conditional
                    when invocation.Expression is MemberBindingExpressionSyntax { Name.Identifier.Text: "ToString" }:
                    value = conditional.Expression;
                    continue;
                // `x.ToString()` reduces to `x`.
                case InvocationExpressionSyntax
                {
                    ArgumentList.Arguments: [], Expression: MemberAccessExpressionSyntax { Name.Identifier.Text: "ToString" } rendered,
                }:
                    value = rendered.Expression;
                    continue;
                default:
                    return value;
            }
        }
    }

    /// <summary><c>match.Groups[n].Value</c>: the group number <c>n</c>.</summary>
    private static int? Group(ExpressionSyntax value, string match)
    {
        // Only an int literal index counts, so `m.Groups["name"].Value` or `m.Groups[i].Value`
        // returns null, as does any expression when the scope has no match variable.
        if (match is not null
            && value is MemberAccessExpressionSyntax
            {
                Name.Identifier.Text: "Value",
                Expression: ElementAccessExpressionSyntax
                {
                    Expression: MemberAccessExpressionSyntax { Name.Identifier.Text: "Groups", Expression: IdentifierNameSyntax name },
                    ArgumentList.Arguments: [{ Expression: LiteralExpressionSyntax { Token.Value: int number } literal }],
                },
            }
            && name.Identifier.ValueText == match && literal.IsKind(SyntaxKind.NumericLiteralExpression))
        {
            return number;
        }
        return null;
    }

    /// <summary><c>reader[n]</c>, or without a header <c>reader["Fn"]</c>: the 0-based cell index.</summary>
    public static int? Cell(ExpressionSyntax value, string rowVariable, bool headerRow)
    {
        ExpressionSyntax index;
        // The indexer must be applied directly to the identifier named by `rowVariable`, with
        // exactly one argument.
        if (rowVariable is null || value is not ElementAccessExpressionSyntax { Expression: IdentifierNameSyntax { Identifier.ValueText: var reader } access, ArgumentList.Arguments: [{ Expression: var argument }] }
            || reader != rowVariable)
        {
            return null;
        }
        index = argument;
        // An integer literal is taken as the 0-based index whether or not there is a header row.
        if (index is LiteralExpressionSyntax { Token.Value: int number } && index.IsKind(SyntaxKind.NumericLiteralExpression))
        {
            return number;
        }
        // For example, `reader["F3"]` and `reader["f3"]` give 2. `"F0"` is rejected by the
        // positive check, and `NumberStyles.None` rejects signs and spaces such as `"F 3"`.
        if (!headerRow && SsisCSharpSyntax.StringValue(index) is { } label && label.StartsWith(DefaultColumnPrefix, StringComparison.OrdinalIgnoreCase)
            && int.TryParse(label[DefaultColumnPrefix.Length..], NumberStyles.None, CultureInfo.InvariantCulture, out var counted) && counted > 0)
        {
            // Worksheet readers without a header name the columns F1..Fn.
            return counted - 1;
        }
        return null;
    }

    /// <summary><c>document.a.b</c>: the dotted path the expression reads from the document variable.</summary>
    private static string MemberPath(ExpressionSyntax value, string document)
    {
        // Names are inserted at the front while walking inward, so `doc.a.b` yields `a`, `b` and
        // then `"a.b"`.
        var path = new List<string>();
        var current = value;
        while (current is MemberAccessExpressionSyntax member && current.IsKind(SyntaxKind.SimpleMemberAccessExpression))
        {
            path.Insert(0, member.Name.Identifier.ValueText);
            current = member.Expression;
        }

        // A bare document variable with no member, or a chain ending in something other than that
        // identifier (an indexer or conditional access, for instance), gives null.
        if (path.Count == 0 || current is not IdentifierNameSyntax root || root.Identifier.ValueText != document)
        {
            return null;
        }
        return string.Join(PathSeparator, path);
    }

    /// <summary>
    /// Anchored to the whole text: optional `INTO`, a target without spaces or parentheses, then
    /// parenthesised column and value lists that contain no `)`, with an optional trailing
    /// semicolon.
    /// </summary>
    private static readonly Regex Insert = new(
        @"^\s*INSERT\s+(?:INTO\s+)?(?<target>[^\s(]+)\s*\((?<columns>[^)]*)\)\s*VALUES\s*\((?<values>[^)]*)\)\s*;?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// The target runs up to whitespace, a semicolon or a comma. The values take the rest lazily
    /// before an optional final semicolon, so a bare `EXEC p` has no arguments.
    /// </summary>
    private static readonly Regex Exec = new(
        @"^\s*EXEC(?:UTE)?\s+(?<target>[^\s;,]+)\s*(?<values>[^;]*?)\s*;?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.CultureInvariant);
}
