namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Builds <see cref="TestbedHttpSink"/> from a deserialized script: the destination (the step's bulk copy, resolved against the DDL tables), the column mapping, and the class
/// of those columns
/// </summary>
[Export(typeof(ISsisBulkCopySinkBuilder))]
public sealed class SsisBulkCopySinkBuilder : ISsisBulkCopySinkBuilder
{
    /// <summary>
    /// The not-a-literal character inside an assembled connection string: where a term is an expression, so a matched name containing it is not a literal name
    /// </summary>
    private const char NotLiteral = '\u0001';
    private static readonly Regex Catalog = new Regex(@"(?:^|;)\s*(?:Initial\s+Catalog|Database)\s*=\s*(?<name>[^;]*?)\s*(?:;|$)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private readonly IEtlSchemaFallbackResolver registry;
    private readonly ISsisAnswerClassReader answerClasses;

    /// <summary>
    /// Builds off this DDL registry for the name a destination literal resolves under, and this reader for the class its mapped columns are declared with
    /// </summary>
    [ImportingConstructor]
    public SsisBulkCopySinkBuilder(IEtlSchemaFallbackResolver registry, ISsisAnswerClassReader answerClasses)
    {
        this.registry = registry;
        this.answerClasses = answerClasses;
    }

    /// <inheritdoc />
    public TestbedHttpSink? Build(SsisScriptSource script, int calls, SsisScriptTrees trees)
    {
        if (script.BulkCopies.Count == 0)
        {
            return null;
        }
        // Several bulk copies, or more than one call, leave the destination undecided, so the sink
        // carries only the ambiguity issue with no table, database or fields.
        if (script.BulkCopies.Count > 1 || calls > 1)
        {
            return new TestbedHttpSink(null, null, null, Array.Empty<TestbedHttpSinkField>(), new[] { TestbedHttpSinkIssue.Ambiguous });
        }
        var bulkCopy = script.BulkCopies[0];
        var rows = answerClasses.Read(trees, bulkCopy.Variable);
        var issues = new List<TestbedHttpSinkIssue>();
        // The database is read first because a two-part destination name is qualified with it
        // before the DDL lookup.
        var database = DatabaseOf(bulkCopy.Connection);
        var table = LiteralOf(bulkCopy.DestinationTable);
        string? resolved = null;
        if (table == null)
        {
            issues.Add(TestbedHttpSinkIssue.TableUnresolved);
        }
        else
        {
            // Only a fully literal destination is looked up; the sink reports the registry's
            // qualified name, while the raw expression is kept alongside it.
            resolved = registry.ResolveDdlTable(Qualified(table, database), database)?.GetQualifiedName();
            if (resolved == null)
            {
                issues.Add(TestbedHttpSinkIssue.TableNotInRegistry);
            }
        }
        // An empty mapping list differs from an absent one: empty is its own issue, while absent
        // or any unreadable entry counts as unrecognized columns.
        if (bulkCopy.Mappings != null && bulkCopy.Mappings.Count == 0)
        {
            issues.Add(TestbedHttpSinkIssue.MappingOrdinal);
        }
        else if (bulkCopy.Mappings == null || !bulkCopy.Mappings.All(IsRead))
        {
            issues.Add(TestbedHttpSinkIssue.MappingUnresolved);
        }
        // Unreadable mappings are dropped from the fields, so the field list can be shorter than
        // the mapping list.
        return new TestbedHttpSink(resolved, bulkCopy.DestinationTable?.Expression, database, [.. (bulkCopy.Mappings?.Select(Field).OfType<TestbedHttpSinkField>().Select(rows.Typed) ?? Array.Empty<TestbedHttpSinkField>())], NullWhenEmpty(issues))
        {
            ClrClass = rows.Name,
            ClrIssues = Issues(rows),
        };
    }

    private static List<TestbedHttpClrIssue>? Issues(SsisAnswerClass rows)
    {
        return rows.Issue is { } issue ? new List<TestbedHttpClrIssue> { issue } : null;
    }

    private static List<TestbedHttpSinkIssue>? NullWhenEmpty(List<TestbedHttpSinkIssue> issues)
    {
        return issues.Count == 0 ? null : issues;
    }

    private static bool IsRead(SsisScriptColumnMapping mapping)
    {
        return Field(mapping) != null;
    }

    private static TestbedHttpSinkField? Field(SsisScriptColumnMapping mapping)
    {
        // Mappings set inside a loop, or with an empty source or destination, cannot be tied to
        // one fixed column pair.
        return mapping is { InLoop: false, Source.Length: > 0, Destination.Length: > 0 } ? new TestbedHttpSinkField(mapping.Source, mapping.Destination) : null;
    }

    private static string? LiteralOf(SsisScriptValue? value)
    {
        // A single non-literal term makes the whole name unknown, since its text at run time
        // cannot be fixed.
        if (value == null || value.Terms.Count == 0 || value.Terms.Any(term => term.Kind != SsisScriptTermKind.Literal))
        {
            return null;
        }
        var text = string.Concat(value.Terms.Select(term => term.Text)).Trim();
        return text.Length == 0 ? null : text;
    }

    /// <summary>
    /// The database a connection assembles to, if it names one as plain literal text: the initial catalog (or database) clause, with a clause whose name is an expression not resolved
    /// </summary>
    public static string? DatabaseOf(IReadOnlyList<SsisScriptTerm> connection)
    {
        var text = new StringBuilder();
        foreach (var term in connection)
        {
            if (term.Kind == SsisScriptTermKind.Literal)
            {
                text.Append(term.Text);
            }
            else
            {
                // A marker stands in for each expression term, so a catalog value built partly
                // from an expression is detected and rejected below instead of being read as a
                // shortened literal name.
                text.Append(NotLiteral);
            }
        }
        // Only the first Initial Catalog or Database clause is used; the lazy group and trailing
        // whitespace trim spaces, so "Database = Sales ;" gives Sales.
        var match = Catalog.Match(text.ToString());
        if (!match.Success)
        {
            return null;
        }
        var name = match.Groups["name"].Value;
        return name.Length == 0 || name.Contains(NotLiteral, StringComparison.Ordinal) ? null : name;
    }

    /// <summary>
    /// The literal name qualified with the connection's database when it is a two-part (schema-qualified) name, as written otherwise
    /// </summary>
    public static string Qualified(string name, string? database)
    {
        // Only schema.table gets a database prefix; a one-part name and an already three-part name
        // pass through as written.
        return name.Split('.').Length == 2 ? EtlTableIdentity.QualifyWithDatabase(name, database) : name;
    }
}
