namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// The scheme of an <c>AUTHORIZATION</c>/<c>WITH AUTHORIZATION</c> value:
/// <c>Basic &lt;literal&gt;</c> or single-token auth, which rides <see cref="Token"/>.
/// </summary>
[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<Miberia.Snow.Assessment.Testbed.Models.TestbedHttpAuthKind>))]
public enum TestbedHttpAuthKind
{
    /// <summary>
    /// The string converter writes this lowercase name, never the enum's ordinal or member name.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("basic")]
    Basic,

    /// <summary>
    /// Single-token auth carries the whole value in one token.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("token")]
    Token
}
