/*
 * Describes one reference from a caller code unit to a referenced element as a report row. A row
 * is built either field by field or from lineage data. In the lineage case, missing caller and
 * element parts become "N/A" and a missing element type becomes "MISSING". Equality compares every
 * public property by its text, treating null and empty alike and letting the ignore marker match
 * anything, which is why the hash is constant.
 */
using CsvHelper.Configuration.Attributes;
using SelveDor.Lineage;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Assessment;

public class Reference : IReportField
{
    /// <summary>
    /// Used in tests for omitting properties in the Reference Equal operation.
    /// </summary>
    const string IgnoreStringValue = "<SC_IGNORE>";
    public const string CellIdColumnTitle = "Cell_Id";

    [ReportColumn()]
    public string PartitionKey { get; set; } = string.Empty;
    [ReportColumn()]
    public string FileName { get; set; } = string.Empty;
    [ReportColumn("Caller_CodeUnit")]
    public string CallerCodeUnit { get; set; } = string.Empty;
    [ReportColumn("Caller_CodeUnit_Database")]
    public string CallerCodeUnitDatabase { get; set; } = string.Empty;
    [ReportColumn("Caller_CodeUnit_Schema")]
    public string CallerCodeUnitSchema { get; set; } = string.Empty;
    [ReportColumn("Caller_CodeUnit_Name")]
    public string CallerCodeUnitName { get; set; } = string.Empty;
    [ReportColumn("Caller_CodeUnit_FullName")]
    public string CallerCodeUnitFullName { get; set; } = string.Empty;
    [ReportColumn("Referenced_Element_Type")]
    public string ReferencedElementType { get; set; } = string.Empty;
    [ReportColumn("Referenced_Element_Database")]
    public string ReferencedElementDatabase { get; set; } = string.Empty;
    [ReportColumn("Referenced_Element_Schema")]
    public string ReferencedElementSchema { get; set; } = string.Empty;
    [ReportColumn("Referenced_Element_Name")]
    public string ReferencedElementName { get; set; } = string.Empty;
    [ReportColumn("Referenced_Element_FullName")]
    public string ReferencedElementFullName { get; set; } = string.Empty;
    [ReportColumn()]
    public string Line { get; set; } = string.Empty;
    [ReportColumn("Relation_Type")]
    public string RelationType { get; set; } = string.Empty;

    /// <summary>
    /// Sets every column exactly as passed and, unlike the lineage constructor, substitutes no
    /// "N/A" defaults, so null arguments stay null and CellId stays null.
    /// </summary>
    public Reference(
        string partitionKey,
        string fileName,
        string callerCodeUnit,
        string callerCodeUnitDatabase,
        string callerCodeUnitSchema,
        string callerCodeUnitName,
        string callerCodeUnitFullName,
        string referencedElementType,
        string referencedElementDatabase,
        string referencedElementSchema,
        string referencedElementName,
        string referencedElementFullName,
        string line,
        string relationType)
    {
        PartitionKey = partitionKey;
        FileName = fileName;
        CallerCodeUnit = callerCodeUnit;
        CallerCodeUnitDatabase = callerCodeUnitDatabase;
        CallerCodeUnitSchema = callerCodeUnitSchema;
        CallerCodeUnitName = callerCodeUnitName;
        CallerCodeUnitFullName = callerCodeUnitFullName;
        ReferencedElementDatabase = referencedElementDatabase;
        ReferencedElementSchema = referencedElementSchema;
        ReferencedElementName = referencedElementName;
        ReferencedElementFullName = referencedElementFullName;
        ReferencedElementType = referencedElementType;
        Line = line;
        RelationType = relationType;
    }

    /// <summary>
    /// Builds a row from a lineage reference. The file path is made relative to inputPath, and
    /// caller parts fall back to "N/A" when null; the caller full name also falls back when it is
    /// empty.
    /// </summary>
    public Reference(string partitionKey, string inputPath, ReferenceInfo referenceInfo, ILineageContext ctx, Miberia.AnsiSql.AST.CallerElement callerObjectElement)
    {
        PartitionKey = partitionKey;
        FileName = inputPath.GetRelativePath(ctx.File);
        CallerCodeUnit = callerObjectElement.Kind?.GetFriendlyName() ?? "N/A";
        CallerCodeUnitDatabase = callerObjectElement.Database ?? "N/A";
        CallerCodeUnitSchema = callerObjectElement.Schema ?? "N/A";
        CallerCodeUnitName = callerObjectElement.Name ?? "N/A";
        CallerCodeUnitFullName = string.IsNullOrEmpty(callerObjectElement.FullObjectName) ? "N/A" : callerObjectElement.FullObjectName;

        ReferencedElementDatabase = referenceInfo.Database ?? "N/A";
        ReferencedElementSchema = referenceInfo.Schema ?? "N/A";
        // Name and FullObjectName are copied without a fallback, and a null full name is rebuilt
        // below.
        ReferencedElementName = referenceInfo.Name;
        ReferencedElementType = referenceInfo.Type?.GetFriendlyName() ?? "MISSING";
        ReferencedElementFullName = referenceInfo.FullObjectName;
        Line = referenceInfo.Line.ToString();
        RelationType = referenceInfo.RelationKind.GetFriendlyName();
        // Runs after the database and schema were defaulted, so the rebuilt name uses "N/A" for a
        // missing part, e.g. database null, schema "dbo", name "T" passes "N/A", "dbo", "T" to
        // AsString.
        if (ReferencedElementFullName is null)
        {
            ReferencedElementFullName = referencedElementNames.AsString();
        }
        // Null rather than an empty string when the context carries no cell ID, and Equals still
        // matches that null against an empty value.
        CellId = ctx.CellId.HasValue ? ctx.CellId.ToString() : null;
    }

    /// <summary>
    /// Leaves every column at string.Empty and CellId at null.
    /// </summary>
    public Reference()
    {

    }

    [ReportColumn(CellIdColumnTitle)]
    public string? CellId { get; set; }

    /// <summary>
    /// Not public, so the reflection in Equals skips it. It yields database, schema and name in
    /// that order for rebuilding a missing full name.
    /// </summary>
    IEnumerable<string?> referencedElementNames
    {
        get
        {
            yield return ReferencedElementDatabase;
            yield return ReferencedElementSchema;
            yield return ReferencedElementName;
        }
    }

    /// <summary>
    /// A non-Reference, null included, is never equal. Otherwise every public property, CellId
    /// included, is compared through its ToString text, and the first mismatch ends the loop.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is not Reference other) return false;
        foreach (var property in GetType().GetProperties())
        {
            if (!IsPropertyEqual(property.GetValue(this)?.ToString(), property.GetValue(other)?.ToString())) return false;
        }
        return true;
    }

    /// <summary>
    /// The hash is constant because the ignore marker lets any value match, so objects that are
    /// equal under the loose property comparison still share a hash.
    /// </summary>
    public override int GetHashCode() => 0;

    /// <summary>
    /// Shows only the caller and element full names, e.g. "db.s.Proc-&gt;db.s.T", so rows that
    /// differ in other columns can print the same.
    /// </summary>
    public override string ToString() => $"{CallerCodeUnitFullName}->{ReferencedElementFullName}";

    /// <summary>
    /// Null and empty count as equal, and the ignore marker on either side matches any value.
    /// Otherwise the comparison is ordinal and case-sensitive, so "T" against "t" and null against
    /// "T" both give false.
    /// </summary>
    static bool IsPropertyEqual(string? selfProperty, string? otherProperty)
    {
        if (string.IsNullOrEmpty(selfProperty) && string.IsNullOrEmpty(otherProperty)) return true;
        if (selfProperty == IgnoreStringValue || otherProperty == IgnoreStringValue) return true;
        return selfProperty?.Equals(otherProperty) ?? false;
    }
}
