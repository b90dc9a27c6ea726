// Written for this build: replaces the configuration loader that the SQL engine program
// (082 Program.Main) calls and that the first commit does not hold.
using System.IO;
using Microsoft.Extensions.Configuration;

namespace Miberia.Snow.Configuration
{
    /// <summary>
    /// Loads the engine's settings: the JSON file <c>&lt;fileName&gt;.json</c> beside the engine, overlaid
    /// by <c>&lt;fileName&gt;.&lt;environment&gt;.json</c> when that exists, and binds one section of it.
    /// </summary>
    public static class ConfigurationLoader
    {
        /// <param name="environment">The environment the controller runs in (dev, stage, prod).</param>
        /// <param name="sectionName">The section to bind (the engine passes its dialect name).</param>
        /// <param name="fileName">The settings file name without extension.</param>
        /// <returns>The bound section, or null when the file holds no such section.</returns>
        public static T LoadSection<T>(string environment, string sectionName, string fileName)
        {
            var configuration = new ConfigurationBuilder()
                .SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile(fileName + ".json", optional: false)
                .AddJsonFile(fileName + "." + environment + ".json", optional: true)
                .Build();

            return configuration.GetSection(sectionName).Get<T>();
        }
    }
}
