/*
 * Turns the text of database-ingestion-config.json into a DatabaseIngestionConfiguration and
 * rejects anything outside a strict shape by throwing
 * DatabaseIngestionConfigurationValidationException. Each message carries a JSON-path-style
 * location such as $.rules[2].source. Parse loads the whole document and first scans every
 * property name at any depth for secret-shaped keys. It then checks each object against its own
 * allowed-key set before reading any values. The landing defaults, each rule, its source and its
 * landing override are parsed by separate helpers that share the ExpectRequired and ExpectOptional
 * accessors for type and non-empty checks. Every check throws, so only the first problem found is
 * reported.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public static class DatabaseIngestionConfigurationParser
{
    /// <summary>
    /// Allowed keys for each object level, looked up with the default case-sensitive comparer, so a
    /// key written as 'Schema' is reported as unknown.
    /// </summary>
    private static readonly HashSet<string> AllowedTopLevel = new()
    {
        "schemaVersion",
        "landing",
        "rules"
    };

    private static readonly HashSet<string> AllowedLanding = new()
    {
        "database",
        "mode",
        "schema",
        "tablePrefix"
    };

    private static readonly HashSet<string> AllowedRule = new()
    {
        "id",
        "action",
        "mode",
        "source",
        "landing"
    };

    private static readonly HashSet<string> AllowedSource = new()
    {
        "server",
        "connection",
        "database",
        "schema",
        "table"
    };

    private static readonly HashSet<string> AllowedLandingOverride = new()
    {
        "schema",
        "table"
    };

    /// <summary>
    /// Looked up case-insensitively against whole property names, so 'Password' or 'TOKEN' is
    /// rejected while a name that only contains one of these words, such as 'passwordHint', is not.
    /// </summary>
    private static readonly HashSet<string> ForbiddenSecretFields = new(
        new[]
        {
            "credential",
            "key",
            "password",
            "privateKey",
            "private_key",
            "secret",
            "token"
        },
        System.StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Validation runs in a fixed order: JSON syntax, secret keys, top-level keys, schemaVersion,
    /// landing, rules, then rule-id uniqueness. The first step that fails decides the message.
    /// </summary>
    public static DatabaseIngestionConfiguration Parse(string json)
    {
        JObject root;
        try
        {
            // DateParseHandling.None keeps date-like text such as '2020-01-01' as a string token
            // instead of a Date token, so it still passes the string type check in
            // ExpectOptionalString.
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                root = JObject.Load(reader);
                // Reads to the end so that trailing content other than comments is rejected.
                while (reader.Read())
                {
                }
            }
        }
        catch (JsonException exception)
        {
            // Syntax errors from JObject.Load and from the trailing read both land here, as does a
            // document whose root is an array or scalar rather than an object.
            throw new DatabaseIngestionConfigurationValidationException(
                "database-ingestion-config.json is not valid JSON: " + exception.Message,
                exception);
        }

        // Runs before the allowed-key checks, so a key such as 'password' is reported as a secret
        // with its full path rather than as an unknown key.
        ValidateNoSecrets(root);
        ValidateAllowedKeys(root, AllowedTopLevel, "$");

        var schemaVersion = ExpectRequiredString(root, "schemaVersion", "$");
        // Ordinal exact match, so '1' or '1.00' is rejected. A numeric 1.0 fails earlier, in
        // ExpectRequiredString, because it is not a string.
        if (!string.Equals(schemaVersion, "1.0", System.StringComparison.Ordinal))
        {
            throw new DatabaseIngestionConfigurationValidationException(
                $"Unsupported schemaVersion '{schemaVersion}' at $.schemaVersion. " +
                "Expected '1.0'.");
        }

        var landing = ParseLanding(ExpectRequiredObject(root, "landing", "$"));
        var rules = ExpectRequiredArray(root, "rules", "$");
        // An empty rules array is an error, even though a present but empty array passes
        // ExpectRequiredArray.
        if (rules.Count == 0)
        {
            throw new DatabaseIngestionConfigurationValidationException("$.rules must contain at least one inclusion or exclusion rule.");
        }

        // The index builds the $.rules[i] path used in messages. ToList forces every rule to be
        // parsed, so a malformed rule fails before duplicate ids are checked.
        var parsedRules = rules
            .Select((token, index) => ParseRule(token, index))
            .ToList();

        ValidateUniqueRuleIds(parsedRules);

        return new DatabaseIngestionConfiguration(schemaVersion, landing, parsedRules);
    }

    private static DatabaseIngestionLandingDefaults ParseLanding(JObject landing)
    {
        ValidateAllowedKeys(landing, AllowedLanding, "$.landing");

        var database = ExpectRequiredString(landing, "database", "$.landing");
        // An absent schema or tablePrefix falls back to 'RAW' or 'RAW_'. A present but blank value
        // is an error, not a reason to use the default.
        var schema = ExpectOptionalString(landing, "schema", "$.landing") ?? DatabaseIngestionLandingDefaults.DefaultSchema;
        var tablePrefix = ExpectOptionalString(landing, "tablePrefix", "$.landing") ??
                          DatabaseIngestionLandingDefaults.DefaultTablePrefix;
        // An absent landing mode becomes Snapshot. An unrecognised name throws inside ParseMode.
        var mode = ParseMode(ExpectOptionalString(landing, "mode", "$.landing"), "$.landing.mode") ??
            DatabaseIngestionMode.Snapshot;

        // The limit is checked after defaulting. The default 'RAW_' has only 4 characters.
        if (tablePrefix.Length > 200)
        {
            throw new DatabaseIngestionConfigurationValidationException("$.landing.tablePrefix cannot exceed 200 characters.");
        }

        return new DatabaseIngestionLandingDefaults(database, schema, tablePrefix, mode);
    }

    private static DatabaseIngestionRule ParseRule(JToken token, int index)
    {
        var path = $"$.rules[{index}]";
        // A non-object entry, for example a string, yields a message such as "$.rules[0] must be
        // an object, got String."
        if (token is not JObject rule)
        {
            throw new DatabaseIngestionConfigurationValidationException(
                $"{path} must be an object, got {token.Type}.");
        }

        ValidateAllowedKeys(rule, AllowedRule, path);

        var id = ExpectRequiredString(rule, "id", path);
        var actionName = ExpectRequiredString(rule, "action", path);
        // Action names are matched case-sensitively, so 'Include' is rejected.
        var action = actionName switch
        {
            "include" => DatabaseIngestionRuleAction.Include,
            "exclude" => DatabaseIngestionRuleAction.Exclude,
            _ => throw new DatabaseIngestionConfigurationValidationException(
                $"{path}.action must be 'include' or 'exclude', got '{actionName}'.")
        };

        // Source is parsed before landing and mode, so source errors are reported first.
        // ParseLandingOverride also needs the parsed scope.
        var source = ParseSource(ExpectRequiredObject(rule, "source", path), path);
        // Left null when absent; unlike the landing defaults, a rule's mode is not defaulted here.
        var mode = ParseMode(ExpectOptionalString(rule, "mode", path), path + ".mode");

        DatabaseIngestionLandingOverride? landing = null;
        if (rule.TryGetValue("landing", out var landingToken))
        {
            // This test comes before the object-type test, so an exclusion rule with "landing": 5
            // gets the exclusion message.
            if (action == DatabaseIngestionRuleAction.Exclude)
            {
                throw new DatabaseIngestionConfigurationValidationException(path + ".landing is not allowed on an exclusion rule.");
            }

            if (landingToken is not JObject landingValue)
            {
                throw new DatabaseIngestionConfigurationValidationException(
                    $"{path}.landing must be an object, got {landingToken.Type}.");
            }

            landing = ParseLandingOverride(landingValue, path, source);
        }

        // Checked after landing, so an exclusion rule that carries both landing and mode reports
        // the landing error.
        if (action == DatabaseIngestionRuleAction.Exclude && mode.HasValue)
        {
            throw new DatabaseIngestionConfigurationValidationException(path + ".mode is not allowed on an exclusion rule.");
        }

        return new DatabaseIngestionRule(id, action, source, landing, mode);
    }

    /// <summary>
    /// A null value means the key was absent and returns null, leaving each caller to choose its
    /// default. Mode names are case-sensitive.
    /// </summary>
    private static DatabaseIngestionMode? ParseMode(string value, string path) =>
        value switch
        {
            null => default(DatabaseIngestionMode?),
            "snapshot" => DatabaseIngestionMode.Snapshot,
            "sqlServerChangeTracking" => DatabaseIngestionMode.SqlServerChangeTracking,
            "sqlServerCdc" => DatabaseIngestionMode.SqlServerCdc,
            _ => throw new DatabaseIngestionConfigurationValidationException(
                $"{path} must be 'snapshot', 'sqlServerChangeTracking', or 'sqlServerCdc', " +
                $"got '{value}'.")
        };

    private static DatabaseIngestionSourceScope ParseSource(JObject source, string rulePath)
    {
        var path = rulePath + ".source";
        ValidateAllowedKeys(source, AllowedSource, path);

        var server = ExpectOptionalString(source, "server", path);
        var connection = ExpectOptionalString(source, "connection", path);
        var database = ExpectOptionalString(source, "database", path);
        var schemaName = ExpectOptionalString(source, "schema", path);
        var table = ExpectOptionalString(source, "table", path);

        // Both present and both absent make the two null tests equal, so either case fails.
        if ((server is null) == (connection is null))
        {
            throw new DatabaseIngestionConfigurationValidationException(
                path + " must define exactly one of 'server' or 'connection'.");
        }

        // Scope narrows from database to schema to table, and each level needs its parent. For
        // example, {server, table} passes this test but fails the next one because schema is
        // missing.
        if (schemaName is not null && database is null)
        {
            throw new DatabaseIngestionConfigurationValidationException(path + ".schema requires " + path + ".database.");
        }

        if (table is not null && schemaName is null)
        {
            throw new DatabaseIngestionConfigurationValidationException(path + ".table requires " + path + ".schema.");
        }

        return new DatabaseIngestionSourceScope(server, connection, database, schemaName, table);
    }

    private static DatabaseIngestionLandingOverride ParseLandingOverride(
        JObject landing,
        string rulePath,
        DatabaseIngestionSourceScope source)
    {
        var path = rulePath + ".landing";
        ValidateAllowedKeys(landing, AllowedLandingOverride, path);

        var schema = ExpectOptionalString(landing, "schema", path);
        var table = ExpectOptionalString(landing, "table", path);
        // An empty landing object, {}, is rejected here.
        if (schema is null && table is null)
        {
            throw new DatabaseIngestionConfigurationValidationException(path + " must define 'schema', 'table', or both.");
        }

        // A landing table name is allowed only when the rule's source names a single table.
        if (table is not null && source.Table is null)
        {
            throw new DatabaseIngestionConfigurationValidationException(path + ".table requires an exact " + rulePath + ".source.table match.");
        }

        return new DatabaseIngestionLandingOverride(schema, table);
    }

    private static void ValidateUniqueRuleIds(
        IReadOnlyList<DatabaseIngestionRule> rules)
    {
        // Grouping is ordinal, so 'Orders' and 'orders' are different ids. GroupBy keeps
        // first-appearance order, so the earliest id that repeats is the one reported.
        var duplicate = rules
            .GroupBy(rule => rule.Id, System.StringComparer.Ordinal)
            .FirstOrDefault(group => group.Count() > 1);
        if (duplicate is not null)
        {
            throw new DatabaseIngestionConfigurationValidationException(
                "Rule id '" + duplicate.Key + "' occurs more than once in $.rules.");
        }
    }

    private static void ValidateNoSecrets(JObject root)
    {
        // Descendants walks every nested object and array, so a forbidden key inside any rule's
        // source is caught. secret.Path is relative to root, for example
        // 'rules[0].source.password'.
        var secret = root.Descendants()
            .OfType<JProperty>()
            .FirstOrDefault(property => ForbiddenSecretFields.Contains(property.Name));
        if (secret is not null)
        {
            throw new DatabaseIngestionConfigurationValidationException(
                $"Forbidden secret-shaped key '{secret.Name}' at $.{secret.Path}. " +
                "Credentials must be supplied out of band.");
        }
    }

    private static void ValidateAllowedKeys(
        JObject value,
        IReadOnlySet<string> allowed,
        string path)
    {
        // Only the first unknown key is reported. The allowed list is sorted ordinally so the
        // message text is stable.
        var unknown = value.Properties().FirstOrDefault(property => !allowed.Contains(property.Name));
        if (unknown is not null)
        {
            throw new DatabaseIngestionConfigurationValidationException(
                $"Unknown key '{unknown.Name}' at {path}.{unknown.Name}. " +
                $"Allowed keys: {string.Join(", ", allowed.OrderBy(key => key, System.StringComparer.Ordinal))}.");
        }
    }

    private static JObject ExpectRequiredObject(
        JObject parent,
        string propertyName,
        string parentPath)
    {
        if (!parent.TryGetValue(propertyName, out var token))
        {
            throw new DatabaseIngestionConfigurationValidationException(
                $"Missing required object at {parentPath}.{propertyName}.");
        }

        if (token is not JObject value)
        {
            throw new DatabaseIngestionConfigurationValidationException(
                $"{parentPath}.{propertyName} must be an object, got {token.Type}.");
        }

        return value;
    }

    private static JArray ExpectRequiredArray(
        JObject parent,
        string propertyName,
        string parentPath)
    {
        if (!parent.TryGetValue(propertyName, out var token))
        {
            throw new DatabaseIngestionConfigurationValidationException(
                $"Missing required array at {parentPath}.{propertyName}.");
        }

        if (token is not JArray value)
        {
            throw new DatabaseIngestionConfigurationValidationException(
                $"{parentPath}.{propertyName} must be an array, got {token.Type}.");
        }

        return value;
    }

    private static string ExpectRequiredString(
        JObject parent,
        string propertyName,
        string parentPath)
    {
        var value = ExpectOptionalString(parent, propertyName, parentPath);
        // Present but blank strings have already thrown in ExpectOptionalString, so null here can
        // only mean the key is missing.
        if (value is null)
        {
            throw new DatabaseIngestionConfigurationValidationException(
                $"Missing required non-empty string at {parentPath}.{propertyName}.");
        }

        return value;
    }

    private static string ExpectOptionalString(
        JObject parent,
        string propertyName,
        string parentPath)
    {
        if (!parent.TryGetValue(propertyName, out var token))
        {
            return null;
        }

        // A JSON null is not treated as absent: its type is Null, so it fails here.
        if (token.Type != JTokenType.String)
        {
            throw new DatabaseIngestionConfigurationValidationException(
                $"{parentPath}.{propertyName} must be a string, got {token.Type}.");
        }

        var value = token.Value<string>();
        // Whitespace-only strings are rejected in the same way as empty ones.
        if (string.IsNullOrWhiteSpace(value))
        {
            throw new DatabaseIngestionConfigurationValidationException(
                parentPath + "." + propertyName + " must be a non-empty string.");
        }

        return value;
    }
}
