/*
 * Binds the "SnowConfiguration" configuration section into a SnowConfiguration object once, in the
 * constructor, and exposes it through IOptions for dependency injection.
 */
using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;

namespace Miberia.Snow.Configuration
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class SnowConfiguration
    {
        public string SourceLanguage { get; set; }

        [Obsolete("This is used for loading Azure Tables with telemetry data which will be replaced soon for Azure Blob Storage.")]
        public string ConnectionMode { get; set; }

        public string IssuesBlobName { get; set; }

        public string DetailsBlobName { get; set; }

        public string ConnectionString { get; set; }

        public string AssessmentBlobName { get; set; }
    }

    public class SnowConfigurationOptions : IOptions<SnowConfiguration>
    {
        public SnowConfigurationOptions(IConfiguration configuration)
        {
            // Get returns null when the section is missing, so Value can be null, and later
            // configuration changes are not picked up.
            Value = configuration.GetSection("SnowConfiguration").Get<SnowConfiguration>();
        }

        public SnowConfiguration Value { get; }
    }
}
