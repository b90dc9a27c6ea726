using System;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Helper class for Informatica Powercenter projection transformations.
/// Provides utility methods for column creation, attribute parsing, lookup building, and condition parsing.
/// </summary>
public static class InformaticaProjectionHelper
{
    private const string DefaultDataType = "VARCHAR";
    internal const string ConnectionInformationAttribute = "Connection Information";
    private const string RelationalConnectionPrefix = "Relational:";

    /// <summary>
    /// Parses a condition from a string value.
    /// </summary>
    /// <param name="value">The string value representing a condition.</param>
    /// <returns>A parsed <see cref="Condition"/> object.</returns>
    /// <exception cref="InvalidOperationException">Thrown when the value cannot be parsed into a valid condition.</exception>
    public static Condition ParseCondition(string value)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(value);
        // Only the first three space-separated tokens are kept, so "a = b AND c" gives left "a",
        // operator "=", right "b". The operator must be set apart by spaces: "a=b" is one token
        // and throws.
        var split = value.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (split.Length < 3)
        {
            throw new InvalidOperationException("Condition must be in the format 'left operator right'.");
        }
        var left = split[0];
        var op = split[1];
        var right = split[2];
        return new Condition
        {
            Left = left,
            Operator = op,
            Right = right
        };
    }

    /// <summary>
    /// Gets the value of an attribute by name from a collection of attributes.
    /// </summary>
    /// <param name="attributes">The collection of attributes to search.</param>
    /// <param name="name">The name of the attribute to find.</param>
    /// <returns>The attribute value if found; otherwise, null.</returns>
    public static string? GetAttributeValue(System.Collections.Generic.IEnumerable<InfPcNameValuePair>? attributes, string name)
    {
        if (attributes == null)
        {
            return null;
        }

        // The first name match wins, ignoring case; a match with no value gives null, the same as
        // no match.
        return attributes
            .FirstOrDefault(attr => attr.Name.Value.AsString().Equals(name, StringComparison.InvariantCultureIgnoreCase))
            ?.Value.Value.AsString();
    }

    /// <summary>
    /// Gets an attribute value from the instance first, then falls back to the transformation definition.
    /// </summary>
    public static string? GetEffectiveAttributeValue(
        System.Collections.Generic.IEnumerable<InfPcNameValuePair>? instanceAttributes,
        System.Collections.Generic.IEnumerable<InfPcNameValuePair>? transformationAttributes,
        string name)
    {
        // Instance attributes override the definition's, so an instance value replaces the
        // design-time one.
        return GetAttributeValue(instanceAttributes, name) ?? GetAttributeValue(transformationAttributes, name);
    }

    /// <summary>
    /// Resolves the concrete connection mapping for a stored procedure. Multiple workflow sessions can use
    /// the same mapping with Stored Procedure transformations bound to different relational connections, so
    /// the driving session's binding takes precedence over the design-time transformation attribute.
    /// </summary>
    public static (string SourceConnName, string SourceDbName)? GetStoredProcedureConnectionMapping(
        System.Collections.Generic.IReadOnlyDictionary<string, (string SourceConnName, string SourceDbName)> connectionMappings,
        InformaticaProjectionContext context,
        string instanceName,
        string? connectionInformation)
    {
        var mapping = context.Mapping;
        if (mapping == null)
        {
            return null;
        }

        var designConnection = connectionInformation?.Trim();
        // Each driving session gives one connection: the first non-blank "Connection Information"
        // on the instance of that name, with any "Relational:" prefix removed, or else the design
        // connection. With no sessions the design connection alone is used.
        var sessionConnections = context.GetDrivingSessions(mapping.GetName()?.Trim() ?? string.Empty)
            .Select(session => StripRelationalPrefix(session.TransformationInstances
                    .Where(transformationInstance => string.Equals(
                        transformationInstance.SInstanceName?.Trim(),
                        instanceName?.Trim(),
                        StringComparison.OrdinalIgnoreCase))
                    .Select(transformationInstance => transformationInstance.Attributes
                        .GetValueOrDefault(ConnectionInformationAttribute))
                    .FirstOrDefault(attribute => !string.IsNullOrWhiteSpace(attribute)))
                ?? designConnection)
            .DefaultIfEmpty(designConnection)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        // A result is returned only when every session agrees on one distinct connection, compared
        // without regard to case. Two sessions bound to different connections give null rather
        // than a guess.
        if (sessionConnections is [{ } connectionName]
            && connectionName is not null
            && !string.IsNullOrWhiteSpace(connectionName)
            && connectionMappings.TryGetValue(connectionName, out var mappingValue)
            && !string.IsNullOrWhiteSpace(mappingValue.SourceConnName)
            && !string.IsNullOrWhiteSpace(mappingValue.SourceDbName))
        {
            return mappingValue;
        }

        return null;
    }
    /// <summary>
    /// Creates a column from an Informatica transform field with type information.
    /// Sets default data type to "VARCHAR" if not specified.
    /// </summary>
    /// <param name="field">The transform field to convert.</param>
    /// <returns>A new <see cref="Column"/> object.</returns>
    public static Column CreateColumn(InfPcTransformField field)
    {
        var column = new Column { Name = field.Name.Value.AsString() };
        column.DataType = field.DataType.Value.AsString() ?? DefaultDataType;
        // Precision and scale fall back to 0 when missing or not an integer.
        column.Precision = ParseIntOrZero(field.Precision.Value.AsString());
        column.Scale = ParseIntOrZero(field.Scale.Value?.Value.AsString());
        column.DefaultValue = TryGetDefaultValue(field);
        return column;
    }

    /// <summary>
    /// Parses an integer value, returning 0 if parsing fails.
    /// </summary>
    /// <param name="value">The string value to parse.</param>
    /// <returns>The parsed integer or 0.</returns>
    public static int ParseIntOrZero(string? value)
    {
        return int.TryParse(value, out var result) ? result : 0;
    }

    /// <summary>
    /// Attempts to retrieve the default value for a column if available.
    /// </summary>
    /// <param name="field">The transform field to extract default value from.</param>
    /// <returns>The default value literal or null if not available.</returns>
    private static string? TryGetDefaultValue(InfPcTransformField field)
    {
        string? defaultValue = null;
        // A blank default value name is treated as no default.
        if (field.DefaultValue.HasValue && !string.IsNullOrWhiteSpace(field.DefaultValue.Value.GetName()))
        {
            defaultValue = field.DefaultValue.Value.GetName();
        }
        return defaultValue;
    }

    private static string? StripRelationalPrefix(string? value)
    {
        value = value?.Trim();
        // "Relational: SRC" gives "SRC"; values without the prefix are returned only trimmed.
        return value is not null && value.StartsWith(RelationalConnectionPrefix, StringComparison.OrdinalIgnoreCase)
            ? value[RelationalConnectionPrefix.Length..].Trim()
            : value;
    }
}
