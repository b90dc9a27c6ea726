/*
 * Lists the fully qualified Spark API names used in the Scala assessment and a map from category
 * to qualified name. It also holds the Docx folder name that ReportManager uses to find templates.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkSnow.Assessment
{
    public static class ScalaAssessmentConstants
    {
        internal const string DocTemplateDir = "Docx";
        public static IList<string> SparkApiFullNames { get; } = new List<string>()
        {
            "org.apache.spark.sql.DataFrame",
            "org.apache.spark.sql.Column",
            "org.apache.spark.sql.functions",
            "org.apache.spark.sql.rdd",
            "org.apache.spark.sql.SparkSession"
        };

        /// <summary>
        /// Keys are category labels and values are qualified names; the SQLImplicits category maps
        /// to scala.StringContext rather than to a Spark type.
        /// </summary>
        public static Dictionary<string,string> SparkApiFullNameCategory { get; } = new Dictionary<string,string>()
        {
            {"Session","org.apache.spark.sql.SparkSession" },
            {"Functions", "org.apache.spark.sql.functions"},
            {"SQLImplicits", "scala.StringContext"}
        };
    }
}
