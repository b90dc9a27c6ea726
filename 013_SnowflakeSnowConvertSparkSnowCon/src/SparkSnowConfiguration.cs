/*
 * Holds optional dependency, project-file and SQL regex extraction settings; every property is
 * nullable, so readers must handle absent values.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkSnow.Configuration
{
    [ExcludeFromCodeCoverage]
    public class SparkSnowConfiguration
    {
        public string[]? DependenciesToAdd { get; set; }

        public string[]? DependenciesToRemove { get; set; }

        public string[]? ExcludedProjectFiles { get; set; }

        public IDictionary<string, string>? SqlRegExExtractionDictionary { get; set; }
    }
}
