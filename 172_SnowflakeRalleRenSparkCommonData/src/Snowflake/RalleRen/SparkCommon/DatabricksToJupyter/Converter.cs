/*
 * Converts a Databricks notebook export in JSON into Jupyter notebook JSON. The input text, read
 * from a file or passed in directly, is deserialized into DatabricksNotebook. It is then mapped to
 * a JupyterNotebook whose first cell is a generated SQL configuration cell, with the remaining
 * cells following the commands in order. A command becomes a markdown cell when its trimmed source
 * begins with %md, and a code cell otherwise; either way it keeps its Databricks metadata and any
 * results. The output is indented JSON with null members left out and line endings set to \n.
 */
using Newtonsoft.Json;
using Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Databricks;
using Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Jupyter;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System.Linq;
using Cell = Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Jupyter.Cell;

namespace Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter
{
    public static class JupyterCellTypes
    {
        public const string Code = "code";
        public const string Markdown = "markdown";
    }

    public static class Converter
    {
        private const string MagicMarkdown = "%md";

        public static string ConvertFromFile(string databricksNotebookFilePath)
        {
            var content = FilesHelper.ReadAllText(databricksNotebookFilePath);
            return ConvertFromContent(content);
        }

        public static string ConvertFromContent(string databricksNotebookContent)
        {
            var deserializedDatabricksNotebook = JsonConvert.DeserializeObject<DatabricksNotebook>(databricksNotebookContent);
            // The null-ignoring setting matters here. Markdown cells rely on it to drop outputs
            // and execution_count, and output Data is dropped when it is unset.
            return JsonConvert.SerializeObject(
                Convert(deserializedDatabricksNotebook),
                Formatting.Indented,
                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore })
                .ReplaceLineEndings("\n"); // VS Python extension checks \n to allow Interactive window https://github.com/Microsoft/vscode-python/blob/f6f1faca410e8feecc387d18a18e2d21bf5ed2a8/src/client/datascience/notebook/helpers/helpers.ts#L70C40-L70C40
        }

        private static JupyterNotebook Convert(DatabricksNotebook databricksNotebookObject)
        {
            var metadataNotebook = new MetadataNotebook(new DataNotebook(databricksNotebookObject));

            // The configuration cell is added first so that it heads the notebook.
            var cellList = new List<Cell> { CreateSqlConfigurationCell() };
            // Commands are converted lazily, and AddRange enumerates them here in their original
            // order.
            cellList.AddRange(Convert(databricksNotebookObject.Commands));

            return new JupyterNotebook(cellList, metadataNotebook);
        }

        private static Cell CreateSqlConfigurationCell()
        {
            var dataCell = new DataCell() { };

            var metadataCell = new MetadataCell(dataCell);

            // Every line is a SQL comment, so running the cell does nothing until the user
            // uncomments it.
            var sqlConfigurationCode = "-- To configure the connection in vNext notebook, uncomment the following code and update the values accordingly.\n" +
                "--     use role <ROLE>;\n" +
                "--     use database <DATABASE>;\n" +
                "--     USE SCHEMA <SCHEMA>;\n" +
                "--     USE WAREHOUSE <WAREHOUSE>;";

            var cell = new Cell(JupyterCellTypes.Code, sqlConfigurationCode, metadataCell, isCodeCellType: true);

            return cell;
        }


        private static IEnumerable<Cell> Convert(IEnumerable<Command?> commands)
        {
            foreach (var command in commands)
            {
                yield return Convert(command!);
            }
        }

        private static Cell Convert(Command command)
        {
            var type = GetCellType(command);

            var dataCell = new DataCell(command);
            var metadataCell = new MetadataCell(dataCell);

            // Compatibility with https://learn.microsoft.com/en-us/azure/databricks/archive/compatibility/notebook-export-import-format#markdown-cells
            var source = command.Source;
            if (type == JupyterCellTypes.Markdown)
            {
                // Example: for "  %md # Title" the match is at index 2. Removing three characters
                // and trimming the start leaves "# Title".
                var indexOf = command.Source.IndexOf(MagicMarkdown, StringComparison.Ordinal);
                source = command.Source.Remove(indexOf, MagicMarkdown.Length).TrimStart();
            }

            var outputs = Enumerable.Empty<Output>();

            // Commands without results keep an empty output list. With results, a single
            // display_data output carries them in its metadata.
            if (command.Results != null)
            {
                Output queryResult = new Output("display_data", command.Results);
                outputs = new List<Output>() { queryResult };
            }

            // Markdown cells pass false here, so the outputs computed above are discarded for
            // them.
            var cell = new Cell(type, source, metadataCell, type == JupyterCellTypes.Code, outputs);

            return cell;
        }

        private static string GetCellType(Command command)
        {
            return command.Source.Trim().StartsWith(MagicMarkdown) ? JupyterCellTypes.Markdown : JupyterCellTypes.Code;
        }
    }
}
