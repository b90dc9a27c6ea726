/*
 * Turns enrichment JSON text into an EnrichmentEnvelope wrapped in a Result, returning a TBD0014
 * failure instead of throwing for blank input, a top-level flag_for_llm key, malformed or
 * unknown-keyed JSON, a null root, or a JSON null in a member typed non-nullable. Parse probes the
 * raw document first, then deserializes with the shared options, then passes the envelope and
 * those same options to EnrichmentNullCheck. The null check walks the object graph depth-first
 * through serializer metadata and returns the first offending path, built as "$" plus ".wire_name"
 * per property and "[i]" per list element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Parses an enrichment envelope into <see cref="EnrichmentEnvelope"/>. Unknown keys are
/// rejected rather than tolerated.
/// </summary>
internal static class EnrichmentParser
{
    /// <summary>
    /// Names on the wire are lower snake_case and matched case-sensitively, and Disallow makes any
    /// JSON property with no matching member throw JsonException, which Parse turns into a failure;
    /// the null check reuses these options so its member names match the wire.
    /// </summary>
    internal static readonly JsonSerializerOptions ParseOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        PropertyNameCaseInsensitive = false,
        UnmappedMemberHandling = JsonUnmappedMemberHandling.Disallow,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver(),
    };

    internal static Result<EnrichmentEnvelope> Parse(string json)
    {
        if (string.IsNullOrWhiteSpace(json))
        {
            return Result<EnrichmentEnvelope>.Failure("TBD0014", "No enrichment JSON was provided.");
        }

        // flag_for_llm is resolved Skill-side and has no enrichment representation. Reject it with
        // its own message so it is not reported as a generic unknown-property error.
        try
        {
            using JsonDocument probe = JsonDocument.Parse(json);
            // Only the root object is inspected, and a probe parse error is swallowed so malformed
            // input gets the typed parser's message.
            if (probe.RootElement.ValueKind == JsonValueKind.Object
                && probe.RootElement.TryGetProperty("flag_for_llm", out _))
            {
                return Result<EnrichmentEnvelope>.Failure(
                    "TBD0014",
                    "'flag_for_llm' is resolved Skill-side and is not accepted by propose-enrichments; its generator-assignment residuals have no v1 enrichment representation. Resolve it into one of the supported types before applying.");
            }
        }
        catch (JsonException)
        {
            // Malformed JSON is reported by the typed parse below.
        }

        try
        {
            // A missing JsonRequired property or an unmapped key also throws JsonException here.
            EnrichmentEnvelope? envelope = JsonSerializer.Deserialize<EnrichmentEnvelope>(json, ParseOptions);
            // The literal JSON null yields a null envelope rather than an exception.
            if (envelope is null)
            {
                return Result<EnrichmentEnvelope>.Failure("TBD0014", "Enrichment JSON deserialized to null.");
            }

            // Deserialization accepts JSON null for non-nullable reference members, so this pass
            // is what rejects them.
            string? forbiddenNull = EnrichmentNullCheck.FindForbiddenNull(envelope, ParseOptions);
            if (forbiddenNull is not null)
            {
                return Result<EnrichmentEnvelope>.Failure(
                    "TBD0014",
                    $"Malformed enrichment JSON: '{forbiddenNull}' is null, and the contract requires a value there.");
            }
            return Result<EnrichmentEnvelope>.Success(envelope);
        }
        catch (JsonException ex)
        {
            return Result<EnrichmentEnvelope>.Failure("TBD0014", $"Malformed enrichment JSON: {ex.Message}");
        }
    }
}

/// <summary>
/// Walks a deserialized enrichment envelope and reports the first field whose value is null while the contract
/// types it non-nullable. System.Text.Json does not enforce nullable annotations, so a JSON null can
/// reach a non-nullable member.
/// </summary>
internal static class EnrichmentNullCheck
{
    private sealed record WireMember(
        string Name,
        Func<object, object?> Get,
        NullabilityInfo Nullability);

    /// <summary>
    /// Keys are held weakly, so cached member lists don't keep serializer metadata alive, and
    /// nullability is reflected once per type info.
    /// </summary>
    private static readonly ConditionalWeakTable<JsonTypeInfo, WireMember[]> MembersByType = new();

    internal static string? FindForbiddenNull(EnrichmentEnvelope envelope, JsonSerializerOptions options) =>
        FindInRecord(envelope, "$", options);

    private static string? Find(
        object? value, NullabilityInfo nullability, string path, JsonSerializerOptions options)
    {
        if (value is null)
        {
            // Only a NotNull annotation makes null an error; Nullable and Unknown states pass.
            return nullability.ReadState == NullabilityState.NotNull ? path : null;
        }

        // Strings and value types are elements, never containers to descend into.
        if (value is string || value.GetType().IsValueType)
        {
            return null;
        }

        if (value is IList list)
        {
            // Arrays report ElementType, while generic lists such as IReadOnlyList<string> carry
            // the element annotation as their first type argument; ["a", null] in such a member
            // yields a path ending "[1]".
            NullabilityInfo elementNullability = nullability.ElementType ?? nullability.GenericTypeArguments[0];
            for (int i = 0; i < list.Count; i++)
            {
                string? found = Find(list[i], elementNullability, $"{path}[{i}]", options);
                if (found is not null)
                {
                    return found;
                }
            }
            return null;
        }

        // Any other reference value is treated as a record and walked through its serializer
        // properties.
        return FindInRecord(value, path, options);
    }

    private static string? FindInRecord(object value, string path, JsonSerializerOptions options)
    {
        // The runtime type is used, so a derived value is checked against its own members.
        foreach (WireMember member in MembersByType.GetValue(options.GetTypeInfo(value.GetType()), ReadMembers))
        {
            string? found = Find(member.Get(value), member.Nullability, $"{path}.{member.Name}", options);
            if (found is not null)
            {
                return found;
            }
        }
        return null;
    }

    private static WireMember[] ReadMembers(JsonTypeInfo typeInfo)
    {
        var nullabilityContext = new NullabilityInfoContext();
        var members = new List<WireMember>();
        foreach (JsonPropertyInfo property in typeInfo.Properties)
        {
            Func<object, object?>? getter = property.Get;
            // Members with no getter or not backed by a CLR property are skipped and therefore
            // never null-checked.
            if (getter is not null && property.AttributeProvider is PropertyInfo propertyInfo)
            {
                members.Add(new WireMember(
                    property.Name,
                    getter,
                    nullabilityContext.Create(propertyInfo)));
            }
        }
        return [.. members];
    }
}
