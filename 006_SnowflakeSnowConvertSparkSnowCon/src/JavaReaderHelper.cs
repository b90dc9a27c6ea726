/*
 * Extracts Java import statements from a source file as pairs of a one-based line number and an
 * imported name. Lines are read through the injected file system abstraction. A failure while
 * obtaining the lines is logged and handled as an empty file.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool
{
    public class JavaReaderHelper
    {
        private readonly IFileSystem fileSystem;
        private readonly ILogger logger;
        
        public JavaReaderHelper(IFileSystem fileSystem, ILogger logger)
        {
            this.fileSystem = fileSystem;
            this.logger = logger;
        }

        public IEnumerable<(int line, string name)> GetImports(string filePath)
        {
            var fileLines = ReadFileLines(filePath);

            var imports = new List<(int, string)>();
            var line = 0;
            foreach (var fileLine in fileLines)
            {
                // Incremented before matching so the first line is numbered 1.
                line++;
                // Greedy capture runs up to the last semicolon on the line, so 'import static
                // a.B.c;' yields 'static a.B.c' and 'import a.*;' yields 'a.*'. A line without a
                // match gives null or empty here, which the next check skips.
                var importName = Regex.Match(fileLine, @"import\s+(.+)\s*;").Groups.Values.ElementAtOrDefault(1)?.Value;

                if(!string.IsNullOrEmpty(importName)){
                    imports.Add((line, importName.Trim()));
                }
            }

            return imports;
        }


        /// <summary>
        /// Any exception from the read call is caught and an empty sequence is returned, so
        /// GetImports then returns an empty list; if logger is null nothing is logged.
        /// </summary>
        private IEnumerable<string> ReadFileLines(string filePath)
        {
            try
            {
                return fileSystem.File.ReadLines(filePath);
            }
            catch (System.Exception ex)
            {
                logger?.LogError("Error reading file: {FilePath}. Error message: {Message}. Stack trace: {StackTrace}", filePath, ex.Message, ex.StackTrace);
                return System.Array.Empty<string>();
            }
        }
    }
}
