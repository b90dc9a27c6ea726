namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// The date grammar a dynamic <c>ARGUMENTS</c> stanza fills: a filter on the
/// run date. A closed wire vocabulary; serializes as the snake_case string.
/// </summary>
[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<Miberia.Snow.Assessment.Testbed.Models.TestbedHttpBoundFilter>))]
public enum TestbedHttpBoundFilter
{
    /// <summary>
    /// Only member of the vocabulary; a payload carrying any other string does not map to this
    /// enum.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("run_date")]
    RunDate
}
