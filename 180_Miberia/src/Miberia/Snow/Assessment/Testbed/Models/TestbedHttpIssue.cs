namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Why a <c>RESPONSE = VBEXTERNAL</c> is not a file response: the resolver's
/// <c>invocation = issue</c> values. A closed wire vocabulary; serializes as
/// the snake_case string.
/// </summary>
[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<Miberia.Snow.Assessment.Testbed.Models.TestbedHttpIssue>))]
public enum TestbedHttpIssue
{
    /// <summary>
    /// Issue values for the invocation itself, without an invocation prefix, unlike the sink and
    /// CLR vocabularies.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("url_unresolved")]
    UrlUnresolved,

    /// <summary>
    /// A base URL was found but cannot be replaced for the test bed.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("base_url_not_overridable")]
    BaseUrlNotOverridable,

    [System.Text.Json.Serialization.JsonStringEnumMemberName("response_file_unresolved")]
    ResponseFileUnresolved,

    /// <summary>
    /// The request's parameter values could not be determined.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("parameter_values_unresolved")]
    ParameterValuesUnresolved
}
