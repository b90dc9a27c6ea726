using System.Collections.Generic;

namespace Snowflake.SnowConvert.PythonSnow.Reports
{
    public static class PythonAssessmentConstants
    {
        /// <summary>
        /// ReportManager puts this folder name between the templates root and the Python folder.
        /// </summary>
        internal const string DocxTemplateDir = "Docx";
        public static IList<string> SparkApiFullNames { get; } = new List<string>
        {
            "pyspark.sql.dataframe.DataFrame",
            "pyspark.sql.column.Column",
            "pyspark.sql.functions",
            "pyspark.rdd.RDD",
            "pyspark.sql.session.SparkSession"
        };

        /// <summary>
        /// Maps the single category "Session" to the SparkSession type name.
        /// </summary>
        public static Dictionary<string, string> SparkApiFullNameCategory { get; } =
            new() { { "Session", "pyspark.sql.session.SparkSession" } };
    }
}
