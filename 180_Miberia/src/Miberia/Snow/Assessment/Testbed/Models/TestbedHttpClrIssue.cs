namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Why <c>RESPONSE = VBEXTERNAL (..., ClassName=..., OutputPropertyName=..., ...)</c>
/// is not a file response: the class or its output property could not be
/// resolved, was not found, or was ambiguous. A closed wire vocabulary;
/// serializes as the snake_case string. Codes wear their invocation prefix:
/// a <c>TestbedHttpClrIssue</c> is only meaningful inside a
/// <c>TestbedHttpSink</c> of invocation <c>clr</c>.
/// </summary>
[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<Miberia.Snow.Assessment.Testbed.Models.TestbedHttpClrIssue>))]
public enum TestbedHttpClrIssue
{
    /// <summary>
    /// Every code here starts with clr_, so the wire string records the invocation it belongs to.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("clr_class_unresolved")]
    ClassUnresolved,

    /// <summary>
    /// Distinct from unresolved: the class name was read but no such class was located.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("clr_class_not_found")]
    ClassNotFound,

    /// <summary>
    /// More than one candidate class matched.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("clr_class_ambiguous")]
    ClassAmbiguous,

    /// <summary>
    /// Property codes follow the same not-found and ambiguous split as the class codes.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("clr_property_not_found")]
    PropertyNotFound,

    [System.Text.Json.Serialization.JsonStringEnumMemberName("clr_property_ambiguous")]
    PropertyAmbiguous
}
