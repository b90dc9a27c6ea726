namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
/// <summary>
/// Class to represent an unconnected lookup transformation in Informatica PowerCenter.
/// </summary>
public class InfPcUnconnectedLookup : InfPcLookup
{
    /// <summary>
    /// Gets or sets the hosting file source transformation.
    /// </summary>
    public InfPcFlatFileSource FlatFileSource { get; set; }
    /// <summary>
    /// Gets or sets the return column of the unconnected lookup.
    /// </summary>
    public Snowflake.SnowConvert.EtlToDbt.Models.Columns.Column ReturnColumn { get; set; }
    /// <summary>
    /// Gets or sets the owning mapplet name when the unconnected lookup is nested inside a mapplet.
    /// </summary>
    public string DeclaringMappletName { get; set; }
}
/// <summary>
/// Describes an unconnected normal stored-procedure call: the called procedure
/// and whether it returns a value.
/// </summary>
/// <param name="ProcedureName">The stored-procedure callee name.</param>
/// <param name="HasReturnValue">
/// Whether the parameter list carries a <c>RETURN_VALUE</c> slot.
/// </param>
public sealed record InfPcUnconnectedNormalSpInfo(string ProcedureName, bool HasReturnValue);
