/*
 * Decides whether a fully qualified function name counts for checkpoints by checking three name
 * collections. The defaults are exact-match, case-sensitive HashSets of PySpark creation and
 * transformation functions.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;

public class CheckpointsIdentificationSettings : ICheckpointsIdentificationSettings
{
    /// <summary>
    /// If the JSON supplies this key, System.Text.Json replaces the whole default set with a new
    /// List, so the defaults are dropped, not merged.
    /// </summary>
    [JsonPropertyName("relevantCreationFunctions")]
    public ICollection<string> RelevantCreationFunctions { get; set; } = new HashSet<string>()
    {
        "pyspark.rdd.RDD.toDF",
        "pyspark.sql.readwriter.DataFrameReader.csv",
        "pyspark.sql.readwriter.DataFrameReader.jdbc",
        "pyspark.sql.readwriter.DataFrameReader.json",
        "pyspark.sql.readwriter.DataFrameReader.load",
        "pyspark.sql.readwriter.DataFrameReader.orc",
        "pyspark.sql.readwriter.DataFrameReader.parquet",
        "pyspark.sql.readwriter.DataFrameReader.table",
        "pyspark.sql.readwriter.DataFrameReader.text",
        "pyspark.sql.session.SparkSession.createDataFrame",
    };

    [JsonPropertyName("relevantTransformationFunctions")]
    public ICollection<string> RelevantTransformationFunctions { get; set; } = new HashSet<string>()
    {
        "pyspark.sql.dataframe.DataFrame.intersect",
        "pyspark.sql.dataframe.DataFrame.join",
        "pyspark.sql.dataframe.DataFrame.union",
        "pyspark.sql.group.GroupedData.pivot",
    };

    [JsonPropertyName("additionalRelevantFunctions")]
    public ICollection<string> AdditionalRelevantFunctions { get; set; } = [];

    [JsonPropertyName("collectUserDefinedMethods")]
    public bool CollectUserDefinedMethods { get; set; }

    /// <summary>
    /// True if any of the three collections holds the exact name; for example,
    /// "pyspark.sql.dataframe.DataFrame.join" matches through the transformation set.
    /// </summary>
    public bool IsRelevantFunction(string fullName)
    {
        return RelevantCreationFunctions.Contains(fullName) || RelevantTransformationFunctions.Contains(fullName) || AdditionalRelevantFunctions.Contains(fullName);
    }
}
