using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed.Models;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Reads the T-SQL read of a JSON source into one <see cref="TestbedJsonSource"/> per OPENJSON
/// level. An OPENJSON over the <c>BulkColumn</c> of an OPENROWSET BULK is a file source; an
/// OPENJSON over a column another source loads <c>AS JSON</c> is nested under that source.
/// </summary>
[Export(typeof(ITSqlJsonFileSourceReader))]
public sealed class TSqlJsonFileSourceReader : ITSqlJsonFileSourceReader
{
    /// <summary>The column an OPENROWSET BULK read is named by.</summary>
    public const string BulkColumn = "BulkColumn";

    const string UnnamedAlias = "openjson";
    const string IdentitySeparator = "$";

    /// <summary>
    /// Accepts an optional lax or strict mode, then "$" followed by one or more dotted plain
    /// identifiers. Array indexes and quoted members do not match.
    /// </summary>
    static readonly Regex MemberPath = new(
        @"^(?:(?:lax|strict)\s+)?\$(?:\.[A-Za-z_][A-Za-z0-9_]*)+$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    readonly ITSqlJsonColumnTyper typer;

    [ImportingConstructor]
    public TSqlJsonFileSourceReader(ITSqlJsonColumnTyper typer)
    {
        this.typer = typer;
    }

    public IReadOnlyList<TestbedJsonSource> Read(
        TSqlJsonFileScope scope,
        TSqlJsonColumnTypeContext typing)
    {
        // With no bulk reads there can be no file source, and so no nested source either.
        if (scope.BulkReads.Count == 0)
        {
            return Array.Empty<TestbedJsonSource>();
        }

        var view = scope.View;
        var files = OwnBulkReads(scope);
        var sources = new List<SourceBuilder>();

        // The OPENJSON calls that read a bulk-loaded file directly.
        foreach (var call in scope.OpenJsonCalls)
        {
            var input = InputColumn(call);
            if (input is not { } read || !string.Equals(read.Column, BulkColumn, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            if (BulkReadOf(read.Qualifier, files) is not { } file)
            {
                continue;
            }

            // A call without a correlation name gets this fixed alias, which also becomes the
            // suffix of its identity.
            var alias = UnnamedAlias;
            if (CorrelationName(call.Call) is { Length: > 0 } correlation)
            {
                alias = correlation;
            }

            // The file's issues are copied so that each source over the same file collects its own
            // issues without changing the others.
            var issues = new List<TestbedJsonSourceIssue>(file.Issues);

            var rootPath = RootPath(call.Call, issues);
            var columns = Columns(call.Call, issues, typing);

            sources.Add(new SourceBuilder(
                Identity(view, alias),
                alias,
                file.Path,
                file.Option,
                rootPath,
                parentObject: null,
                parentColumn: null,
                issues) { Columns = columns });
        }

        // Nested sources are added after all file sources, because a nested call needs its parent
        // source to exist already.
        AddNestedSources(view, scope.OpenJsonCalls, sources, typing);
        // Conversions are applied after nesting so that columns of nested sources can also be
        // converted.
        AddNumberConversions(scope.StrictConversions, sources, typing);

        // The projection is worked out last, because a star expands to the columns as they stand
        // after nesting and conversions.
        var projection = Projection(scope.Select, sources);

        // A source that nothing projects from gets null for its projection.
        return sources.Select(source => source.Build(
            view,
            projection.GetValueOrDefault(source.Alias))).ToList();
    }

    /// <summary>
    /// The source and option of one OPENROWSET BULK, looked up by the qualifier the OPENJSON
    /// input names it by; an unqualified input reads the only one, if there is only one.
    /// </summary>
    static (string? Path, string? Option, List<TestbedJsonSourceIssue> Issues)? BulkReadOf(
        string qualifier,
        Dictionary<string, (string? Path, string? Option, List<TestbedJsonSourceIssue> Issues)> files)
    {
        if (qualifier.Length == 0)
        {
            // An unqualified input is ambiguous when there are several bulk reads, so it yields
            // null and the call is skipped.
            return files.Count == 1 ? files.Values.Single() : null;
        }

        return files.TryGetValue(qualifier, out var file) ? file : null;
    }

    /// <summary>
    /// The object identity of a source: the view identity with the suffix appended, inside
    /// the view's closing bracket when it has one.
    /// </summary>
    static string Identity(string view, string suffix)
    {
        if (view.EndsWith("]", StringComparison.Ordinal))
        {
            // Example: view "[dbo].[v]" with suffix "a" gives "[dbo].[v$a]". A view without a
            // closing bracket gets the suffix appended after "$".
            return view[..^1] + IdentitySeparator + suffix + "]";
        }

        return view + IdentitySeparator + suffix;
    }

    /// <summary>
    /// The name a relation is correlated to a query by, stripped of its delimiters, or an
    /// empty string when it has none.
    /// </summary>
    public static string CorrelationName(SqlTableFactor factor)
    {
        // An alias that is present but has no name is treated the same as no alias.
        if (factor.GetOption<SqlAsCorrelationName>() is not { CorrelationName.HasValue: true } name)
        {
            return string.Empty;
        }

        return CommonUtils.StripIdentifierDelimiters(name.CorrelationName.Value.GetName(NameFormat.Original));
    }

    /// <summary>
    /// The column the OPENJSON takes its text from: the first qualified column it reads, or —
    /// when none is qualified — an unqualified <c>BulkColumn</c>.
    /// </summary>
    static (string Qualifier, string Column)? InputColumn(TSqlOpenJsonCall call)
    {
        if (call.Input is not { } input)
        {
            return null;
        }

        // When the input is itself a qualified name, only that name is considered, not the other
        // qualified names read in the call.
        IEnumerable<SqlQualifiedNameExprBase> qualified = call.QualifiedReads;
        if (input is SqlQualifiedNameExprBase tag)
        {
            qualified = new[] { tag };
        }

        foreach (var name in qualified)
        {
            var qualifier = name.GetLeftPart()?.GetName(NameFormat.Original);
            var column = name.GetRightPart()?.GetName(NameFormat.Original);
            if (!string.IsNullOrEmpty(qualifier) && !string.IsNullOrEmpty(column))
            {
                return (CommonUtils.StripIdentifierDelimiters(qualifier!), CommonUtils.StripIdentifierDelimiters(column!));
            }
        }

        // If no qualified column is found, an unqualified BulkColumn can still be the input itself
        // or any name the call reads. Any other name gives null.
        var name2 = (input as ISqlName)?.GetName(NameFormat.Original)
            ?? call.Names.Select(name => name.GetName(NameFormat.Original))
                .FirstOrDefault(name => string.Equals(CommonUtils.StripIdentifierDelimiters(name ?? string.Empty), BulkColumn, StringComparison.OrdinalIgnoreCase));

        return name2 is { } text && string.Equals(CommonUtils.StripIdentifierDelimiters(text), BulkColumn, StringComparison.OrdinalIgnoreCase)
            ? (string.Empty, BulkColumn)
            : null;
    }

    static string? RootPath(SqlTableValuedFunctionCall call, List<TestbedJsonSourceIssue> issues)
    {
        // The first argument is the JSON text. The second, when present, is the root path.
        var arguments = call.ArgumentList?.Arguments.Skip(1);
        if (arguments?.FirstOrDefault() is not SqlArgument { Expr: { } expression })
        {
            return null;
        }

        if (Literal(expression) is { } text)
        {
            return text;
        }

        issues.Add(TestbedJsonSourceIssue.RootPathUnresolved);
        return null;
    }

    static string? Literal(SqlExpr expression)
    {
        if (expression is not SqlLiteralExpr { Literal: { } literal })
        {
            return null;
        }

        var text = literal.Text.Trim();
        if (text.StartsWith("N'", StringComparison.OrdinalIgnoreCase))
        {
            // Only the N is dropped here, and the quotes are checked next. Doubled quotes are then
            // unescaped, so 'it''s' gives it's. Text that is not quoted gives null.
            text = text[1..];
        }

        return text.Length >= 2 && text[0] == '\'' && text[^1] == '\''
            ? text[1..^1].Replace("''", "'", StringComparison.Ordinal)
            : null;
    }

    /// <summary>
    /// The columns of the enclosing query's projection over each source that projects from it,
    /// keyed by the source's alias: a qualified star projects every column not loaded as JSON,
    /// a qualified column projects itself under its alias. Anything else maps to nothing.
    /// </summary>
    static Dictionary<string, List<TestbedJsonProjection>> Projection(
        SqlSelectBody select,
        List<SourceBuilder> sources)
    {
        // Sources without an alias cannot be named by the projection. When aliases repeat, the
        // first source wins.
        var by = sources
            .Where(source => source.Alias.Length > 0)
            .GroupBy(source => source.Alias, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.First(), StringComparer.OrdinalIgnoreCase);

        var projection = new Dictionary<string, List<TestbedJsonProjection>>(StringComparer.OrdinalIgnoreCase);

        foreach (var column in select.Columns)
        {
            string? alias = null;
            var expression = column;
            if (column is SqlExprAliasBase aliased)
            {
                alias = CommonUtils.StripIdentifierDelimiters(aliased.GetAliasName());
                expression = aliased.GetExpression();
            }

            if (StarQualifier(expression) is { } star && by.TryGetValue(star, out var built))
            {
                // Columns from a star and explicit columns accumulate in select order. A star
                // expands only to columns not loaded AS JSON.
                projection.TryAdd(built.Alias, new());
                projection[built.Alias].AddRange(built.Columns
                    .Where(column => !column.AsJson)
                    .Select(column => new TestbedJsonProjection(column.Name, column.Name)));
            }
            else if (expression is SqlQualifiedNameExprBase { } qualified &&
                qualified.GetLeftPart()?.GetName(NameFormat.Original) is { } name &&
                by.TryGetValue(CommonUtils.StripIdentifierDelimiters(name), out var source) &&
                qualified.GetRightPart()?.GetName(NameFormat.Original) is { } column2)
            {
                var column3 = CommonUtils.StripIdentifierDelimiters(column2);

                projection.TryAdd(source.Alias, new());
                // The output name is the select alias when there is one, otherwise the column name
                // itself.
                projection[source.Alias].Add(new(alias ?? column3, column3));
            }
        }

        return projection;
    }

    /// <summary>
    /// The alias's qualifier a star names, if the projected column is a qualified star.
    /// </summary>
    static string? StarQualifier(SqlExpr expression)
    {
        if (expression is SqlQualifiedNameExprBase qualified &&
            qualified.GetRightPart()?.GetName(NameFormat.Original) == "*" &&
            qualified.GetLeftPart()?.GetName(NameFormat.Original) is { Length: > 0 } left)
        {
            return CommonUtils.StripIdentifierDelimiters(left);
        }

        return expression is SqlQualifiedAsterisk { } asterisk &&
            LastQualifier(asterisk)?.Ident.Text is { Length: > 0 } text
                ? CommonUtils.StripIdentifierDelimiters(text)
                : null;
    }

    static SqlAsteriskedIdentifier? LastQualifier(SqlQualifiedAsterisk asterisk)
    {
        if (asterisk.QualifiedAsterisk.Value1?.AsteriskedIdent is not { } identifier)
        {
            return null;
        }

        // The last period-separated part is the one that comes directly before the star.
        return identifier.PeriodAsterisked.LastOrDefault()?.AsteriskedIdenfitier ??
            identifier.AsteristkedIdentifier;
    }

    /// <summary>
    /// The BULK reads of the statement, keyed by their correlation name (empty when they
    /// have none), each with its literal path, its <c>SINGLE_</c> option and its issues.
    /// </summary>
    static Dictionary<string, (string? Path, string? Option, List<TestbedJsonSourceIssue> Issues)> OwnBulkReads(
        TSqlJsonFileScope scope)
    {
        var files = new Dictionary<string, (string? Path, string? Option, List<TestbedJsonSourceIssue> Issues)>(
            StringComparer.OrdinalIgnoreCase);

        foreach (var open in scope.BulkReads)
        {
            var issues = new List<TestbedJsonSourceIssue>();

            // A path that is not a literal is kept as null and reported on every source that reads
            // this file.
            var path = Literal(open.Path);
            if (path is null)
            {
                issues.Add(TestbedJsonSourceIssue.FilePathUnresolved);
            }

            var option = open.BulkOptions
                .Select(value => value.Name.GetName(NameFormat.Original))
                .FirstOrDefault(name => name?.StartsWith("SINGLE_", StringComparison.OrdinalIgnoreCase) ?? false)
                ?.ToUpperInvariant();

            // Bulk reads that share a correlation name, or that both have none, keep only the
            // first.
            files.TryAdd(CorrelationName(open), (path, option, issues));
        }

        return files;
    }

    void AddNestedSources(
        string view,
        List<TSqlOpenJsonCall> calls,
        List<SourceBuilder> sources,
        TSqlJsonColumnTypeContext typing)
    {
        // A nested OPENJSON takes its input from a column an outer source loads AS JSON.
        // Each pass claims the calls whose parent is already known, until none is added.
        var claimed = new HashSet<TSqlOpenJsonCall>(ReferenceEqualityComparer.Instance);
        bool grew;

        // This repeats until a pass adds nothing, so a chain of nested OPENJSON calls resolves
        // whatever order the calls are listed in. It ends because every pass that continues has
        // claimed at least one more call, and a claimed call is never revisited.
        do
        {
            grew = false;

            foreach (var call in calls.Where(call => !claimed.Contains(call)))
            {
                // A call is only taken once the source it reads from is known and loads that
                // column AS JSON. Until then it waits for a later pass.
                if (InputColumn(call) is not { } input ||
                    sources.FirstOrDefault(source =>
                        string.Equals(source.Alias, input.Qualifier, StringComparison.OrdinalIgnoreCase) &&
                        source.Columns.Any(column => column.AsJson &&
                            string.Equals(column.Name, input.Column, StringComparison.OrdinalIgnoreCase))) is not { } parent)
                {
                    continue;
                }

                claimed.Add(call);
                grew = true;

                var parentColumn = parent.Columns.First(column => string.Equals(
                    column.Name,
                    input.Column,
                    StringComparison.OrdinalIgnoreCase)).Name;
                // The parent's own spelling of the column goes into the identity, not the spelling
                // the input used.
                var identity = Identity(view, parent.Alias + IdentitySeparator + parentColumn);

                var issues = new List<TestbedJsonSourceIssue>();
                var rootPath = RootPath(call.Call, issues);
                var columns = Columns(call.Call, issues, typing);

                // The identity is built from the parent's alias and column, so every call over the
                // same parent column maps to one identity and is merged into the first source.
                if (sources.FirstOrDefault(source => string.Equals(source.Object, identity, StringComparison.OrdinalIgnoreCase)) is { } sibling)
                {
                    // Another OPENJSON over the same parent column merges into the same source.
                    sibling.Merge(columns, issues);
                }
                else
                {
                    sources.Add(new SourceBuilder(identity, CorrelationName(call.Call), null, null, rootPath, parent.Object, parentColumn, issues)
                    {
                        Columns = columns,
                    });
                }
            }
        } while (grew);
    }

    /// <summary>
    /// The enclosing query's strict numeric conversions of a source's string column, recorded
    /// on that column.
    /// </summary>
    void AddNumberConversions(
        List<TSqlStrictConversion> conversions,
        List<SourceBuilder> sources,
        TSqlJsonColumnTypeContext typing)
    {
        foreach (var conversion in conversions)
        {
            if (conversion.Qualifier is not { } qualifier ||
                conversion.Operand.GetRightPart()?.GetName(NameFormat.Original) is not { } name ||
                sources.FirstOrDefault(source => string.Equals(source.Alias, qualifier, StringComparison.OrdinalIgnoreCase)) is not { } source)
            {
                continue;
            }

            var index = source.Columns.FindIndex(column => string.Equals(
                column.Name,
                CommonUtils.StripIdentifierDelimiters(name),
                StringComparison.OrdinalIgnoreCase));
            // Only string columns that are not loaded AS JSON take a numeric conversion.
            if (index < 0 || source.Columns[index] is not { IsString: true, AsJson: false } column)
            {
                continue;
            }

            // Targets the typer cannot map to a numeric conversion are ignored.
            if (typer.NumberConversion(conversion.Target, typing) is not { } recorded)
            {
                continue;
            }

            // A column read under two conversions in one statement keeps the stricter.
            if (column.ConvertedTo is { } have && !IsStricter(recorded, have))
            {
                continue;
            }

            source.Columns[index] = column with { ConvertedTo = recorded };
        }
    }

    static bool IsStricter(TestbedJsonConversion candidate, TestbedJsonConversion recorded)
    {
        // An integer target is always stricter than a non-integer one, whatever the widths.
        if (candidate.IsInteger != recorded.IsInteger)
        {
            return candidate.IsInteger;
        }

        if (candidate.IsInteger)
        {
            return IntegerWidth(candidate) < IntegerWidth(recorded);
        }

        // A candidate with no precision never replaces a recorded conversion. A recorded
        // conversion with no precision is replaced by any candidate that has one.
        if (candidate.Precision is not { } digits)
        {
            return false;
        }

        if (recorded.Precision is not { } have)
        {
            return true;
        }

        // This compares the digits left of the point, precision minus scale. For example,
        // decimal(10,2) keeps 8 and decimal(18,4) keeps 14, so decimal(10,2) is the stricter one.
        // A missing scale counts as 0.
        return digits - candidate.Scale.GetValueOrDefault() < have - recorded.Scale.GetValueOrDefault();
    }

    /// <summary>
    /// A missing bound lifts the subtraction to null, so an open range counts as unbounded and is
    /// never narrower than a bounded one. For example, High 32767 and Low -32768 give 65535.
    /// </summary>
    static decimal IntegerWidth(TestbedJsonConversion conversion) =>
        (decimal?)conversion.IntegerHigh - conversion.IntegerLow ?? decimal.MaxValue;

    /// <summary>
    /// The OPENJSON's own <c>WITH</c> clause as the testbed's columns, typed from the
    /// declared table hints.
    /// </summary>
    List<TestbedJsonColumn> Columns(
        SqlTableValuedFunctionCall call,
        List<TestbedJsonSourceIssue> issues,
        TSqlJsonColumnTypeContext typing)
    {
        List<TestbedJsonColumn> columns = new();

        // An OPENJSON without a WITH clause yields no columns.
        if (call.GetOption<TSqlWithTableHintClause>()?.TableHints is not TSqlCommaSeparatedTableHints hints)
        {
            return columns;
        }

        foreach (var hint in hints.TableHints)
        {
            var (name, type, path, json) = Declared(hint);
            if (string.IsNullOrEmpty(name))
            {
                continue;
            }

            name = CommonUtils.StripIdentifierDelimiters(name!);

            // The declared name is the default path.
            path ??= "$." + name;

            // This issue is recorded at most once per call, however many columns fail.
            if (!MemberPath.IsMatch(path) && !issues.Contains(TestbedJsonSourceIssue.ColumnPathUnsupported))
            {
                issues.Add(TestbedJsonSourceIssue.ColumnPathUnsupported);
            }

            columns.Add(typer.Column(name, path, type, json, typing));
        }

        return columns;
    }

    static (string? Name, SqlDataType? Type, string? Path, bool Json) Declared(object hint) => hint switch
    {
        TSqlColumnDefinitionTableHint column => (
            column.ColumnName.GetName(NameFormat.Original),
            column.DataType,
            null,
            false),
        TSqlColumnJsonPathHint column => (
            (column.ColumnName as ISqlName)?.GetName(NameFormat.Original),
            column.ColumnType,
            column.Path.HasValue
                ? Literal(column.Path.Value) ?? string.Empty
                : null,
            column.Aas.HasValue && column.Json.HasValue),
        _ => (null, null, null, false),
    };

    /// <summary>
    /// One JSON file source under construction: its projection is added once the whole
    /// query is walked.
    /// </summary>
    sealed class SourceBuilder
    {
        public SourceBuilder(
            string identity,
            string alias,
            string? filePath,
            string? fileOption,
            string? rootPath,
            string? parentObject,
            string? parentColumn,
            List<TestbedJsonSourceIssue> issues)
        {
            this.filePath = filePath;
            this.fileOption = fileOption;
            this.rootPath = rootPath;
            this.parentObject = parentObject;
            this.parentColumn = parentColumn;
            this.issues = issues;

            Object = identity;
            Alias = alias;
            Columns = new List<TestbedJsonColumn>();
        }

        public string Object { get; }

        public string Alias { get; }

        public List<TestbedJsonColumn> Columns { get; init; }

        readonly string? filePath;
        readonly string? fileOption;
        readonly string? rootPath;
        readonly string? parentObject;
        readonly string? parentColumn;
        readonly List<TestbedJsonSourceIssue> issues;

        /// <summary>
        /// Another occurrence of the same source: adds the columns not yet known by name and
        /// the issues not yet recorded.
        /// </summary>
        public void Merge(
            IEnumerable<TestbedJsonColumn> columns,
            IEnumerable<TestbedJsonSourceIssue> moreIssues)
        {
            // Columns are matched by name without regard to case, and the first definition is
            // kept.
            foreach (var column in columns.Where(column => !Columns.Any(known =>
                string.Equals(known.Name, column.Name, StringComparison.OrdinalIgnoreCase))))
            {
                Columns.Add(column);
            }

            issues.AddRange(moreIssues.Where(issue => !issues.Contains(issue)));
        }

        public TestbedJsonSource Build(
            string view,
            IReadOnlyList<TestbedJsonProjection>? projection)
        {
            IReadOnlyList<TestbedJsonProjection>? projected = null;
            // An empty projection is reported as null, not as an empty list.
            if (projection is { Count: > 0 })
            {
                projected = projection;
            }

            List<TestbedJsonSourceIssue>? distinct = null;
            // Duplicate issues are removed when the source is built, and a source with no issues
            // gets null.
            if (issues.Count > 0)
            {
                distinct = [.. issues.Distinct()];
            }

            return new TestbedJsonSource(
                Object,
                view,
                Alias,
                filePath,
                fileOption,
                rootPath,
                parentObject,
                parentColumn,
                Columns,
                projected,
                distinct);
        }
    }
}
