/*
 * Parses dbt-output-bindings.json into a DbtOutputBindings model and rejects anything outside a
 * fixed shape by throwing DbtOutputBindingsValidationException. Parse loads the JSON tree, checks
 * the root keys, then hands each present section to its own parser. Each section parser first
 * checks that level's keys against its allow-list and then reads every value through ExpectString.
 * Any unknown key, key named password or key, wrong container type or non-string value stops
 * parsing at the first offence, and the message gives a dotted path such as
 * mappings.orders.schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Bindings;

/// <summary>
/// Strict parser for dbt-output-bindings.json.
/// Walks the JObject tree and rejects any unknown key (top-level or nested), any
/// secret-shaped key and any non-string value while filling the typed model.
/// </summary>
public static class DbtOutputBindingsParser
{
    /// <summary>
    /// Key checks use the default HashSet comparer, which is case-sensitive, so "DefaultTarget" or
    /// "Mappings" are rejected as unknown keys.
    /// </summary>
    private static readonly HashSet<string> AllowedTopLevel = new()
    {
        "defaultTarget",
        "orchestration",
        "mappings",
    };

    /// <summary>
    /// Same fields as DbtOutputBindingsDefaultTarget; each must have a matching case in
    /// ParseDefaultTarget, or a key that passes validation would be silently dropped.
    /// </summary>
    private static readonly HashSet<string> AllowedDefaultTarget = new()
    {
        "database",
        "schema",
        "user",
        "role",
        "warehouse",
        "account",
    };

    /// <summary>
    /// Orchestration can override only schema and warehouse; every other setting comes from
    /// defaultTarget.
    /// </summary>
    private static readonly HashSet<string> AllowedOrchestration = new()
    {
        "schema",
        "warehouse",
    };

    /// <summary>
    /// A mapping entry can override only where it writes; role, warehouse and account always come
    /// from defaultTarget.
    /// </summary>
    private static readonly HashSet<string> AllowedMappingFields = new()
    {
        "database",
        "schema",
    };

    // Forbidden as directly-nested secret-shaped keys; not user-allowlistable.
    private static readonly HashSet<string> ForbiddenSecretFields = new()
    {
        "password",
        "key",
    };

    /// <summary>
    /// Every section is optional. An empty object "{}" yields bindings with null DefaultTarget and
    /// Orchestration and an empty Mappings dictionary.
    /// </summary>
    public static DbtOutputBindings Parse(string json)
    {
        JObject root;
        try
        {
            // Syntax errors become a validation exception that keeps the Json.NET exception as its
            // inner exception, so callers need to catch only one exception type.
            root = JObject.Parse(json);
        }
        catch (JsonException ex)
        {
            throw new DbtOutputBindingsValidationException(
                $"dbt-output-bindings.json is not valid JSON: {ex.Message}", ex);
        }

        // An empty path makes error locations read as a bare key name, such as "foo" rather than
        // ".foo".
        ValidateAllowedKeys(root, AllowedTopLevel, path: string.Empty);

        var bindings = new DbtOutputBindings();

        // A section that is present but is not an object, for example "defaultTarget": "x", is
        // rejected with its actual token type.
        if (root.TryGetValue("defaultTarget", out JToken? defaultTargetToken))
        {
            if (defaultTargetToken is not JObject defaultObj)
            {
                throw new DbtOutputBindingsValidationException(
                    $"'defaultTarget' must be an object, got {defaultTargetToken.Type}");
            }

            bindings.DefaultTarget = ParseDefaultTarget(defaultObj);
        }

        if (root.TryGetValue("orchestration", out JToken? orchestrationToken))
        {
            if (orchestrationToken is not JObject orchObj)
            {
                throw new DbtOutputBindingsValidationException(
                    $"'orchestration' must be an object, got {orchestrationToken.Type}");
            }

            bindings.Orchestration = ParseOrchestration(orchObj);
        }

        if (root.TryGetValue("mappings", out JToken? mappingsToken))
        {
            if (mappingsToken is not JObject mappingsObj)
            {
                throw new DbtOutputBindingsValidationException(
                    $"'mappings' must be an object keyed by mapping name, got {mappingsToken.Type}");
            }

            // Replaces the default empty dictionary, keeping its case-insensitive lookup so the
            // resolver matches mapping names regardless of case.
            bindings.Mappings = ParseMappings(mappingsObj);
        }

        return bindings;
    }

    private static DbtOutputBindingsDefaultTarget ParseDefaultTarget(JObject obj)
    {
        ValidateAllowedKeys(obj, AllowedDefaultTarget, "defaultTarget");

        var result = new DbtOutputBindingsDefaultTarget();
        foreach (var prop in obj.Properties())
        {
            var value = ExpectString(prop, $"defaultTarget.{prop.Name}");

            switch (prop.Name)
            {
                case "database":  result.Database  = value; break;
                case "schema":    result.Schema    = value; break;
                case "user":      result.User      = value; break;
                case "role":      result.Role      = value; break;
                case "warehouse": result.Warehouse = value; break;
                case "account":   result.Account   = value; break;
            }
        }

        return result;
    }

    private static DbtOutputBindingsOrchestration ParseOrchestration(JObject obj)
    {
        ValidateAllowedKeys(obj, AllowedOrchestration, "orchestration");

        var result = new DbtOutputBindingsOrchestration();
        foreach (var prop in obj.Properties())
        {
            var value = ExpectString(prop, $"orchestration.{prop.Name}");

            switch (prop.Name)
            {
                case "schema":    result.Schema    = value; break;
                case "warehouse": result.Warehouse = value; break;
            }
        }

        return result;
    }

    private static Dictionary<string, DbtOutputBindingsMapping> ParseMappings(JObject obj)
    {
        // The mapping names themselves are free-form and are not checked against any allow-list;
        // only each mapping's body is. Because lookup ignores case, "Orders" and "orders" share
        // one slot and the later one wins.
        var mappings = new Dictionary<string, DbtOutputBindingsMapping>(StringComparer.OrdinalIgnoreCase);

        foreach (var prop in obj.Properties())
        {
            if (prop.Value is not JObject mappingObj)
            {
                throw new DbtOutputBindingsValidationException(
                    $"mappings.{prop.Name} must be an object, got {prop.Value.Type}");
            }

            mappings[prop.Name] = ParseMappingBinding(mappingObj, prop.Name);
        }

        return mappings;
    }

    private static DbtOutputBindingsMapping ParseMappingBinding(JObject obj, string mappingName)
    {
        ValidateAllowedKeys(obj, AllowedMappingFields, $"mappings.{mappingName}");

        var result = new DbtOutputBindingsMapping();
        foreach (var prop in obj.Properties())
        {
            var value = ExpectString(prop, $"mappings.{mappingName}.{prop.Name}");

            switch (prop.Name)
            {
                case "database": result.Database = value; break;
                case "schema":   result.Schema   = value; break;
            }
        }

        return result;
    }

    /// <summary>
    /// The forbidden check runs before the allow-list check, so password or key gets the
    /// secret-specific message instead of the generic unknown-key message. Matching is
    /// case-sensitive: "Password" fails as an unknown key instead.
    /// </summary>
    private static void ValidateAllowedKeys(JObject obj, HashSet<string> allowed, string path)
    {
        foreach (var prop in obj.Properties())
        {
            if (ForbiddenSecretFields.Contains(prop.Name))
            {
                var location = string.IsNullOrEmpty(path) ? prop.Name : $"{path}.{prop.Name}";
                throw new DbtOutputBindingsValidationException(
                    $"Forbidden secret-shaped key '{prop.Name}' at {location}. " +
                    $"dbt-output-bindings.json is intended to be checkin-friendly; secrets must " +
                    $"live out of band (env vars, key-pair files, or a separate auth mechanism).");
            }

            if (!allowed.Contains(prop.Name))
            {
                var location = string.IsNullOrEmpty(path) ? prop.Name : $"{path}.{prop.Name}";
                throw new DbtOutputBindingsValidationException(
                    $"Unknown key '{prop.Name}' at {location}. " +
                    $"Allowed keys at this level: {string.Join(", ", allowed)}.");
            }
        }
    }

    /// <summary>
    /// A JSON null, number, boolean, object or array is rejected. An empty string "" passes and is
    /// stored as an empty string, not as null.
    /// </summary>
    private static string ExpectString(JProperty prop, string path)
    {
        if (prop.Value.Type != JTokenType.String)
        {
            throw new DbtOutputBindingsValidationException(
                $"Expected string at {path}, got {prop.Value.Type}.");
        }

        // The token has already been checked as a String, so Value<string> returns its text and
        // the null-forgiving operator only silences the compiler.
        return prop.Value.Value<string>()!;
    }
}
