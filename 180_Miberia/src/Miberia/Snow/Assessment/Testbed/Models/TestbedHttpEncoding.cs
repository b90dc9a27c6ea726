namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// The wire encoding of an HTTP response. A closed wire vocabulary; serializes
/// as the encoding's name.
/// </summary>
[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<Miberia.Snow.Assessment.Testbed.Models.TestbedHttpEncoding>))]
public enum TestbedHttpEncoding
{
    /// <summary>
    /// Serialized as the encoding's conventional name, with a hyphen, not the member name.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("utf-8")]
    Utf8,

    /// <summary>
    /// Adding a member needs its name attribute, or the converter falls back to the member name.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("utf-16")]
    Utf16
}
