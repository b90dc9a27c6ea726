/*
 * Holds element status rows keyed by element name, ignoring case, and returns a shared empty
 * default for unknown or null keys. ConversionStatusDbxElementsItem is the immutable row built by
 * the loader's DbxElementParse.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

using System;
using System.Collections.Generic;

public class ConversionStatusDbxElementsData
{
    private readonly IDictionary<string, ConversionStatusDbxElementsItem> data;

    private ConversionStatusDbxElementsItem defaultValue;

    public ConversionStatusDbxElementsData()
    {
        // OrdinalIgnoreCase makes "Foo" and "foo" the same key, so a lookup with either finds the
        // row, and adding both throws.
        data = new Dictionary<string, ConversionStatusDbxElementsItem>(StringComparer.OrdinalIgnoreCase);
        defaultValue = null;
    }

    /// <summary>
    /// Add throws ArgumentException on a duplicate Element, compared without case.
    /// </summary>
    public void AddConversionStatusItem(ConversionStatusDbxElementsItem item) => data.Add(item.Element, item);

    /// <summary>
    /// Returns the live dictionary rather than a copy, so a caller's changes alter later lookups.
    /// </summary>
    public IDictionary<string, ConversionStatusDbxElementsItem> GetSupportedPackages() => data;

    public ConversionStatusDbxElementsItem GetConversionStatusItem(string key)
    {
        if (key != null && data.TryGetValue(key, out var item))
        {
            return item;
        }

        return DefaultValue();
    }

    private ConversionStatusDbxElementsItem DefaultValue()
    {
        // The default is built once per instance: empty texts, both flags false and NotDefined
        // status.
        return defaultValue ??= new ConversionStatusDbxElementsItem(
                            string.Empty,
                            string.Empty,
                            false,
                            false,
                            MappingStatusKind.NotDefined,
                            string.Empty);
    }
}

/// <summary>
/// One parsed row. The constructor sets every property, and the properties have only getters, so
/// the values can't change afterwards.
/// </summary>
public class ConversionStatusDbxElementsItem
{
    public ConversionStatusDbxElementsItem(string category, string element, bool toolSupported, bool snowflakeSupported, MappingStatusKind status, string ewi)
    {
        Category = category;
        Element = element;
        ToolSupported = toolSupported;
        SnowflakeSupported = snowflakeSupported;
        Status = status;
        Ewi = ewi;
    }

    public string Category { get; }

    public string Element { get; }

    public bool ToolSupported { get; }

    public bool SnowflakeSupported { get; }

    public MappingStatusKind Status { get; }

    public string Ewi { get; }
}
