using System.Data;
using System.Globalization;
using System.Numerics;
using System.Text.Json.Nodes;

namespace Snowflake.SnowConvert.Jobs.Services.McpSession;

/// <summary>
/// Conversion utilities between ADO.NET parameter-safe DB values and
/// System.Text.Json <see cref="JsonNode"/>.
/// </summary>
public static class SnowflakeSqlValueMapping
{
    /// <summary>
    /// Converts a <see cref="JsonNode"/> representing a JSON scalar into an ADO.NET–safe
    /// parameter value (string, bool, long, double, decimal, or <see cref="DBNull.Value"/>).
    /// </summary>
    /// <param name="node">
    /// The <see cref="JsonNode"/> to convert. May be <c>null</c> or a non-scalar node.
    /// </param>
    /// <returns>
    /// An object that is safe to bind as an ADO.NET parameter or otherwise handle
    /// without propagating <see cref="JsonNode"/> semantics.
    /// </returns>
    /// <remarks>
    /// If the supplied node is not a JSON primitive/value (for example an object or
    /// array), <see cref="DBNull.Value"/> is returned.
    /// </remarks>
    internal static object ToParameterValue(JsonNode? node)
    {
        // We only care about scalar values when keeping result sets strongly typed.
        if (node is not JsonValue value)
        {
            // Objects, arrays and null all bind as DBNull.
            return DBNull.Value;
        }

        // Numbers are tried as long, then double, then decimal. A fraction becomes a double, so a
        // value such as 0.1 is stored in binary floating point and not as an exact decimal.
        return value.GetValueKind() switch
        {
            System.Text.Json.JsonValueKind.String
                => value.GetValue<string>(),

            System.Text.Json.JsonValueKind.True
            or System.Text.Json.JsonValueKind.False
                => value.GetValue<bool>(),

            System.Text.Json.JsonValueKind.Number
                => value.TryGetValue<long>(out var l) ? l
                   : value.TryGetValue<double>(out var d) ? d
                   : value.TryGetValue<decimal>(out var dec) ? dec
                   : DBNull.Value,

            _ => DBNull.Value
        };
    }

    /// <summary>
    /// Converts a CLR value into a System.Text.Json <see cref="JsonNode"/>.
    ///
    /// No attempt is made to parse CLR strings into JSON — strings are emitted
    /// as JSON string scalars.
    /// </summary>
    /// <param name="value">
    /// A CLR value, for example one returned from a data reader.
    /// </param>
    /// <returns>
    /// A <see cref="JsonNode"/> representing the value, or <c>null</c> when the value
    /// is <see cref="DBNull.Value"/> or <c>null</c>.
    /// </returns>
    /// <remarks>
    /// Supported conversions:
    /// - Primitive CLR types → corresponding JsonValue
    /// - <c>string</c> → JsonValue string (passed through as-is)
    /// 
    /// Not supported:
    /// - Parsing JSON strings into JsonObject / JsonArray
    /// </remarks>
    internal static JsonNode? ToJsonNode(object? value)
    {
        // Both null and DBNull map to a JSON null, so they cannot be told apart in the output.
        if (value is null || value is DBNull)
        {
            return null;
        }

        // Each case is matched in order; any type without its own case falls back to the
        // invariant-culture string at the end.
        return value switch
        {
            bool b =>
                JsonValue.Create(b),

            byte or sbyte or short or ushort or int or uint or long =>
            // Widen all integral types to long for consistency
                JsonValue.Create(Convert.ToInt64(value, CultureInfo.InvariantCulture)),

            ulong ul =>
            // Preserve full ulong precision
                JsonValue.Create(ul),

            decimal dec =>
            // Prefer exact decimal representation
                dec == decimal.Truncate(dec) && dec >= long.MinValue && dec <= long.MaxValue
                    ? JsonValue.Create((long)dec)
                    : JsonValue.Create(dec),

            BigInteger bi => bi >= long.MinValue && bi <= long.MaxValue
                ? JsonValue.Create((long)bi)
                : JsonValue.Create(bi.ToString(CultureInfo.InvariantCulture)),

            float f =>
                JsonValue.Create(f),

            double d =>
                JsonValue.Create(d),

            string s =>
            // ⚠️ No parsing: strings are literal values.
            // Caller is responsible for JSON-looking strings.
                JsonValue.Create(s),

            DateTime dt =>
            // ISO 8601 / round-trip safe
                JsonValue.Create(dt.ToString("o", CultureInfo.InvariantCulture)),

            DateTimeOffset dto =>
                JsonValue.Create(dto.ToString("o", CultureInfo.InvariantCulture)),

            _ =>
            // Fallback: stringify unknown provider values
                JsonValue.Create(Convert.ToString(value, CultureInfo.InvariantCulture))
        };
    }
}
