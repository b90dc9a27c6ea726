/*
 * Holds string constants for the componentClassID values that mark data-flow components in a
 * package pipeline, so code elsewhere can compare against one named value instead of a repeated
 * literal. The class has no state and no methods. Each member is a compile-time const, so its text
 * is copied into callers when they are compiled.
 */
namespace Snowflake.SnowConvert.Dtsx.AST;

/// <summary>
/// Recognized component class-ids (the value of <c>componentClassID</c>) for pipeline
/// <c>component</c> elements.
/// </summary>
public static class DtsxComponentClassIds
{
    /// <summary>
    /// Most ids are the constant's name with a "Microsoft." prefix. The Oracle, ADO.NET source and
    /// cache transform entries below do not follow that pattern.
    /// </summary>
    public const string Aggregate = "Microsoft.Aggregate";
    public const string CharacterMap = "Microsoft.CharacterMap";
    public const string ConditionalSplit = "Microsoft.ConditionalSplit";
    public const string DataConvert = "Microsoft.DataConvert";
    public const string DerivedColumn = "Microsoft.DerivedColumn";
    public const string ExcelDestination = "Microsoft.ExcelDestination";
    public const string ExcelSource = "Microsoft.ExcelSource";
    public const string FlatFileDestination = "Microsoft.FlatFileDestination";
    public const string FlatFileSource = "Microsoft.FlatFileSource";
    public const string FuzzyLookup = "Microsoft.FuzzyLookup";
    public const string Lineage = "Microsoft.Lineage";
    public const string Lookup = "Microsoft.Lookup";
    public const string Merge = "Microsoft.Merge";
    public const string MergeJoin = "Microsoft.MergeJoin";
    public const string Multicast = "Microsoft.Multicast";
    public const string OleDbCommand = "Microsoft.OLEDBCommand";
    public const string OleDbDestination = "Microsoft.OLEDBDestination";
    public const string OleDbSource = "Microsoft.OLEDBSource";
    /// <summary>
    /// The Oracle ids use the SSISOracleSrc and SSISOracleDst forms rather than the wording of the
    /// constant names.
    /// </summary>
    public const string OracleSource = "Microsoft.SSISOracleSrc";
    public const string OracleDestination = "Microsoft.SSISOracleDst";
    public const string Pivot = "Microsoft.Pivot";
    public const string RawDestination = "Microsoft.RawDestination";
    public const string RawSource = "Microsoft.RawSource";
    public const string RecordsetDestination = "Microsoft.RecordsetDestination";
    public const string RowCount = "Microsoft.RowCount";
    public const string Sort = "Microsoft.Sort";
    public const string UnionAll = "Microsoft.UnionAll";
    public const string UnPivot = "Microsoft.UnPivot";
    public const string XmlSource = "Microsoft.XmlSource";
    /// <summary>
    /// Two ids stand for an ADO.NET source, this one and AdoNetSourceLegacy, so a match against
    /// only one of them misses components that carry the other.
    /// </summary>
    public const string AdoNetSource = "Microsoft.DataReaderSourceAdapter";
    public const string AdoNetSourceLegacy = "Microsoft.ADONETSource";
    public const string AdoNetDestination = "Microsoft.ADONETDestination";
    public const string ManagedComponentHost = "Microsoft.ManagedComponentHost";
    public const string CacheTransform = "Microsoft.Cache";
}
