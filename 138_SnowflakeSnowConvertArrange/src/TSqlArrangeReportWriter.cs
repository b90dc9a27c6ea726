using System.Globalization;
using System.IO.Abstractions;
using System.Text;

namespace Snowflake.SnowConvert.Arrange
{
    /// <summary>
    /// Writes an arranged element list to a comma-separated report format
    /// (UTF-8 without BOM) using a caller-supplied line terminator.
    /// </summary>
    public sealed class TSqlArrangeReportWriter
    {
        /// <summary>
        /// Column order here must match the value order in each row line; ColumnCount is taken from
        /// this array, so adding a header without a matching row value shifts every later column.
        /// </summary>
        private static readonly string[] Headers =
        [
            "OBJECT_TYPE", " DATABASE_NAME", "SCHEMA_NAME", "OBJECT_NAME", "RELATIVE_PATH", "EXTENSION", "TECHNOLOGY", "STATUS", "ISBINARY", "CONTENT_TYPE", "CONTENT_LINES", "COMMENT_LINES", "BLANK_LINES", "SIZE", "MANUAL_EFFORT", "AUTOMATIC_EFFORT", "PRIORITY", "ID", "CONVERSION_SCOPE", "CONVERSION_STATUS", "CONVERSION_DATE", "ASSIGNED_TO", "TESTING_STATUS", "TESTING_DATE", "RETESTING_DATE", "DELIVERY_DATE", "NOTES", "ERROR_TYPE", "ERROR_MESSAGE", "DUPLICATES"
        ];

        private readonly IFileSystem fileSystem;
        private readonly string newLine;

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlArrangeReportWriter"/> class.
        /// </summary>
        /// <param name="fileSystem">The file system used to write the report.</param>
        /// <param name="newLine">The line terminator written between and after lines.</param>
        public TSqlArrangeReportWriter(
            IFileSystem fileSystem,
            string newLine)
        {
            ArgumentNullException.ThrowIfNull(fileSystem);
            ArgumentNullException.ThrowIfNull(newLine);
            this.fileSystem = fileSystem;
            this.newLine = newLine;
        }

        /// <summary>
        /// Gets the number of comma-separated columns in each report line.
        /// </summary>
        public static int ColumnCount => Headers.Length;

        /// <summary>
        /// Writes the header line followed by one line per element to <paramref name="file"/>,
        /// overwriting any existing content.
        /// </summary>
        /// <param name="file">The report file path.</param>
        /// <param name="elements">The arranged elements to write; each line ends with the configured terminator.</param>
        public void Write(
            string file,
            IEnumerable<ArrangedElement> elements)
        {
            ArgumentNullException.ThrowIfNull(elements);

            var builder = new StringBuilder();
            builder.Append(string.Join(",", Headers)).Append(newLine);

            foreach (var element in elements)
            {
                var databaseName = string.Empty;
                // A database-less element gets no leading "." in the ID, so "dbo" schema table "T"
                // with no database yields "TABLE.dbo.T" rather than ".TABLE.dbo.T".
                if (element.Database.Length > 0)
                {
                    databaseName = element.Database + ".";
                }
                var name = $"{databaseName}{element.ObjectType}.{element.Schema}.{element.ObjectName}";
                var loc = element.Loc.ToString(CultureInfo.InvariantCulture);
                var liv = element.Duplicated.ToString(CultureInfo.InvariantCulture);
                // Field values containing a comma, quote or line break are quoted so they stay in
                // one column.
                builder
                    .Append($"{Quote(element.ObjectType)},{Quote(element.Database)},{Quote(element.Schema)},{Quote(element.ObjectName)},{Quote(element.Destination)},sql,SQL,OK,FALSE,Code,{loc},,,,,,,{Quote(name)},Needed,Open,,,Open,,,,,,,{liv}")
                    .Append(newLine);
            }

            // UTF8Encoding(false) keeps the file free of a byte order mark; the file is rewritten
            // whole on each call.
            fileSystem.File.WriteAllText(file, builder.ToString(), new UTF8Encoding(false));
        }

        private static string Quote(object? value)
        {
            var text = value?.ToString() ?? string.Empty;
            return text.IndexOfAny([',', '"', '\r', '\n']) >= 0
                ? "\"" + text.Replace("\"", "\"\"") + "\""
                : text;
        }
    }
}
