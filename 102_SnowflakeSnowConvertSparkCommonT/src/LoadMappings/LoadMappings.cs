/*
 * Builds a map loader that reads every mapping directory in a list, after appending the default
 * Maps folder found next to the running assembly.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Snowflake.SparkCommon.MappingLoader.Service;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.LoadMappings
{
    public static class LoadMappings
    {
        public static SMapLoader GetMappings(IFileSystem fileSystem, IList<string> dirList, ILogger logger, string defaultMapsFolderName = "Maps")
        {
            var defaultDirectory = Path.Combine(AssembliesHelper.GetAssemblyLocation(), defaultMapsFolderName);
            // The default folder is added to the caller's list, after any custom folders, so it is
            // processed last.
            dirList.Add(defaultDirectory);
            var smapLoader = GetMapsToProcess(fileSystem, dirList, logger);
            return smapLoader;
        }

        private static SMapLoader GetMapsToProcess(IFileSystem fileSystem, IList<string> dirList, ILogger logger)
        {
            var sMapLoader = new SMapLoader(fileSystem, logger);
            foreach (var dir in dirList)
            {
                // Directories are processed in list order by the same loader, which accumulates
                // their mappings.
                sMapLoader.ProcessDir(dir);
            }
            return sMapLoader;
        }
    }
}
