namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

using Microsoft.CodeAnalysis.CSharp.Syntax;
using Miberia.Snow.Assessment.Testbed.Models;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

/// <summary>
/// A declared record class: its members alone. How a record is delimited is not a class - a workbook sheet, a flat-file row, a binding-row list is its source format's concern
/// </summary>
public sealed record SsisAnswerClass(string Name, IReadOnlyDictionary<string, string> Members, TestbedHttpClrIssue? Issue)
{
    /// <summary>
    /// The field with its class member's type, or the issue the record itself carries: the class is a fact of its component, not of the destination table
    /// </summary>
    public TestbedHttpSinkField Typed(TestbedHttpSinkField field)
    {
        // A record that failed to resolve types no field: each field keeps its own state and the
        // class-level issue is reported once on the sink instead.
        if (Issue.HasValue)
        {
            return field;
        }
        // An exact, case-sensitive member name wins before any case-insensitive fallback.
        if (Members.TryGetValue(field.Field, out var type))
        {
            return field with { ClrType = type };
        }
        // Falls back to matching names case-insensitively; members differing only in case, such as
        // Id and ID, both match a field named id.
        var matched = Members.Where(member => string.Equals(member.Key, field.Field, System.StringComparison.OrdinalIgnoreCase)).ToList();
        // More than one case-insensitive match means no single type can be chosen, so the field is
        // flagged rather than typed from either.
        if (matched.Count > 1)
        {
            return field with { ClrIssue = TestbedHttpClrIssue.PropertyAmbiguous };
        }
        return matched.Count == 0 ? field with { ClrIssue = TestbedHttpClrIssue.PropertyNotFound } : field with { ClrType = matched[0].Value };
    }
}

/// <summary>
/// Reads a data-flow component's per-row record
/// </summary>
[Export(typeof(ISsisAnswerClassReader))]
public sealed class SsisAnswerClassReader : ISsisAnswerClassReader
{
    private readonly ISsisDeserializedRowsTrace rowsTrace;
    private readonly ISsisClassCatalog catalog;

    /// <summary>
    /// Reads a data-flow component's per-row record off these two resters: the rows the composite script's deserializer wrote, and the simple classes the companion CS declares
    /// </summary>
    [ImportingConstructor]
    public SsisAnswerClassReader(ISsisDeserializedRowsTrace rowsTrace, ISsisClassCatalog catalog)
    {
        this.rowsTrace = rowsTrace;
        this.catalog = catalog;
    }

    /// <inheritdoc />
    public SsisAnswerClass Read(SsisScriptTrees trees, string? copy)
    {
        // Without a bulk-copy variable there is no row class to look up, so the same issue as an
        // untraced class is reported.
        if (copy == null)
        {
            return new(null, new Dictionary<string, string>(), TestbedHttpClrIssue.ClassUnresolved);
        }
        var rowClass = rowsTrace.RowClass(trees, copy);
        if (rowClass is null)
        {
            return new(null, new Dictionary<string, string>(), TestbedHttpClrIssue.ClassUnresolved);
        }
        var name = catalog.SimpleName(rowClass);
        var declarations = catalog.Declarations(trees, rowClass);
        // Only a single declaration yields members; none or several leave the member map empty, so
        // Typed returns fields unchanged under the record's issue.
        return declarations.Count switch
        {
            0 => new(name, new Dictionary<string, string>(), TestbedHttpClrIssue.ClassNotFound),
            1 => new(name, catalog.Members(declarations[0]), null),
            _ => new(name, new Dictionary<string, string>(), TestbedHttpClrIssue.ClassAmbiguous),
        };
    }
}
