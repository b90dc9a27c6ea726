using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Snowflake.SnowConvert.PythonSnow.Reports
{
    /// <summary>
    /// Utils for the reports.
    /// </summary>
    public static class ReportsUtils
    {
        private const string AssemblyName = "Snowflake.SnowConvert.PythonSnow.Reports";

        /// <summary>
        /// Reads the lines of a file from embedded resources
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        /// <returns>List of lines from the file</returns>
        public static IList<string> ReadAllLines(string fileName)
        {
            var fileContent = GetCodeFromEmbeddedResource(fileName);
            // Splits on CRLF, CR or LF line endings, whatever the platform; each line is trimmed.
            var lines = fileContent.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).Select(line => line.Trim()).ToList();
            return lines;
        }
        
        /// <summary>
        /// Reads a file from embedded resources
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        /// <returns>Content of the file</returns>
        public static string GetCodeFromEmbeddedResource(string fileName)
        {
            // Resource names take the form AssemblyName.fileName, so fileName must include any
            // folder path in dotted form.
            var codeResource = AssemblyName + "." + fileName;
            return ReadResource(codeResource);
        }

        /// <summary>
        /// Creates a streamReader with the file from the resource, and returns the content of the file as a string
        /// </summary>
        /// <param name="codeResource">The resource as a string</param>
        /// <returns>The resource file</returns>
        private static string ReadResource(string codeResource)
        {
            var readText = string.Empty;
            var assembly = Assembly.GetExecutingAssembly();
            // A resource name that is not found gives a null stream and the StreamReader
            // constructor throws.
            using var stream = assembly.GetManifestResourceStream(codeResource);
            using var streamReader = new StreamReader(stream);
            readText = streamReader.ReadToEnd();
            stream.Close();
            return readText;
        }
    }
}
