/*
 * Stores conversion status items by source full name and answers lookups. When a name is missing,
 * it falls back to a default item whose EWI code is picked from the name's package prefix. The
 * loader fills the dictionary through AddConversionStatusItem, and GetConversionStatusItem then
 * tries the dictionary first and DefaultValue second. Each default is built lazily on first use
 * and cached in its field, so later lookups get the same instance.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

public class ConversionStatusData
{
    private const string ScalaDefaultEwi = "SPRKSCL1142";
    private const string PythonDefaultEwi = "SPRKPY1032";
    private const string PandasDefaultEwi = "PNDSPY1003";
    private const string SparkConnectDefaultEwi = "SPRKCNTPY1000";
    /// <summary>
    /// Keys use the default string comparer, so lookups are case-sensitive ordinal.
    /// </summary>
    private readonly Dictionary<string, ConversionStatusItem> data;

    private ConversionStatusItem scalaDefaultValue;
    private ConversionStatusItem pythonDefaultValue;
    private ConversionStatusItem pandasDefaultValue;
    private ConversionStatusItem sparkConnectDefaultValue;

    public ConversionStatusData()
    {
        data = [];
        scalaDefaultValue = null;
        pythonDefaultValue = null;
        pandasDefaultValue = null;
        sparkConnectDefaultValue = null;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when two items share a SourceFullName, so duplicate
    /// names across loaded files fail here.
    /// </summary>
    public void AddConversionStatusItem(ConversionStatusItem item) => data.Add(item.ConversionNamesData.SourceFullName, item);

    /// <summary>
    /// A null key skips TryGetValue, which would throw on null. MatchPrefix then returns false for
    /// every prefix, so null ends at the Python default.
    /// </summary>
    public ConversionStatusItem GetConversionStatusItem(string key)
    {
        ConversionStatusItem item = null;

        if (key != null)
        {
            data.TryGetValue(key, out item);
        }

        return item ?? DefaultValue(key);
    }

    public ConversionStatusItem ScalaDefaultValue()
    {
        // ??= builds the item only while the field is null, and returns the cached instance
        // afterwards.
        return scalaDefaultValue ??= CreateDefaultValue(ScalaDefaultEwi);
    }

    public ConversionStatusItem PythonDefaultValue()
    {
        return pythonDefaultValue ??= CreateDefaultValue(PythonDefaultEwi);
    }

    public ConversionStatusItem PandasDefaultValue()
    {
        return pandasDefaultValue ??= CreateDefaultValue(PandasDefaultEwi);
    }

    /// <summary>
    /// Every default has empty text fields, both flags false and status NotDefined; only the EWI
    /// code differs.
    /// </summary>
    private ConversionStatusItem CreateDefaultValue(string defaultEwi)
    {
        return new ConversionStatusItem
        {
            Category = string.Empty,
            ConversionNamesData = new ConversionNamesData(
                string.Empty,
                string.Empty,
                string.Empty
            ),
            Supported = false,
            Automated = false,
            Status = MappingStatusKind.NotDefined,
            EWICode = defaultEwi,
            Comments = string.Empty,
            IsScosSupported = false,
            IsScosToolSupported = false,
            ScosEwi = string.Empty,
        };
    }

    private ConversionStatusItem DefaultValue(string key)
    {
        // A prefix matches only when followed by a dot or as the whole key. For example,
        // "pandas.DataFrame" and "pandas" match "pandas", but "pandasql.x" does not.
        bool MatchPrefix(string prefix) =>
            key != null && (key.StartsWith(prefix + ".") || key == prefix);

#pragma warning disable IDE0045
        // For example, "org.apache.spark.sql.functions.col" gets the Scala default and
        // "pyspark.sql.Row" gets the Python one.
        if (MatchPrefix("org.apache.spark"))
        {
            return ScalaDefaultValue();
        }
        else if (MatchPrefix("pandas"))
        {
            return PandasDefaultValue();
        }
        else if (MatchPrefix("pyspark"))
        {
            return PythonDefaultValue();
        }
        else
        {
            // Everything else is in the Python conversion,
            // In the case that is an unknown library that is
            // also the EWI that is returned
            return PythonDefaultValue();
        }
#pragma warning restore IDE0045
    }
}
