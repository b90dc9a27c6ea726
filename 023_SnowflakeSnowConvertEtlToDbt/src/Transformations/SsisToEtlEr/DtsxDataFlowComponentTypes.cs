/*
 * Holds the class identifier strings of SSIS data flow components as constants, each prefixed with
 * Microsoft. Code that classifies components can refer to one shared name instead of repeating
 * literals.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Component class identifiers of SSIS data flow components.
/// </summary>
public static class DtsxDataFlowComponentTypes
{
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
    /// <summary>
    /// The value spells OLEDBCommand in capitals, unlike the member name, so keep the value's exact
    /// spelling when matching.
    /// </summary>
    public const string OleDbCommand = "Microsoft.OLEDBCommand";
    public const string OleDbDestination = "Microsoft.OLEDBDestination";
    public const string OleDbSource = "Microsoft.OLEDBSource";
    /// <summary>
    /// The Oracle source and destination values use the SSISOracleSrc and SSISOracleDst forms
    /// rather than the member names.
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
    /// There are two ADO.NET source identifiers. This one names the data reader source adapter, and
    /// AdoNetSourceLegacy holds the ADONETSource form, so matching either form means testing both
    /// constants.
    /// </summary>
    public const string AdoNetSource = "Microsoft.DataReaderSourceAdapter";
    public const string AdoNetSourceLegacy = "Microsoft.ADONETSource";
    public const string AdoNetDestination = "Microsoft.ADONETDestination";
    public const string ManagedComponentHost = "Microsoft.ManagedComponentHost";
    public const string ScriptComponentHost = "Microsoft.ScriptComponentHost";
    /// <summary>
    /// The member is named CacheTransform, but its value is just Microsoft.Cache.
    /// </summary>
    public const string CacheTransform = "Microsoft.Cache";
}
